/*
 * Builds and runs timed composite visual effects from configuration tables. A CoEffectDesc carries
 * runtime values keyed by name. CoEffect.Initialize looks up the template's table, resolves its
 * duration, builds actor wrappers and timed elements from the table's Actors and Effects arrays,
 * and then fixes the real duration. Each Tick updates the actors, activates elements whose start
 * time falls within the frame, ticks the activated ones with a trimmed delta, and only then
 * advances the elapsed clock and checks for the end. Actor classes wrap a loaded or billboard game
 * object, or a scene object or player fetched by runtime ID, behind one interface for visibility,
 * animation, attaching and control effects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#region Description blocks

/// <summary>
/// Bag of runtime parameters handed to an effect when it is built. Strings read from configuration
/// rows are used as keys into these maps, so one template can be filled with different IDs and
/// values each time it plays.
/// </summary>
[Serializable]
public class CoEffectDesc
{
    /// <summary>
    /// Initialize looks up the template table named "Effect_" followed by this number.
    /// </summary>
    public int mTemplateID;
    public	Dictionary<string, int>		mRTParamInt;
	public	Dictionary<string, uint>	mRTParamUInt;
    public  Dictionary<string, float>   mRTParamFloat;
    public  Dictionary<string, Vector3> mRTParamVector;
    public  Dictionary<string, string>  mRTParamString;

    /// <summary>
    /// All five maps start empty, so every getter can be called at once and returns its default
    /// until values are added.
    /// </summary>
    public CoEffectDesc()
    {
		mRTParamInt = new Dictionary<string, int>();
		mRTParamUInt = new Dictionary<string, uint>();
        mRTParamFloat = new Dictionary<string,float>();
        mRTParamVector = new Dictionary<string,Vector3>();
        mRTParamString = new Dictionary<string, string>();
    }

	/// <summary>
	/// Returns 0 for a null or empty key as well as for an absent one, so callers cannot tell a
	/// stored 0 from a missing entry. The other getters follow the same pattern with 0,
	/// Vector3.zero or null.
	/// </summary>
	public virtual int GetRTInt(string key)
	{
		if( !System.String.IsNullOrEmpty(key) )
		{
			if( !mRTParamInt.ContainsKey(key) )
				return 0;

			return mRTParamInt[key];
		}
		return 0;
	}
	
	public virtual uint GetRTUInt(string key)
	{
		if( !System.String.IsNullOrEmpty(key) )
		{
			if( !mRTParamUInt.ContainsKey(key) )
				return 0;
			
			return mRTParamUInt[key];
		}
		return 0;
	}

    public virtual float GetRTFloat(string key)
    {
        if (!System.String.IsNullOrEmpty(key))
        {
            if (!mRTParamFloat.ContainsKey(key))
                return 0;

            return mRTParamFloat[key];
        }
        return 0;
    }

    public virtual Vector3 GetRTVector(string key)
    {
        if (!System.String.IsNullOrEmpty(key))
        {
            if (!mRTParamVector.ContainsKey(key))
                return Vector3.zero;

            return mRTParamVector[key];
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Unlike the numeric getters, a missing or empty key yields null rather than an empty string.
    /// </summary>
    public virtual string GetRTString(string key)
    {
        if (!System.String.IsNullOrEmpty(key))
        {
            if (!mRTParamString.ContainsKey(key))
                return null;

            return mRTParamString[key];
        }
        return null;
    }
}

#endregion Description blocks

#region Corner Effect Representation

/// <summary>
/// One playing instance of an effect template. It owns the actors keyed by configured ID, the list
/// of all elements and the subset already started, and it drives them from Tick until its real
/// duration runs out or ForceFinish is called.
/// </summary>
[Serializable]
public class CoEffect
{
	/// <summary>
	/// Initialize replaces this with the desc it is given. The constructor's empty desc keeps the
	/// executor and target lookups from seeing null before then.
	/// </summary>
	protected CoEffectDesc		mDesc;

    protected int               mInstanceID;    // 实例ID（特效组合个体ID）
    protected int               mTemplateID;    // 特效组合模板ID

    protected float             mDuration;      // 特效配置表格上的持续时间，不带时间后缀
	protected float				mExtraDuration;	// 整个特效组合额外的持续时间，不带时间后缀
	protected float				mExtraPartDuration;	// 额外持续时间对于每一个特效元素都有效，如果开启此功能，整体特效的持续时间为所有特效元素持续时间的最大值
    protected float             mRealDuration;  // 最终的持续时间，不针对配表数据，而且针对mExtraDuration或mExtraPartDuration影响后的持续时间

    protected float             mEscapedTime;   // 射逝时间
    protected bool              mIsFinished;    // 是否已经完成，完成后不再依照射逝时间继续计算与活动

    /// <summary>
    /// Keyed by the ID column of each actor row. When two rows share an ID, the first one that
    /// initializes is kept.
    /// </summary>
    protected Dictionary<int, CoEffectActor>    mActors;
    /// <summary>
    /// Every element built from the template, in table order. The output queries scan this list in
    /// this order.
    /// </summary>
    protected List<CoEffectElement>             mEffects;

    /// <summary>
    /// Elements whose start time has been crossed, in activation order. An element enters only
    /// once, because the activation windows of successive ticks never overlap while delta is
    /// positive.
    /// </summary>
    protected List<CoEffectElement>             mActivatedEffects;

	// 额外增加一个属性用于表示当前特效的回放ID（如果是回放）
	protected int				mInstanceMappingID;

    /// <summary>
    /// Initializes a new instance of the <see cref="CoEffect"/> class.
    /// </summary>
    /// <param name='id'>
    /// the effect object's id that is diffrent with the effect's template id.
    /// </param>
    /// <param name='mappingId'>
    /// If this effect is a replay one, this id identifies its mapping id in the 
	/// replay system.
    /// </param>
    public CoEffect( int id, int mappingId )
    {
		// The collections are created up front, so Tick, Terminate and the lookups work even if
		// Initialize is never called or fails.
		mDesc = new CoEffectDesc();
		mActors = new Dictionary<int, CoEffectActor>();
		mEffects = new List<CoEffectElement>();
		mActivatedEffects = new List<CoEffectElement>();
			
        mInstanceID = id;
        mTemplateID = 0;
        mDuration = 0;
		mExtraDuration = 0;
		mExtraPartDuration = 0;
        mRealDuration = 0;
        mEscapedTime = 0.0f;
        mIsFinished = false;

		mInstanceMappingID = mappingId;
    }

    public virtual int GetTemplateID() { return mTemplateID; }
    public virtual int GetID() { return mInstanceID; }
    /// <summary>
    /// Order matters here. Actors tick first. Next, elements whose start time falls in
    /// [mEscapedTime, mEscapedTime + deltaTime) are activated and ticked in the same frame. Only
    /// after that does CheckFinished advance mEscapedTime, because CheckStartTime and
    /// VerifyDeltaTime both expect the clock value from before this frame.
    /// </summary>
    public virtual void Tick( float deltaTime )
    {
        // Once finished, nothing ticks any more, actors included, until Terminate cleans up.
        if (mIsFinished)
            return;

        foreach (var valuePair in mActors)
        {
            valuePair.Value.Tick(deltaTime);
        }

        CheckElementStatus(deltaTime);

        for ( int i=0; i < mActivatedEffects.Count; ++i )
            mActivatedEffects[i].Tick( VerifyDeltaTime( mEscapedTime, deltaTime, mActivatedEffects[i].mStartTime ) );

        CheckFinished(deltaTime);
    }

    /// <summary>
    /// Initialize this corner effect with given desc block.
    /// </summary>
    /// <returns>
    /// Return true if no faults occur during the whole process, otherwise return false.
    /// </returns>
    /// <param name='desc'>
    /// the desciption block carries the information about this corner effect
    /// </param>
    public virtual bool Initialize(CoEffectDesc desc)
    {
        // The desc is stored before the table lookup, so it stays in place even when this returns
        // false.
        mDesc = desc;

        // A missing table is the only failure reported here. Actors or elements that fail to build
        // are skipped without notice.
        CDTable cfg = G.ConfigMgr.GetCDTable("Effect_"+desc.mTemplateID, "EffectFactory");
        if (cfg == null)
            return false;

        // The template ID comes from the table's own ID field, not from desc.mTemplateID.
        mTemplateID = (int)cfg.GetFloat("ID");
        // A positive runtime duration overrides the table. Zero or a negative value falls back to
        // the configured duration.
        mDuration = desc.GetRTFloat("RunTimeDuration");
        if (mDuration <= 0)
            mDuration = cfg.GetFloat("Duration");
		mExtraDuration = desc.GetRTFloat("RunTimeExtraDuration");
		mExtraPartDuration = desc.GetRTFloat("RunTimeExtraPartDuration");
		// Extra duration is added only when the base is not negative, and the sum is clamped at 0.
		// Base 2 with extra -3 gives 0, and base 2 with extra 1 gives 3. A base of -1 stays -1 and
		// ignores the extra.
		float duration = mDuration + mExtraDuration;
		mDuration = mDuration >= 0 ? (duration >= 0 ? duration : 0.0f) : mDuration;

        CDArray actorsCfg = cfg.GetArray("Actors");
        CreateActors(actorsCfg, desc);

        CDArray effectsCfg = cfg.GetArray("Effects");
        CreateEffects(effectsCfg, desc);

        // Must run after CreateEffects, because it reads the finish times of the built elements.
        SetupRealDuration();

        return true;
    }

    /// <summary>
    /// Starts from mDuration. Only when per-element extra duration is enabled (above 0) and the
    /// duration is not negative, it raises the value to the latest element finish time: duration 2
    /// with elements ending at 1.5 and 3.0 gives 3.0. The value of mExtraPartDuration itself is not
    /// added here.
    /// </summary>
    public virtual void SetupRealDuration()
    {
        mRealDuration = mDuration;
        if (mExtraPartDuration <= 0 || mRealDuration < 0)
            return;

        for (int i = 0; i < mEffects.Count; ++i)
        {
            mRealDuration = mRealDuration >= mEffects[i].GetFinishTime() ? mRealDuration : mEffects[i].GetFinishTime();
        }
    }

    /// <summary>
    /// Elements are purged before actors, so running elements are deactivated while mActors still
    /// holds every actor.
    /// </summary>
    public virtual void Terminate()
    {
        PurgeElements();
        PurgeActors();
    }

    public virtual bool IsFinished() { return mIsFinished; }

    /// <summary>
    /// The only way to end an effect whose real duration is 0 or negative, since CheckFinished
    /// never sets the flag in that case.
    /// </summary>
    public virtual void ForceFinish() { mIsFinished = true; }

    public virtual float GetDuration() { return mDuration; }
    public virtual void SetDuration(float dura) { mDuration = dura; }
	public virtual float GetExtraDuration() { return mExtraDuration; }
	public virtual float GetExtraPartDuration() { return mExtraPartDuration; }

    /// <summary>
    /// Returns null for an ID that was never added, including rows skipped during CreateActors.
    /// </summary>
    public virtual CoEffectActor GetActor( int id )
    {
        if ( !mActors.ContainsKey(id) )
            return null;

        return mActors[id];
    }

    /// <summary>
    /// The first element in table order that returns 0 or more wins. A result of -1 means no
    /// element reported the key.
    /// </summary>
    public virtual int GetOutPutInt(string key)
    {
        for (int i = 0; i < mEffects.Count; ++i )
        {
            CoEffectElement ele = mEffects[i];
            int rtn = ele.GetOutPutInt( key );
            if( rtn >= 0 )
                return rtn;
        }
        
        return -1;
    }

	/// <summary>
	/// Here 0 is the no-result value, so the first element returning a nonzero value wins. A
	/// genuine output of 0 cannot be told apart from no result.
	/// </summary>
	public virtual uint GetOutPutUInt(string key)
	{
		for (int i = 0; i < mEffects.Count; ++i )
		{
			CoEffectElement ele = mEffects[i];
			uint rtn = ele.GetOutPutUInt( key );
			if( rtn != 0 )
				return rtn;
		}
		
		return 0;
	}

    #region IntialHelperFunctions

    /// <summary>
    /// Builds one actor per table row. A row is skipped when it is missing, has an unknown type or
    /// an ID already in use, or when its actor fails to initialize.
    /// </summary>
    protected virtual void CreateActors( CDArray cfg, CoEffectDesc desc )
    {
        if (cfg == null)
            return;

        CDTable table;
        CoEffectActor actor;
        for (int i = 0; i < cfg.GetNum(); ++i)
        {
            table = cfg.GetTable(i);
            if (table == null)
                continue;

			// A runtime row leaves its concrete kind to the caller. The row's RunTimeType string
			// names a desc integer, which selects scene object, player craft or pet; any other
			// value skips the row.
			int eaType = (int)table.GetFloat( "Type" );
			if( eaType == (int)EAType.EAT_RunTime )
			{
				int runTimeType = desc.GetRTInt( table.GetString("RunTimeType") );
				if( runTimeType == (int)SceneRunTimeObjectType.SRTOT_SceneObject )
					eaType = (int)EAType.EAT_SceneObject;
				else if( runTimeType == (int)SceneRunTimeObjectType.SRTOT_Player )
					eaType = (int)EAType.EAT_PlayerCraft;
                else if (runTimeType == (int)SceneRunTimeObjectType.SRTOT_Pet)
                    eaType = (int)EAType.EAT_PlayerPet;
				else
					continue;
			}
			
            actor = CreateActor(eaType);
            if (actor == null)
                continue;

            // The duplicate check comes after CreateActor, so the actor built for a repeated ID is
            // dropped without Initialize being called.
            int id = (int)table.GetFloat("ID");
            if (mActors.ContainsKey(id))
                continue;

            if (!actor.Initialize(table, desc))
                continue;

            mActors.Add(id, actor);
        }
    }

    /// <summary>
    /// Maps the numeric type to its actor class. An EAT_RunTime row never arrives here from
    /// CreateActors, because that method rewrites the type or skips the row. Unknown values return
    /// null, so the row is skipped.
    /// </summary>
    protected virtual CoEffectActor CreateActor(int type)
    {
        switch ((EAType)type)
        {
            case EAType.EAT_SceneEffect:
                return new CEASceneEffect(this);
            case EAType.EAT_ScreenBillBoard:
                return new CEAScreenBillBoard(this);
            case EAType.EAT_ScreenEffect:
                return new CEAScreenEffect(this);
            case EAType.EAT_PlayerCraft:
                return new CEAPlayerCraft(this);
            case EAType.EAT_PlayerCharacter:
                return new CEAPlayerCharacter(this);
            case EAType.EAT_SceneObject:
                return new CEASceneObject(this);
            case EAType.EAT_PlayerPet:
                return new CEAPlayerPet(this);

            default:
                return null;
        }
    }

    /// <summary>
    /// Builds elements in table order. Rows that are missing, have an unknown type or fail to
    /// initialize are left out, so element positions need not match table rows.
    /// </summary>
    protected virtual void CreateEffects( CDArray cfg, CoEffectDesc desc )
    {
        if (cfg == null)
            return;

        CDTable table;
        CoEffectElement effect;
        for (int i = 0; i < cfg.GetNum(); ++i)
        {
            table = cfg.GetTable(i); 
            if (table == null)
                continue;

            int type = (int)table.GetFloat("Type");
            effect = CreateElement(type);
            if (effect == null)
                continue;

            if ( !effect.Initialize(table, desc) )
                continue;

            mEffects.Add( effect );
        }
    }

    /// <summary>
    /// Maps each EEType to its element class and passes this effect as owner. Any unlisted value
    /// returns null, so the row is skipped.
    /// </summary>
    protected virtual CoEffectElement CreateElement(int type)
    {
        switch ((EEType)type)
        {
            case EEType.EET_Enable:
                return new CEEVisible(this);
            case EEType.EET_ParticleAnim:
                return new CEEParticleAnim(this);
            case EEType.EET_SkeletonAnim:
                return new CEESkeletonAnim(this);
            case EEType.EET_Attach:
                return new CEEAttach(this);
            case EEType.EET_AttachMultiClone:
                return new CEEAttachMultiClone(this);
            case EEType.EET_MoveSelf:
                return new CEEMoveSelf(this);
            case EEType.EET_MoveMultiClone:
                return new CEEMoveMultiClone(this);
            case EEType.EET_FollowRotate:
                return new CEERotate(this);
            case EEType.EET_PhsForce:
                return new CEEPhsForce(this);
            case EEType.EET_PhsVel:
                return new CEEPhsVel(this);
            case EEType.EET_PhsFreeze:
                return new CEEPhsFreeze(this);
            case EEType.EET_AimSingle:
                return new CEEAimSingle(this);
            case EEType.EET_Aimed:
                return new CEEAimed(this);
			case EEType.EET_ChangeTexture:
				return new CEEChangeTexture(this);
            case EEType.EET_CameraEffect:
                return new CEECameraEffect(this);
            case EEType.EET_Trigger:
                return new CEETrigger(this);
            case EEType.EET_Property:
                return new CEEProperty(this);
            case EEType.EET_CreateSceneObject:
                return new CEECreateSceneObject(this);
            case EEType.EET_PlaySound:
                return new CEEPlaySound(this);
            case EEType.EET_ZoneEffect:
                return new CEEZoneEffect(this);
            case EEType.EET_PopupTips:
                return new CEEPopupTips(this);
            case EEType.EET_JumpZone:
                return new CEEJumpZone(this);
            case EEType.EET_Reset:
                return new CEEReset(this);
            case EEType.EET_PhsSlowDown:
                return new CEEPhsSlowDown(this);
            case EEType.EET_PlayAnim:
                return new CEEPlayAnim(this);
		    case EEType.EET_CreateEffect:
			    return new CEECreateEffect(this);
		    case EEType.EET_Flash:
			    return new CEEFlash(this);
			case EEType.EET_Condition:
				return new CEECondition(this);
			case EEType.EET_CameraAnimation:
				return new CEECameraAnimation(this);
			case EEType.EET_CloneEffect:
				return new CEECloneEffect(this);
		    case EEType.EET_ShiftPickTexture:
			    return new CEEShiftPickTexture(this);
	        case EEType.EET_PhsHighSky:
		        return new CEEPhsHighSky(this);
            default:
                return null;
        }
    }

    /// <summary>
    /// Calls Terminate on every actor before clearing the map. What each actor releases depends on
    /// its class: a clone destroys its game object, while a player actor only ends its flash.
    /// </summary>
    protected virtual void PurgeActors()
    {
        foreach (var valuePair in mActors)
        {
            valuePair.Value.Terminate();
        }
        mActors.Clear();
    }

    /// <summary>
    /// Only elements that were activated and have not finished are deactivated. Elements whose
    /// start time was never reached are dropped without any call.
    /// </summary>
    protected virtual void PurgeElements()
    {
        for (int i = 0; i < mActivatedEffects.Count; ++i)
        {
            CoEffectElement ele = mActivatedEffects[i];
            if (ele != null && !ele.IsFinished())
            {
                ele.Deactivate();
            }
        }
        mActivatedEffects.Clear();

        mEffects.Clear();
    }

    #endregion IntialHelperFunctions

    #region TickHelperFunctions
    /// <summary>
    /// Scans all elements each frame and skips finished ones. A start time below 0 never falls
    /// inside a window, since the clock starts at 0.
    /// </summary>
    protected virtual void CheckElementStatus( float deltaTime )
    {
        for ( int i = 0; i < mEffects.Count; ++i )
        {
            CoEffectElement ele = mEffects[i];
            if ( ele.IsFinished() )
                continue;

            if ( CheckStartTime( mEscapedTime, deltaTime, ele.mStartTime ) )
                mActivatedEffects.Add( ele );
        }
    }

    /// <summary>
    /// Advances the clock by the full delta, then ends the effect once it reaches mRealDuration. A
    /// real duration of 0 or less means the effect never ends by time. Example: a duration of 1.0
    /// with frames of 0.4 finishes on the third tick, at 1.2.
    /// </summary>
    protected virtual bool CheckFinished(float deltaTime)
    {
        mEscapedTime += deltaTime;

        if (mRealDuration > 0 && mEscapedTime >= mRealDuration)
            mIsFinished = true;

        return mIsFinished;
    }

    /// <summary>
    /// True when startTime lies in the half-open window from escapedTime to escapedTime +
    /// deltaTime. A start of exactly 0 fires on the first tick, and a value on a window boundary
    /// fires in exactly one frame.
    /// </summary>
    protected virtual bool CheckStartTime( float escapedTime, float deltaTime, float startTime )
    {
        return  escapedTime <= startTime && (escapedTime+deltaTime) > startTime;
    }

    /// <summary>
    /// Trims the first frame of a newly started element to the time after its start, while frames
    /// wholly after the start keep deltaTime. A frame entirely before the start also returns
    /// deltaTime, but Tick only passes activated elements.
    /// </summary>
    protected virtual float VerifyDeltaTime( float escapedTime, float deltaTime, float startTime )
    {
        return  escapedTime > startTime || (escapedTime+deltaTime) <= startTime
                ? deltaTime : escapedTime + deltaTime - startTime;
    }

	/// <summary>
	/// Matches on the template ID and, through IsRelavantTo, on a player involved via any actor.
	/// </summary>
	public virtual bool IsEqualTo( int tplId, uint involvedId ) 
	{ 
		if( mTemplateID == tplId )
		    return IsRelavantTo( involvedId );
	
		return false;
	}
	
	/// <summary>
	/// Compares each actor's current player ID with involvedId cast to int. Actors that report no
	/// player are passed over.
	/// </summary>
	protected virtual bool IsRelavantTo( uint involvedId )
    {
        bool rtn = false;

        foreach (var valuePair in mActors)
        {
            Player player = valuePair.Value.GetPlayer();
            if (player != null && player.GetPlayerId() == (int)involvedId)
            {
                rtn = true;
                break;
            }
        }

        return rtn;
    }
	
	/// <summary>
	/// Only the executor and target runtime values in the desc count. Missing keys read as 0, so an
	/// involvedId of 0 matches when either value is unset.
	/// </summary>
	public virtual bool IsDirectRelavantTo( uint involvedId )
	{
		if( mDesc == null )
			return false;
		
		bool isDirect = ( mDesc.GetRTUInt( "RTTI_EAExecutorID0" ) == involvedId );
		
		if( !isDirect )
		{
			isDirect = ( mDesc.GetRTUInt( "RTTI_EATargetID0" ) == involvedId );
		}
		
		return isDirect;
	}
	
	public virtual uint GetExecutorId()
	{
		return mDesc != null ? mDesc.GetRTUInt( "RTTI_EAExecutorID0" ) : 0;
	}
	
	public virtual uint GetTargetId()
	{
		return mDesc != null ? mDesc.GetRTUInt( "RTTI_EATargetID0" ) : 0;
	}

	// 获取此特效在回放系统中的映射ID
	public virtual int GetMappingId()
	{
		return mInstanceMappingID;
	}

	// 判断此特效是不是一个回放特效
	public virtual bool IsReplayCoEffect()
	{
		return mInstanceMappingID != 0;
	}

    #endregion TickHelperFunctions

    #region Test
    public virtual void Main() 
    {
    }
    #endregion Test
}

#endregion Corner Effect Representation

#region Effect Actor Representation

/// <summary>
/// Actor backed by a game object that is loaded from the row's Source path and owned by this actor,
/// which is why Terminate destroys it.
/// </summary>
[Serializable]
public class CEAEffectClone : CoEffectActor
{
    protected GameObject        mActor;

    public CEAEffectClone(CoEffect owner)
        : base(owner)
    {
    }

    /// <summary>
    /// Unparents before Destroy, so the object leaves its parent's hierarchy at once, because Unity
    /// only destroys objects after the current update. The UnityEngine.Object truth test also
    /// treats an already destroyed object as missing.
    /// </summary>
    override public void Terminate()
    {
        if (!mActor)
            return;

        mActor.transform.parent = null;
        UnityEngine.Object.Destroy( mActor );
        mActor = null;
    }

    /// <summary>
    /// Applies the inherited hidden, frozen and pre-play settings to the loaded object before
    /// reporting success. An empty Source or a failed load returns false.
    /// </summary>
    override public bool InternalInitialize( CDTable cfg, CoEffectDesc desc )
    {
        string source = cfg.GetString("Source");
        if( source.Length == 0 )
            return false;

        mActor = ObjectLoader.LoadGameObject( source );
        if (mActor == null)
            return false;

        MakeVisible( !mHiden );
        MakeAnimation( !mFrozen );

        PrePlayAnimation( mPrePlay );

        return true;
    }

    override public GameObject GetActor() { return mActor; }
    /// <summary>
    /// Toggles every mesh renderer and legacy particle renderer in the hierarchy. The object and
    /// its other components stay active.
    /// </summary>
    override public void MakeVisible(bool visible)
    {
        if (mActor == null)
            return;

        MeshRenderer[] renders = mActor.GetComponentsInChildren<MeshRenderer>() as MeshRenderer[];
        if (renders != null)
        {
            foreach (MeshRenderer render in renders)
            {
                render.enabled = visible;
            }
        }

        ParticleRenderer[] pRenders = mActor.GetComponentsInChildren<ParticleRenderer>() as ParticleRenderer[];
        if (pRenders != null)
        {
            foreach (ParticleRenderer render in pRenders)
            {
                render.enabled = visible;
            }
        }
    }

    /// <summary>
    /// Enables or disables every Animation and legacy ParticleEmitter below the actor. Enabling
    /// also restarts each Animation's default clip with Play.
    /// </summary>
    override public void MakeAnimation(bool animed)
    {
        if (mActor == null)
            return;

        Animation[] animations = mActor.GetComponentsInChildren<Animation>() as Animation[];
        if (animations != null)
        {
            foreach (Animation animation in animations)
            {
                animation.enabled = animed;
                if (animed)
                    animation.Play();
                else
                    animation.Stop();
            }
        }

        ParticleEmitter[] pEmitters = mActor.GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[];
        if (pEmitters != null)
        {
            foreach (ParticleEmitter emitter in pEmitters)
            {
                emitter.enabled = animed;
            }
        }
    }

    /// <summary>
    /// Fast-forwards every legacy emitter by timePassed seconds with Simulate. Zero or negative
    /// values do nothing.
    /// </summary>
    override public void PrePlayAnimation( float timePassed )
    {
        if (mActor == null)
            return;

        if ( timePassed <= 0  )
            return;

        ParticleEmitter[] pEmitters = mActor.GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[];
        if (pEmitters != null)
        {
            foreach (ParticleEmitter emitter in pEmitters)
            {
                emitter.Simulate( timePassed );
            }
        }
    }

    /// <summary>
    /// Plays the named clip only on Animation components that have a state with that name. Children
    /// without that clip are left alone.
    /// </summary>
    override public void PlayAnimation( string name )
    {
		if( mActor != null )
		{
	        Animation[] animations = mActor.GetComponentsInChildren<Animation>() as Animation[];
	        if (animations != null)
	        {
	            foreach (Animation animation in animations)
	            {
					if( animation[name] )
	                	animation.Play( name );
	            }
	        }
		}
    }

    override public void StopAnimation(string name)
    {
		if( mActor != null )
		{
	        Animation[] animations = mActor.GetComponentsInChildren<Animation>() as Animation[];
	        if (animations != null)
	        {
	            foreach (Animation animation in animations)
	            {
					if( animation[name] )
	                	animation.Stop( name );
	            }
	        }
		}
    }

    /// <summary>
    /// Starts every AudioSource under the actor.
    /// </summary>
    override public void PlaySound()
    {
		if( mActor != null )
		{
	        AudioSource[] audios = mActor.GetComponentsInChildren<AudioSource>() as AudioSource[];
	        if (audios != null)
	        {
	            foreach (AudioSource audio in audios)
	                audio.Play();
	        }
		}
    }
}

/// <summary>
/// Loaded-object actor tagged as a scene effect. All of its behaviour is inherited.
/// </summary>
[Serializable]
public class CEASceneEffect : CEAEffectClone
{
    public CEASceneEffect(CoEffect owner)
        : base(owner)
    {
        mType = (int)EAType.EAT_SceneEffect;
    }
}

/// <summary>
/// Actor whose object comes from the screen billboard manager rather than a direct load. mActorID
/// is the manager's handle, and 0 means creation failed.
/// </summary>
[Serializable]
public class CEAScreenBillBoard : CEAEffectClone
{
    protected uint      mActorID;

    public CEAScreenBillBoard(CoEffect owner)
        : base(owner)
    {
        mType = (int)EAType.EAT_ScreenBillBoard;
    }

    /// <summary>
    /// Unlike the base class, this applies no pre-play simulation. Each failed lookup returns
    /// false.
    /// </summary>
    override public bool InternalInitialize( CDTable cfg, CoEffectDesc desc )
    {
        string source = cfg.GetString("Source");
        if( source.Length == 0 )
            return false;

        mActorID = G.ScreenBillboardMgr.CreateBillboard(source);
        if (mActorID == 0)
            return false;

        ScreenBillboard billboard = G.ScreenBillboardMgr.GetScreenBillBoard(mActorID);
        if (billboard == null)
            return false;

        // mActor points at the billboard's object, so the inherited Terminate destroys that
        // object.
        mActor = billboard.mGameObject;

        if (mActor == null)
            return false;

        MakeVisible( !mHiden );
        MakeAnimation( !mFrozen );

        return true;
    }

    /// <summary>
    /// Looks the billboard up by handle on every call instead of keeping a reference.
    /// </summary>
    override public ScreenBillboard GetBillBoard() { return G.ScreenBillboardMgr.GetScreenBillBoard(mActorID); }
    /// <summary>
    /// After the base toggles, PrefabGenerator and destroyThisTimed components are switched the
    /// same way.
    /// </summary>
    override public void MakeAnimation( bool animed )
    {
        base.MakeAnimation( animed );

        if (mActor == null)
            return;

        PrefabGenerator[] pGenerators = mActor.GetComponentsInChildren<PrefabGenerator>() as PrefabGenerator[];
        if (pGenerators != null)
        {
            foreach (PrefabGenerator pGenerator in pGenerators)
            {
                pGenerator.enabled = animed;
            }
        }

        destroyThisTimed[] pDestroyers = mActor.GetComponentsInChildren<destroyThisTimed>() as destroyThisTimed[];
        if (pDestroyers != null)
        {
            foreach (destroyThisTimed pDestroyer in pDestroyers)
            {
                pDestroyer.enabled = animed;
            }
        }
    }
}

[Serializable]
public class CEAScreenEffect : CEAEffectClone
{
    public CEAScreenEffect(CoEffect owner)
        : base(owner)
    {
        mType = (int)EAType.EAT_ScreenEffect;
    }
}

/// <summary>
/// Actor that refers to an existing object by runtime ID rather than owning one. The row's
/// RunTimeID string names the desc value that holds the ID. A value of 0, which includes a missing
/// key, fails initialization.
/// </summary>
[Serializable]
public class CEARunTimeObject : CoEffectActor
{
    protected uint              mRunTimeID;
    /// <summary>
    /// Set by each subclass constructor; this class leaves it at the enum default.
    /// </summary>
    protected SceneRunTimeObjectType    mRunTimeType;

    public CEARunTimeObject(CoEffect owner)
        : base(owner)
    {

    }

    public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
    {
        mRunTimeID = desc.GetRTUInt( cfg.GetString("RunTimeID") );
        if( mRunTimeID == 0 )
            return false;

        return true;
    }

    public override uint GetRunTimeID() { return mRunTimeID; }
    public override SceneRunTimeObjectType GetRunTimeType() { return mRunTimeType; }
}

/// <summary>
/// Refers to a scene object through the scene object manager. The object is fetched again on each
/// access, so mSO follows whatever the manager currently holds for the ID.
/// </summary>
[Serializable]
public class CEASceneObject : CEARunTimeObject
{
    protected SceneObject   mSO;

    public CEASceneObject(CoEffect owner)
        : base(owner)
    {
        mRunTimeType = SceneRunTimeObjectType.SRTOT_SceneObject;
    }

    override public bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
    {
        if( !base.InternalInitialize(cfg, desc) )
            return false;

        // Initialization fails if no scene object exists yet for the runtime ID.
        mSO = G.SceneObjectMgr.GetSceneObject( (int)mRunTimeID );
        if( mSO == null )
            return false;

        return true;
    }

    public override SceneObject GetSceneObject() 
    {
        mSO = G.SceneObjectMgr.GetSceneObject((int)mRunTimeID);
        return mSO; 
    }

    public override GameObject GetActor() 
    {
        GetSceneObject();
        return mSO != null ? mSO.GetActor() : null; 
    }

    /// <summary>
    /// Forwards the trigger with the ID cast to int. Does nothing when the object can no longer be
    /// found.
    /// </summary>
    override public void Trigger( SceneRunTimeObjectType tgrType, uint id )
    {
        GetSceneObject();
        if( mSO == null )
            return;

        mSO.Trigger( tgrType, (int)id );
    }

    override public void Attach( string anchorName, CoEffectActor child )
    {
        if (child == null)
            return;

        GameObject childActor = child.GetActor();
        if (childActor == null)
            return;

        Attach( anchorName, childActor );
    }

	override public void Detach( string anchorName, CoEffectActor child )
    {
        if (child == null)
            return;

        GameObject childActor = child.GetActor();
        if (childActor == null)
            return;

        Detach( anchorName, childActor );
    }

	/// <summary>
	/// Parents child under the named anchor, or under the actor's root when no transform of that
	/// name is found. It then reapplies the child's previous local position, rotation and scale, so
	/// the child keeps those values relative to the new parent rather than its world placement.
	/// </summary>
	override public void Attach( string anchorName, GameObject child )
    {
        if (child == null)
            return;

        GameObject actor = GetActor();
        if (actor == null)
            return;

        Transform anchor = actor.transform.FindChild(anchorName);
        if ( anchor == null )
            anchor = actor.transform;

        Vector3 pos = child.transform.localPosition;
        Quaternion rot = child.transform.localRotation;
        Vector3 scale = child.transform.localScale;

        child.transform.parent = anchor;
        child.transform.localPosition = pos;
        child.transform.localRotation = rot;
        child.transform.localScale = scale;
    }

	/// <summary>
	/// Acts only when child is parented to the resolved anchor. The child is moved to the actor's
	/// world position and rotation and then unparented, so it stays where the actor is.
	/// </summary>
	override public void Detach( string anchorName, GameObject child )
    {
        if (child == null)
            return;

        GameObject actor = GetActor();
        if (actor == null)
            return;

        Transform anchor = actor.transform.FindChild(anchorName);
        if ( anchor == null )
            anchor = actor.transform;

        if( child.transform.parent != anchor )
            return;

        child.transform.position = actor.transform.position;
        child.transform.rotation = actor.transform.rotation;
        child.transform.parent = null;
    }
}

/// <summary>
/// Refers to a player through the player manager and owns a ResetCraftBehave, which Tick updates
/// and Terminate ends. The player itself is never destroyed here.
/// </summary>
[Serializable]
public class CEAPlayer : CEARunTimeObject
{
    protected Player            mPlayer;
	protected ResetCraftBehave	mFlash;

    public CEAPlayer(CoEffect owner)
        : base(owner)
    {
		mFlash				= new ResetCraftBehave();
        mRunTimeType = SceneRunTimeObjectType.SRTOT_Player;
    }

    /// <summary>
    /// Fails if the player manager has no player for the runtime ID.
    /// </summary>
    override public bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
    {
        if( !base.InternalInitialize(cfg, desc) )
            return false;

        mPlayer = G.PlayerMgr.GetPlayer( (int)mRunTimeID );
        if (mPlayer == null)
            return false;

        return true;
    }

	override public void Terminate()
	{
		mFlash.End();
	}
	
	/// <summary>
	/// Only the flash behaviour is updated each frame.
	/// </summary>
	override public void Tick( float deltaTime )
	{
		mFlash.Update(deltaTime);	
	}

    /// <summary>
    /// Re-fetched on every call. Other members call this first, so mPlayer is current before they
    /// use it.
    /// </summary>
    public override Player GetPlayer() 
    {
        mPlayer = G.PlayerMgr.GetPlayer((int)mRunTimeID);
        return mPlayer; 
    }

    public override bool IsInvincible()
    {
        GetPlayer();
        return mPlayer != null ? mPlayer.IsInvincibleToProp() : false;
    }

    override public void Attach(string anchorName, CoEffectActor child)
    {
        if (child == null)
            return;

        GameObject childActor = child.GetActor();
        if (childActor == null)
            return;

        Attach(anchorName, childActor);
    }

    override public void Detach(string anchorName, CoEffectActor child)
    {
        if (child == null)
            return;

        GameObject childActor = child.GetActor();
        if (childActor == null)
            return;

        Detach(anchorName, childActor);
    }

    /// <summary>
    /// Unlike CEASceneObject, an anchor name not found under the player's actor makes this do
    /// nothing instead of falling back to the root.
    /// </summary>
    override public void Attach(string anchorName, GameObject child)
    {
        if ( child == null )
            return;

        GameObject actor = GetActor();
        if (actor == null)
            return;

        Transform anchor = actor.transform.FindChild( anchorName );
        if (anchor == null )
            return;
        
        Vector3 pos = child.transform.localPosition;
        Quaternion rot = child.transform.localRotation;
        Vector3 scale = child.transform.localScale;

        child.transform.parent = anchor;
        child.transform.localPosition = pos;
        child.transform.localRotation = rot;
        child.transform.localScale = scale;
    }

    /// <summary>
    /// Requires the named anchor to exist and child to be its direct child. It then moves child to
    /// the actor's world pose before unparenting.
    /// </summary>
    override public void Detach(string anchorName, GameObject child)
    {
        if (child == null)
            return;

        GameObject actor = GetActor();
        if (actor == null)
            return;

        Transform anchor = actor.transform.FindChild(anchorName);
        if (anchor == null)
            return;

        if (child.transform.parent != anchor)
            return;

        child.transform.position = actor.transform.position;
        child.transform.rotation = actor.transform.rotation;
        child.transform.parent = null;
    }

    override public void AddGlobalForce(Vector3 force)
    {

    }

    override public void AddLocalForce(Vector3 force)
    {

    }

    override public void AddGlobalVelocity(Vector3 velocity)
    {

    }

    override public void AddLocalVelocity(Vector3 velocity)
    {

    }

    override public void PhsFreeze() 
    { 
    }

    override public void PhsMelt() 
    { 
    }
	
	/// <summary>
	/// Freezes the player's craft whenever both player and craft exist, remote and replay players
	/// included.
	/// </summary>
	override public void PhsControlFreeze() 
	{
		GetPlayer();
		if (mPlayer == null || mPlayer.GetPlayerCraft() == null)
			return;
		mPlayer.GetPlayerCraft().FreezeCar();
	}

	/// <summary>
	/// Melting has more conditions than freezing: the craft also needs a controller, and remote or
	/// replay players are skipped.
	/// </summary>
	override public void PhsControlMelt() 
	{
        GetPlayer();
        if (mPlayer == null || mPlayer.GetPlayerCraft() == null || mPlayer.GetPlayerCraft().GetController() == null || mPlayer.IsRemote() || mPlayer.IsReplay())
            return;
		mPlayer.GetPlayerCraft().MeltCar();
	}

	override public void PhsControlConfuse() 
	{
        GetPlayer();
        if (mPlayer == null || mPlayer.GetPlayerCraft() == null || mPlayer.IsRemote() || mPlayer.IsReplay())
        {
            return;
        }
	}

	override public void PhsControlUnconfuse() 
	{
		GetPlayer();
        if (mPlayer == null || mPlayer.GetPlayerCraft() == null || mPlayer.IsRemote() || mPlayer.IsReplay())
        {
            return;
        }
	}

	/// <summary>
	/// Refreshes mPlayer first and passes it to the flash behaviour, which Tick, StopFlash and
	/// Terminate then drive.
	/// </summary>
	override public void StartFlash()
	{
		GetPlayer();
		mFlash.Start(mPlayer);
	}
	
	override public void StopFlash()
	{
		mFlash.End();
	}
	
	override public void EnableHighSky()
	{
	}
	
	override public void DisableHighSky()
	{
	}
}

#endregion Effect Actor Representation
