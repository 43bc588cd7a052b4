/*
 * Static wrappers that return Unity's SystemInfo device identifier and device name.
 */
using System;
using UnityEngine;

[Serializable]
public class SysInfo
{
    public static string GetDeviceId()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public static string GetDeviceName()
    {
        return SystemInfo.deviceName;
    }
    
    public void Main()
    {
        
    }
}
