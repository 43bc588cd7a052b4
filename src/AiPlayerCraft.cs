/*
 * Builds AI-driven crafts from craft data. It looks up the data by id, loads its normal or
 * low-detail prefab, and wraps the loaded object in a craft whose controller is an AiController.
 * If either lookup fails, it logs an error and returns null.
 */
using System;
using UnityEngine;

[Serializable]
public class AiPlayerCraft : CraftBase
{
    protected AiPlayerCraft(Transform tranform, CraftData craftData, Int32 phsType)
        : base(tranform, craftData, phsType)
    {
    }

    public static AiPlayerCraft CreateObj(Int32 id)
    {
        // Defaults to the normal prefab, not the low-detail one.
        return CreateObj(id, false);
    }

    public static AiPlayerCraft CreateObj(Int32 id, Boolean low)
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
        return new AiPlayerCraft(gameObject.transform, data, 3);
    }

    protected override ControllerBase CreateController()
    {
        return new AiController(this);
    }

    public override void Main()
    {
    }
}
