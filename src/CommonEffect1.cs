/*
 * Logs seconds since the menu's load request, for comparison with CommonEffect2.
 */
using System;
using UnityEngine;

[Serializable]
public class  CommonEffect1  : MonoBehaviour {
    public  void OnLevelWasLoaded() {
        Debug.Log(("CommonEffect 1: " + (Time.realtimeSinceStartup - TestMainMenu.GTime)));
    }
}
