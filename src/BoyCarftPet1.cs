/*
 * Logs seconds elapsed since the menu button started this scene loading.
 */
using System;
using UnityEngine;

[Serializable]
public class  BoyCarftPet1  : MonoBehaviour {
    public  void OnLevelWasLoaded() {
        Debug.Log(("BoyCarftPet 1: " + (Time.realtimeSinceStartup - TestMainMenu.GTime)));
    }
}
