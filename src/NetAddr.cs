/*
 * Holds a game-server address as four IPv4 bytes and a port, where a port of zero counts as not
 * set.
 */
using Boo.Lang;
using UnityEngine;
 
using System;

[System.Serializable]
public class NetAddr : NetData
{
	public byte[] ucaIp;
    public ushort ushPort;
    
    public static readonly int ucaIp_SIZE = 4;
    
    public NetAddr()
    {
    	ucaIp = new byte[ucaIp_SIZE];
    }
    
    public virtual bool IsVaild()
    {
    	return ushPort != 0;
    }
}
