/*
 * Test menu that starts timed scene loads. Each of eight buttons records Time.realtimeSinceStartup
 * in the static GTime and then starts an async load of the matching scene, whose scripts log the
 * difference once loaded. An Exit button quits the application.
 */
using System;
using UnityEngine;

[Serializable]
public class  TestMainMenu  : MonoBehaviour {
    public void OnGUI() {
        if (GUI.Button(new Rect(50, 50, 100, 50), "Uipage 1")) {
            // GTime must be set before the load starts, because the loaded scene subtracts it;
            // GTime 4.0 and a load finishing at 5.2 logs 1.2.
            GTime = Time.realtimeSinceStartup;
            Application.LoadLevelAsync("Uipage1");
        }
        if (GUI.Button(new Rect(150, 50, 100, 50), "Uipage 2")) {
            GTime = Time.realtimeSinceStartup;
            Application.LoadLevelAsync("Uipage2");
        }
        if (GUI.Button(new Rect(50, 110, 100, 50), "BoyCarftPet 1")) {
            GTime = Time.realtimeSinceStartup;
            Application.LoadLevelAsync("BoyCarftPet1");
        }
        if (GUI.Button(new Rect(150, 110, 100, 50), "BoyCarftPet 2")) {
            GTime = Time.realtimeSinceStartup;
            Application.LoadLevelAsync("BoyCarftPet2");
        }
        if (GUI.Button(new Rect(50, 170, 100, 50), "Sound 1")) {
            GTime = Time.realtimeSinceStartup;
            Application.LoadLevelAsync("Sound1");
        }
        if (GUI.Button(new Rect(150, 170, 100, 50), "Sound 2")) {
            GTime = Time.realtimeSinceStartup;
            Application.LoadLevelAsync("Sound2");
        }
        if (GUI.Button(new Rect(50, 230, 100, 50), "CommonEffect 1")) {
            GTime = Time.realtimeSinceStartup;
            Application.LoadLevelAsync("CommonEffect1");
        }
        if (GUI.Button(new Rect(150, 230, 100, 50), "CommonEffect 2")) {
            GTime = Time.realtimeSinceStartup;
            Application.LoadLevelAsync("CommonEffect2");
        }
        if (GUI.Button(new Rect(50, 420, 100, 500), "Exit")) {
            Application.Quit();
        }
    }
       	/// <summary>
       	/// Static, so it keeps its value across the scene change and is shared by every timing
       	/// script.
       	/// </summary>
       	public static float GTime;
}
