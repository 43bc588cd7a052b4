/*
 * Logs seconds elapsed since the menu button requested this scene.
 */
using System;
using UnityEngine;

[Serializable]
public class  Sound1  : MonoBehaviour {
    public  void OnLevelWasLoaded() {
        Debug.Log(("Sound 1: " + (Time.realtimeSinceStartup - TestMainMenu.GTime)));
    }
}
