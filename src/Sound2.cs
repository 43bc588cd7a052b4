/*
 * Once the scene has loaded, loads the SoundSetup prefab, fetches its SoundSetup component if the
 * prefab was found, and logs the elapsed seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class  Sound2  : MonoBehaviour {
    public  void OnLevelWasLoaded() {
        SoundSetup sound = null;
        var s = (Resources.Load("Sound/SoundSetup", typeof(GameObject)) as GameObject);
        if (s) sound = s.GetComponent<SoundSetup>();
        Debug.Log(("Sound 2: " + (Time.realtimeSinceStartup - TestMainMenu.GTime)));
    }
}
