/*
 * Measures how long a scene takes when it also spawns effects. Once the level has loaded, it
 * instantiates twenty-two effect prefabs, six from Effect/Craft and sixteen from Effect/Prop, each
 * at the world origin, and then logs the seconds since TestMainMenu.GTime. Comparing this log with
 * CommonEffect1's shows the cost of loading and spawning these effects. Every step runs
 * synchronously inside OnLevelWasLoaded, so the whole batch happens within one frame.
 */
using System;
using UnityEngine;

[Serializable]
public class  CommonEffect2  : MonoBehaviour {
    public  void OnLevelWasLoaded() {
        // Resources.Load looks up the path, without extension, under any Resources folder. The
        // as-cast yields null if the asset is missing or is not a GameObject, and Instantiate then
        // throws, which ends the method before the log.
        var obj = (Resources.Load("Effect/Craft/dahuohua") as GameObject);
        // Instantiate makes a scene copy of the loaded prefab; the prefab asset itself is not
        // placed in the scene.
        var gobj = GameObject.Instantiate(obj) as GameObject;
        // Setting the origin explicitly overrides the prefab's stored position, so every spawned
        // effect sits at the same point.
        gobj.transform.position =  new Vector3(0, 0, 0);
        // obj and gobj are reused for each asset; the earlier instances stay in the scene because
        // nothing here destroys them.
        obj = (Resources.Load("Effect/Craft/JianShuiHua") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Effect/Craft/jiasuweihuo") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Effect/Craft/weiyan") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Effect/Craft/xiaohuohua") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Effect/Craft/ZhuangFeng") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        // The remaining sixteen paths come from Effect/Prop and follow the same load, instantiate
        // and place pattern.
        obj = (Resources.Load("Effect/Prop/BeiMiaoZhun") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Effect/Prop/DanQiPenShe") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Effect/Prop/DanQiZhuangFeng") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Effect/Prop/DaoJuHe") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Effect/Prop/DaoJuLiHua") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Effect/Prop/DaoJuTiShi") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Effect/Prop/DaXuanFeng") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Effect/Prop/DunPai") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Effect/Prop/DunPaiFangYu") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Effect/Prop/FeiDan") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Effect/Prop/FeiDanBaoZha") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Effect/Prop/Guang") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Effect/Prop/GuangActive") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Effect/Prop/MiaoZhun") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Effect/Prop/XiaoXuanFeng") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        obj = (Resources.Load("Effect/Prop/ZhiMang") as GameObject);
        gobj = GameObject.Instantiate(obj) as GameObject;
        gobj.transform.position =  new Vector3(0, 0, 0);
        // The logged value is realtime seconds from the menu click to the end of this batch; a
        // click at 10.0 and a finish at 12.5 logs 2.5.
        Debug.Log(("CommonEffect 2: " + (Time.realtimeSinceStartup - TestMainMenu.GTime)));
    }
}
