/*
 * Creates trace-AI crafts. It loads the normal or low-detail prefab for a craft id and sets up the
 * material of the first mesh renderer found. It then wraps the object with phs type 3 and a
 * TraceAIController. Missing data or a missing prefab logs an error and returns null.
 */
using System;

using UnityEngine;

[Serializable]
public class TraceAIPlayerCraft : CraftBase
{
    protected TraceAIPlayerCraft(Transform tranform, CraftData craftData, Int32 phsType) : base(tranform, craftData, phsType)
    {
    }

    public static TraceAIPlayerCraft CreateObj(Int32 id)
    {
        return CreateObj(id, false);
    }

    public static TraceAIPlayerCraft CreateObj(Int32 id, Boolean low)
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
        MeshRenderer componentInChildren = gameObject.transform.GetComponentInChildren<MeshRenderer>();
        if (componentInChildren)
        {
            // Renderer.material gives the renderer its own material instance, which is flagged not
            // to be saved and switched to the shader looked up by name.
            componentInChildren.material.hideFlags = (HideFlags.DontSave);
            componentInChildren.material.shader = (Shader.Find("Mobile/VertexLit"));
        }
        return new TraceAIPlayerCraft(gameObject.transform, data, 3);
    }

    protected override ControllerBase CreateController()
    {
        return new TraceAIController(this);
    }
}
