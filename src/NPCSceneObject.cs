/*
 * An NPC backed by a scene object: the constructor asks the scene object manager to create one
 * from the template, position and rotation, and subscribes to its events if it exists. When that
 * object reports termination, the stored actor id is reset to 0. InternalTerminate asks the
 * manager, when there is one, to destroy whatever id is held.
 */
using System;
using UnityEngine;


[Serializable]
public class NPCSceneObject : NPC, ISceneObjectEvent
{
    private int mActorID;

    public NPCSceneObject(int id, int tplId, Vector3 pos, Quaternion rot)
        : base(id, tplId, pos, rot)
    {
        SODesc desc = new SODesc();
        desc.mTemplateID = tplId;
        desc.mInitPosition = pos;
        desc.mInitRotation = rot;

        mActorID = G.SceneObjectMgr.CreateSceneObject(desc);
        SceneObject actor = G.SceneObjectMgr.GetSceneObject(mActorID);
        if (actor != null)
            actor.RegisterOnEvent(this);
    }

    public virtual void OnEvent(SceneObject obj, SOEventType @event)
    {
        if (@event == SOEventType.SOET_Terminate)
            mActorID = 0;
    }

    protected override void InternalTerminate()
    {
        if (G.SceneObjectMgr != null)
            G.SceneObjectMgr.DestroySceneObject(mActorID);
    }
}
