/*
 * Measures the load cost of a scene that spawns assets: once the level has loaded, it instantiates
 * nine prefabs from the Craft, Character and Pet resource folders at the world origin. It then
 * logs the seconds since TestMainMenu.GTime, so the logged time covers the load plus all of this
 * work.
 */
using System;
using UnityEngine;

[Serializable]
public class  BoyCarftPet2  : MonoBehaviour {
    public  void OnLevelWasLoaded() {
        // Each path must name a GameObject prefab under a Resources folder; otherwise the as-cast
        // yields null, Instantiate throws, and the remaining prefabs and the log are skipped.
        var obj = (Resources.Load("Craft/Primary02D") as GameObject);
        var gobj = GameObject.Instantiate(obj) as GameObject;
        // Setting the origin overrides the prefab's stored position, so all nine copies overlap.
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Craft/R_apple") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Craft/Senior01F") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Craft/Shark01C") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Character/Boy") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Character/Npc") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Pet/Huohou") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Pet/YangCongTou") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Pet/YiKa") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        // Compare with BoyCarftPet1's log, which times the same kind of load without these nine
        // loads and instantiations.
        Debug.Log(("BoyCarftPet 2: " + (Time.realtimeSinceStartup - TestMainMenu.GTime)));
    }
}
