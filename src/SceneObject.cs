/*
 * Runs one placed scene object from load to finish. Initialize takes a template and spawns its
 * actor, and Tick ends the object once the template duration has passed. Unity contact messages
 * relayed by SceneObjectBehaviour map the other collider to a player or scene object and call
 * Trigger or UnTrigger. Trigger passes the mask, per-target and already-inside checks, then asks
 * the effect manager for a co-effect built by CreateEffectDesc. It keeps that effect per player
 * until they leave, counts toward the total trigger limit and tells the manager. Observers
 * registered here get SOET_Terminate when a limit ends the object.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


[Serializable]
public class SceneObject{

    protected SOTemplate mTemplate;
    protected float mEscapedTime;
    protected int mCurrentTriggerTimes;
    protected bool mIsFinished;
    protected GameObject mActor;
    protected SceneObjectBehaviour mSOBehaviour;
    protected int mInstanceID;
    protected ParamTable mUserParam;

    /// <summary>
    /// Counts triggers per player; the code keys it by the player ID alone.
    /// </summary>
    protected Dictionary<int, int> mTriggerTargetsTimes; //int((SceneRunTimeObjectType << 16)|id), int
    /// <summary>
    /// Maps a player ID to the co-effect created on entry. An entry means the player is still
    /// inside, and it blocks retriggering until UnTrigger removes it.
    /// </summary>
    protected Dictionary<int, int> mInsideTargetsEffect; //int((SceneRunTimeObjectType << 16)|id), int
    protected List<ISceneObjectEvent> mEventObserver;



    public SceneObject(int id)
    {
        mTriggerTargetsTimes = new Dictionary<int, int>();
        mInsideTargetsEffect = new Dictionary<int, int>();
        mEventObserver = new List<ISceneObjectEvent>();


        mInstanceID = id;
    }

    public virtual void Tick(float deltaTime)
    {
        if (mIsFinished)
            return;

        CheckFinishedByTime(deltaTime);
    }

    public virtual void RegisterOnEvent(ISceneObjectEvent observer)
    {
        mEventObserver.Add(observer);
    }

    public virtual void UnregisterOnEvent(ISceneObjectEvent observer)
    {
        // Indices are gathered first and removed from the highest down, so earlier indices stay
        // valid. For example, matches at 1 and 3 remove 3 then 1, which drops every duplicate
        // registration.
        List<int> delList = new List<int>();
        for (int i = 0; i < mEventObserver.Count; i++)
        {
            if (observer == mEventObserver[i])
                delList.Add(i);
        }
        for (int i = delList.Count-1; i >= 0; i--)
            mEventObserver.RemoveAt(delList[i]);
    }

    public virtual void NotifyEvent(SOEventType @event)
    {
        // Calls observers in registration order, by index.
        for (int i = 0; i < mEventObserver.Count; i++)
        {
            mEventObserver[i].OnEvent(this, @event);
        }
    }

    protected virtual void NotifyEnd()
    {
        NotifyEvent(SOEventType.SOET_Terminate);
    }

    public virtual bool Initialize(SODesc desc)
    {
        mTemplate = G.SceneObjectMgr.GetTemplate(desc.mTemplateID);
        if (mTemplate == null)
            return false;
        // A missing template or a failed load returns false before any component is bound. The
        // manager then calls Terminate on the object.
        mActor = ObjectLoader.LoadGameObject(mTemplate.mSource);
        if (mActor == null)
            return false;

        if (desc.mInitPosNRot)
        {
            mActor.transform.position = desc.mInitPosition;
            if (!desc.mInitRotation.Equals(Vector3.zero))
                mActor.transform.rotation = desc.mInitRotation;
        }

        // A component already on the loaded object is reused; either way it is bound to this
        // object.
        mSOBehaviour = mActor.GetComponent<SceneObjectBehaviour>();
        if (mSOBehaviour == null)
        {
            mSOBehaviour = mActor.AddComponent<SceneObjectBehaviour>();
        }
        mSOBehaviour.Initialize(this);
        mUserParam = desc.mUserParam;
        return true;
    }

    public virtual void Terminate()
    {
        // Unity destroys the actor at the end of the frame; observers and per-target records are
        // kept.
        if (mActor)
        {
            UnityEngine.Object.Destroy(mActor);
            mActor = null;
        }
    }

    public virtual void MakeVisible(bool visible)
    {
        if (mActor == null)
            return;

        // GetComponentsInChildren without includeInactive skips inactive children, so their
        // renderers are left as they are.
        MeshRenderer[] mr = mActor.GetComponentsInChildren<MeshRenderer>() as MeshRenderer[];
        if (mr != null)
        {
            foreach (MeshRenderer ra in mr)
            {
                ra.enabled = visible;
            }

        }

        ParticleRenderer[] pr = mActor.GetComponentsInChildren<ParticleRenderer>() as ParticleRenderer[];
        if (pr != null)
        {
            foreach (ParticleRenderer ra in pr)
            {
                ra.enabled = visible;
            }     
        }
    }

    public virtual bool IsFinished()
    {
        return mIsFinished;
    }

    public virtual SOTemplate GetTemplate()
    {
        return mTemplate;
    }

    public virtual float GetDuration()
    {
        return mTemplate.mDuration;
    }

    public virtual GameObject GetActor()
    {
        return mActor;
    }

    public virtual int GetInstanceID()
    {
        return mInstanceID;
    }

    public virtual ParamTable GetUserParam()
    {
        return mUserParam;
    }

    public virtual void SetLocation(Vector3 loc) { if (mActor) mActor.transform.position = loc; }

    protected virtual void CheckFinishedByTime(float deltaTime)
    {
        // Time keeps accumulating even when the duration is zero or less, and then the object
        // never ends by time. With duration 5 and 0.02 s ticks, it ends on the tick where the
        // total reaches 5.
        mEscapedTime += deltaTime;
        if (GetDuration() <= 0)
            return;
        if (mEscapedTime >= GetDuration())
        {
            // Observers are told before mIsFinished is set, so during the callback IsFinished
            // still returns false.
            NotifyEnd();
            mIsFinished = true;
        }
    }

    protected virtual void CheckFinishedByTriggerTime()
    { 
        // Called once per successful Trigger. An mTriggerTimes of zero or less never ends the
        // object, while a value of 3 ends it on the third trigger.
        mCurrentTriggerTimes++;
        if (mTemplate.mTriggerTimes > 0 && mCurrentTriggerTimes >= mTemplate.mTriggerTimes)
        {
            NotifyEnd();
            mIsFinished = true;
        }
    }

    /// <summary>
    /// Casts used for bit tests against the template's trigger mask.
    /// </summary>
    public virtual int EnumToInt(SceneRunTimeObjectType triggerType)
    {
        return (int)triggerType;
    }

    public virtual int EnumToInt(PlayerPropertyType triggerType)
    {
        return (int)triggerType;
    }

    protected virtual bool IsTriggerable(SceneRunTimeObjectType triggerType, int id)
    {
        if (mIsFinished)
            return false;

        // The target's enum value must share a bit with the template's mTriggerType.
        if ((mTemplate.mTriggerType & EnumToInt(triggerType)) == 0)
            return false;

        if (triggerType == SceneRunTimeObjectType.SRTOT_Player)
        {//!!!ugly, wired logic
            // Players must still exist and accept prop triggers.
            Player player = G.PlayerMgr.GetPlayer(id);
            if (player == null)
                return false;
            if (!player.IsPropTriggerable())
                return false;
        }
        return true;
    }

    // return value means whether we should still trigger this object on target.
    protected virtual bool CheckTargetTriggerTimes(SceneRunTimeObjectType triggerType, int id)
    {
        // A negative per-target limit means unlimited. Only player targets are counted; other
        // kinds pass straight to the final return true.
        if (mTemplate.mTriggerTimesPerTarget < 0)
            return true;
        if (triggerType == SceneRunTimeObjectType.SRTOT_Player)
        {
            // With a limit of 2, the first contact stores 1 and passes, the second raises it to 2
            // and passes, and the third finds 2 and is refused. Trigger runs this before the
            // inside check, so an attempt refused there has still been counted.
            if (mTriggerTargetsTimes.ContainsKey(id))
            {
                if (mTriggerTargetsTimes[id] >= mTemplate.mTriggerTimesPerTarget)
                    return false;
                else
                {
                    mTriggerTargetsTimes[id]++;
                    if (mTriggerTargetsTimes[id] >= mTemplate.mTriggerTimesPerTarget)
                    {
                        Player player = G.PlayerMgr.GetPlayer(id);
                        if (player != null && player.IsHost())
                        {
                        }
                    }
                    
                }
            }
            else
            {
                mTriggerTargetsTimes.Add(id, 1);
                if (mTriggerTargetsTimes[id] >= mTemplate.mTriggerTimesPerTarget)
                {
                    Player player = G.PlayerMgr.GetPlayer(id);
                    if (player != null && player.IsHost())
                    {
                    }
                }
            }
        }

        return true;
    }

    public virtual bool CheckTargetIsInside(SceneRunTimeObjectType triggerType, int id)
    {
        // Only players are tracked as inside, so other targets are never blocked here.
        if (triggerType == SceneRunTimeObjectType.SRTOT_Player)
            return mInsideTargetsEffect.ContainsKey(id);
        return false;

    }

    //call notify function if an object is triggered.
    public virtual void Trigger(SceneRunTimeObjectType triggerType, int id)//i.e. triggered by a player or some other object
    {
        // Order matters: a finished or masked-out object exits first, then the per-target count
        // runs, then the inside check. The inside check also keeps the Add below from hitting an
        // existing key.
        if (!IsTriggerable(triggerType, id))
            return;
        if (!CheckTargetTriggerTimes(triggerType, id))
            return;
        if (CheckTargetIsInside(triggerType, id))
            return;
        // Scene object targets are not recorded below, so each of their contacts creates a new
        // co-effect until a limit is reached.
        int effectID = G.EffectMgr.CreateCoEffect(CreateEffectDesc(triggerType, id));
        //!!!ugly, wired logic
        if (triggerType == SceneRunTimeObjectType.SRTOT_Player)
            mInsideTargetsEffect.Add(id, effectID);

        CheckFinishedByTriggerTime();
        G.SceneObjectMgr.NotifySceneObjectTrigger(this);//notify sceneobjectmanager that a scene object has been triggered by player.
    }
    public virtual void UnTrigger(SceneRunTimeObjectType triggerType, int id)
    {
        // Leaving drops the player's record so a later entry can trigger again. The co-effect is
        // destroyed only if the template says so; otherwise it keeps running. Non-player targets
        // have nothing to undo.
        if (triggerType == SceneRunTimeObjectType.SRTOT_Player && mInsideTargetsEffect.ContainsKey(id))
        {
            if (mTemplate.mDestroyEffectWhenUnTrigger)
                G.EffectMgr.DestroyCoEffect(mInsideTargetsEffect[id]);
            mInsideTargetsEffect.Remove(id);
        }
    }

    public virtual CoEffectDesc CreateEffectDesc(SceneRunTimeObjectType triggerType, int id)
    {
        CoEffectDesc desc = new CoEffectDesc();
        // The runtime parameters name this object as executor and the contact as target, each with
        // suffix 0. SOPropGiver repeats these and adds its own.
        desc.mTemplateID = mTemplate.mTriggerEffectID;
        desc.mRTParamInt.Add("RTTI_EAExecutorType0", (int)(CoEffectActionExecutorType.CAET_SceneObject));
        desc.mRTParamInt.Add("RTTI_EAExecutorID0", mInstanceID);
        desc.mRTParamInt.Add("RTTI_EATargetType0", (int)(triggerType));
        desc.mRTParamInt.Add("RTTI_EATargetID0", id);
        return desc;
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // A player is found through the collider's parent, which must carry a CraftBehaviour. A
        // scene object is found through the collider's own SceneObjectBehaviour. Both tests run,
        // so one contact can trigger both kinds if the mask allows it.
        if ((mTemplate.mTriggerType & EnumToInt(SceneRunTimeObjectType.SRTOT_Player)) != 0
            && collision.gameObject.transform.parent)
        {
            CraftBehaviour craft = collision.gameObject.transform.parent.gameObject.GetComponent<CraftBehaviour>();
            if (craft)
            {
                Player player = craft.GetCraft().GetPlayer();
                if(player != null)
                    Trigger(SceneRunTimeObjectType.SRTOT_Player, player.GetPlayerId());
            }
        }
        if ((mTemplate.mTriggerType & EnumToInt(SceneRunTimeObjectType.SRTOT_SceneObject)) != 0)
        {
            SceneObjectBehaviour soBehaviour = collision.gameObject.GetComponent<SceneObjectBehaviour>();
            if (soBehaviour)
            {
                SceneObject so = soBehaviour.GetSO();
                Trigger(SceneRunTimeObjectType.SRTOT_SceneObject, so.GetInstanceID());
            }
        }
    }
    public virtual void OnCollisionStay(Collision collision)
    {

    }
    public virtual void OnCollisionExit(Collision collision)
    {
        // Mirrors OnCollisionEnter but calls UnTrigger.
        if ((mTemplate.mTriggerType & EnumToInt(SceneRunTimeObjectType.SRTOT_Player)) != 0
            && collision.gameObject.transform.parent)
        {
            CraftBehaviour craft = collision.gameObject.transform.parent.gameObject.GetComponent<CraftBehaviour>();
            if (craft)
            {
                Player player = craft.GetCraft().GetPlayer();
                if (player != null)
                    UnTrigger(SceneRunTimeObjectType.SRTOT_Player, player.GetPlayerId());
            }
        }

        if ((mTemplate.mTriggerType & EnumToInt(SceneRunTimeObjectType.SRTOT_SceneObject)) != 0)
        {
            SceneObjectBehaviour soBehaviour = collision.gameObject.GetComponent<SceneObjectBehaviour>();
            if (soBehaviour)
            {
                SceneObject so = soBehaviour.GetSO();
                UnTrigger(SceneRunTimeObjectType.SRTOT_SceneObject, so.GetInstanceID());
            }
        }
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        // Same mapping as the collision handlers, for trigger colliders; the Stay handlers do
        // nothing.
        if((mTemplate.mTriggerType & EnumToInt(SceneRunTimeObjectType.SRTOT_Player)) != 0
            && other.gameObject.transform.parent)
        {
            CraftBehaviour craft = other.gameObject.transform.parent.gameObject.GetComponent<CraftBehaviour>();
            if (craft)
            {
                Player player = craft.GetCraft().GetPlayer();
                if(player != null)
                    Trigger(SceneRunTimeObjectType.SRTOT_Player, player.GetPlayerId());
            }
        }
        if ((mTemplate.mTriggerType & EnumToInt(SceneRunTimeObjectType.SRTOT_SceneObject)) != 0)
        {
            SceneObjectBehaviour soBehaviour = other.gameObject.GetComponent<SceneObjectBehaviour>();
            if (soBehaviour)
            {
                SceneObject so = soBehaviour.GetSO();
                Trigger(SceneRunTimeObjectType.SRTOT_SceneObject, so.GetInstanceID());
            }
        }
    }
    public virtual void OnTriggerStay(Collider other)
    {

    }
    public virtual void OnTriggerExit(Collider other)
    {
        if((mTemplate.mTriggerType & EnumToInt(SceneRunTimeObjectType.SRTOT_Player)) != 0
            && other.gameObject.transform.parent)
        {
            CraftBehaviour craft = other.gameObject.transform.parent.gameObject.GetComponent<CraftBehaviour>();
            if (craft)
            {
                Player player = craft.GetCraft().GetPlayer();
                if(player != null)
                    UnTrigger(SceneRunTimeObjectType.SRTOT_Player, player.GetPlayerId());
            }
        }

        if ((mTemplate.mTriggerType & EnumToInt(SceneRunTimeObjectType.SRTOT_SceneObject)) != 0)
        {
            SceneObjectBehaviour soBehaviour = other.gameObject.GetComponent<SceneObjectBehaviour>();
            if (soBehaviour)
            {
                SceneObject so = soBehaviour.GetSO();
                UnTrigger(SceneRunTimeObjectType.SRTOT_SceneObject, so.GetInstanceID());
            }
        }
    }

    public virtual void Main() { }
}
