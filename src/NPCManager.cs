/*
 * Keeps the NPCs of a scene by id, creating each one as an NPCSceneObject and terminating each one
 * before it is removed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 怪物管理, 场景管理...
/// </summary>
[Serializable]
public class NPCManager
{
    private Dictionary<int, NPC> mNPCs;

    public NPCManager() 
    {
        mNPCs = new Dictionary<int, NPC>();
    }

    public virtual void Create(int id, int tplId, Vector3 pos, Quaternion rot)
    {
        // Creating with an id already in use is ignored, and the existing NPC is kept.
        if (mNPCs.ContainsKey(id))
            return;

        mNPCs.Add(id, new NPCSceneObject(id, tplId, pos, rot));
    }

    public virtual void Destroy(int id)
    {
        // Unknown ids are ignored.
        if (!mNPCs.ContainsKey(id))
            return;

        mNPCs[id].Terminate();
        mNPCs.Remove(id);
    }

    public virtual void Clear()
    {
        foreach (KeyValuePair<int, NPC> kvp in mNPCs)
            kvp.Value.Terminate();
        mNPCs.Clear();
    }

    public virtual void Update(float deltaTime)
    {
    }
	
	public virtual void Main() {}
}
