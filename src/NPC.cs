/*
 * Base record for a non-player character, holding its id and template id. Terminate calls
 * InternalTerminate, which subclasses override to release what they created; the position and
 * rotation are not stored here.
 */
using System;
using UnityEngine;

[Serializable]
public class NPC
{
    public int mID;
    public int mTemplateID;

    //================================================================================
    // 构造函数,初始化,析构函数
    //================================================================================
    public NPC(int id, int tplId, Vector3 pos, Quaternion rot)
    {
        mID = id;
        mTemplateID = tplId;
    }

    public virtual void Terminate()
    {
        this.InternalTerminate();
    }

    protected virtual void InternalTerminate()
    {
    }
	
	public virtual void Main() {}
}
