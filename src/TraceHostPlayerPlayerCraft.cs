/*
 * Factory for the host-tracing craft. It loads the craft's normal or low-detail prefab and builds
 * the craft with phs type 0, whose controller is a TraceHostPlayerController. If the data or
 * prefab is missing, it logs an error and returns null.
 */
using System;
using UnityEngine;

[Serializable]
//跟踪游戏玩家的虚拟玩家赛艇
public class TraceHostPlayerPlayerCraft : CraftBase
{
    protected TraceHostPlayerPlayerCraft(Transform tranform, CraftData craftData, Int32 phsType)
        : base(tranform, craftData, phsType)
    {
    }

    public static TraceHostPlayerPlayerCraft CreateObj(Int32 id)
    {
        // Defaults to the normal prefab.
        return CreateObj(id, false);
    }

    public static TraceHostPlayerPlayerCraft CreateObj(Int32 id, Boolean low)
    {
        CraftData data = G.CraftDataMgr.GetData(id);
        if (data == null)
        {
            Debug.LogError("can not found craft: " + id);
            return null;
        }
        String path = data.GetPrefabPath();
        if (low)
        {
            path = data.GetLowPrefabPath();
        }
        GameObject gameObject = ObjectLoader.LoadGameObject(path);
        if (!gameObject)
        {
            Debug.LogError("can not found AiPlayerCraft: " + path);
            return null;
        }
        return new TraceHostPlayerPlayerCraft(gameObject.transform, data, 0);
    }

    protected override ControllerBase CreateController()
    {
        return new TraceHostPlayerController(this);
    }
}
