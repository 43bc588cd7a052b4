/*
 * Logs seconds since TestMainMenu.GTime when a scene carrying it loads.
 */
using System;
using UnityEngine;

[Serializable]
public class  LoadTime  : MonoBehaviour {
    public  void OnLevelWasLoaded() {
        Debug.Log(("Load 1: " + (Time.realtimeSinceStartup - TestMainMenu.GTime)));
    }
}
