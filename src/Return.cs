/*
 * Draws a button that starts loading the TestMainMenu scene asynchronously.
 */
using System;
using UnityEngine;

[Serializable]
public class  Return  : MonoBehaviour {
    public void OnGUI() {
        if (GUI.Button(new Rect(50, 50, 200, 200), "return")) {
            Application.LoadLevelAsync("TestMainMenu");
        }
    }
}
