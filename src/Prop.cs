/*
 * Tracks one prop through a pipeline of states: optional aiming, then processing, then finished.
 * Initialize copies executor and target data from a descriptor. StartAim and EndAim read the
 * target from an aiming co-effect in G.EffectMgr. StartAimFake, TickAimFake and EndAimFake instead
 * take the target from outside code each tick and show a highlight effect on it. StartProcess
 * creates the processing co-effect from executor, target and template values, and Update ends the
 * process once that effect is gone or finished.
 */
using CGameEncode;

[System.Serializable]
public class Prop
{
	protected	uint mInstanceID;
	protected	PropTemplate mTemplate = new PropTemplate();
	/// <summary>
	/// States are compared by order against PropPipelineStatus constants, so any value greater than
	/// AIMING counts as already past aiming.
	/// </summary>
	protected	int mCurrentPipelineState = 0;
	protected	int mExecutorType = 0;					// Pet„ÄÅHost„ÄÅNpcÁ≠â‰ΩøÁî®ËÄÖÁ±ªÂûã
	protected	int mExecutorID;						// ÊâßË°åËÄÖÁöÑÂîØ‰∏ÄIDÔºåÂÆö‰πâÊú∫Âà∂Áî±ÊâßË°åËÄÖÂÜ≥ÂÆöÔºåÂÆÉÂåÖÊã¨ÂàÜÈÖçÁ≠ñÁï•ÂíåÁü©ÈòµÁÆóÊ≥ï
	protected	int mTargetType = 0;					// ÁõÆÊ†áÁ±ªÂûãÔºåÂÆö‰πâÊú∫Âà∂Áî±ÊâßË°åËÄÖÂÜ≥ÂÆö
	protected	int mTargetID;							// ÁõÆÊ†áIDÔºåÂÆö‰πâÊú∫Âà∂Áî±ÊâßË°åËÄÖÂÜ≥ÂÆö
	protected	int mEffectIDAim;			// ÊåÅÁª≠ÊÄßÁâπÊïàÔºåÂÅöÊïåÊµãÊ§ÄÊü•ËÄåÁîüÊàêÁöÑÁâπÊïà
	protected	int mEffectIDProcess;		// ÊåÅÁª≠ÊÄßÁâπÊïàÔºåÈÅìÂÖ∑ÁöÑÊïàÊûú‰∏ªÊó∂ÔºåÁ¨¨‰∏ÄÂ±ÇÁâπÊïà
	/// <summary>
	/// Set by EndProcess or ForceToFinish and never cleared in this class.
	/// </summary>
	protected	bool mIsFinished;
	protected	float mEscapedTime;
	protected	int mAimedEffectInstanceID;
	/// <summary>
	/// Sent to the process effect as "RunTimeDuration"; it stays -1 until ResetDuration is called.
	/// </summary>
	protected	float mRunTimeDuration = -1;

    public Prop(uint id)
	{
		mInstanceID = id;
	}
	
	/// <summary>
	/// Destroys only the aim and process effects; the highlight effect and mIsFinished are left as
	/// they are.
	/// </summary>
	public virtual void Terminate()
	{
        G.EffectMgr.DestroyCoEffect(mEffectIDAim);
		mEffectIDAim = 0;
        G.EffectMgr.DestroyCoEffect(mEffectIDProcess);
		mEffectIDProcess = 0;
	}
	
	public virtual uint GetID()
	{
		return mInstanceID;
	}
	
	public virtual void Update(float deltaTime)
	{
		// A failed lookup counts as finished, so an effect ID of 0 or an effect already destroyed
		// still ends the process on the next tick.
		if(mCurrentPipelineState == PropPipelineStatus.PROCESSING)
		{
			CoEffect eff = G.EffectMgr.GetCoEffect(mEffectIDProcess);
			if(eff == null || eff.IsFinished())
			{
				EndProcess();
			}
		}
	}
	
	/// <summary>
	/// Always returns true. Order matters here: a template without the NEED_AIM bit first targets
	/// the executor, and then an initial state past AIMING overrides that with the descriptor's
	/// target.
	/// </summary>
	public virtual bool Initialize(PropDesc desc, PropTemplate template)
	{
		mTemplate = template;
		mCurrentPipelineState = desc.mInitialPipelineState;
		mExecutorType = desc.mExecutorType;
		mExecutorID = desc.mExecutorID;
		
		/// if it's an self-apply type, set target type and id the same as executor'. otherwise they're settled while aiming
		if((mTemplate.mPipelineType & (int)PropPipelineType.NEED_AIM) == 0)
		{
			mTargetType	= desc.mExecutorType;
			mTargetID = desc.mExecutorID;
		}
		
		if(mCurrentPipelineState > PropPipelineStatus.AIMING)
		{
			mTargetType = desc.mTargetType;
			mTargetID = desc.mTargetID;
		}
		
		return true;
	}
	
	public virtual PropTemplate GetTemplate()
	{
		return mTemplate;
	}
	
	public virtual int GetTargetID()
	{
		return mTargetID;
	}
	
	public virtual void SetTargetType(int t)
	{
		mTargetType = t;
	}
	
	public virtual void SetTargetID(uint t)
	{
		mTargetID = (int)t;
	}
	
	/// <summary>
	/// Makes no change and returns false if the prop is already past aiming or its template lacks
	/// NEED_AIM. Otherwise it creates the aim effect, which EndAim reads later.
	/// </summary>
	public virtual bool StartAim()
	{
		if(mCurrentPipelineState > PropPipelineStatus.AIMING)
		{
			return false;
		}
		if((mTemplate.mPipelineType & (int)PropPipelineType.NEED_AIM) == 0)
		{
			return false;
		}
			
		mCurrentPipelineState = PropPipelineStatus.AIMING;
		
		CoEffectDesc eff = new CoEffectDesc();
		eff.mTemplateID = mTemplate.mAimEffectTemplateID;
		
		mEffectIDAim = G.EffectMgr.CreateCoEffect(eff);
		
		return true;
	}
	
	/// <summary>
	/// Returns true at once when already past aiming. It takes the target from the aim effect's
	/// outputs and then destroys that effect. Both values must be positive. If not, it plays a
	/// target-not-found effect for the executor and returns false. If the aim effect can't be
	/// found, the target is left unchanged and the method returns false.
	/// </summary>
	public virtual bool EndAim()
	{
		if(mCurrentPipelineState > PropPipelineStatus.AIMING)
		{
			return true;
		}
		
		// Ëé∑ÂèñÁõÆÊ†áÁ±ªÂûã„ÄÅÁõÆÊ†áID
		CoEffect effAim = G.EffectMgr.GetCoEffect(mEffectIDAim);
		if(effAim != null)
		{
			mTargetType = effAim.GetOutPutInt("RTTI_O_EASTargetType");
			mTargetID = effAim.GetOutPutInt("RTTI_O_EASTargetID");
			
			G.EffectMgr.DestroyCoEffect(mEffectIDAim);
			mEffectIDAim = 0;
			
			if(mTargetType > 0 && mTargetID > 0)
			{
				return true;
			}
			else
			{
				CoEffectDesc effAction = new CoEffectDesc();
				effAction.mTemplateID = EffectFactory.AIM_START_ID + EffectFactory.AIM_TARGET_NOT_FOUND;
				effAction.mRTParamInt.Add("RTTI_EAExecutorType0", mExecutorType);
				effAction.mRTParamInt.Add("RTTI_EAExecutorID0", mExecutorID);
				G.EffectMgr.CreateCoEffect(effAction);
				
				return false;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Works like StartAim but creates no effect, and clears the target so that the first
	/// TickAimFake with a nonzero ID creates a highlight.
	/// </summary>
	public virtual bool StartAimFake()
	{
		// Â∑≤ÁªèÂú®Âà§ÂÆöËÑö‰∏ãÈù¢Âá∫Áé∞‰∫ÜÂá†‰∏™Â¶ñÊÄ™ÔºåÊâÄ‰ª•ËøôÈáåÁõ¥Êé•ÂèñÂà∞targetType„ÄÅtargetID
		if(mCurrentPipelineState > PropPipelineStatus.AIMING)
		{
			return false;
		}
		if((mTemplate.mPipelineType & (int)PropPipelineType.NEED_AIM) == 0)
		{
			return false;
		}
			
		mCurrentPipelineState = PropPipelineStatus.AIMING;
		mTargetType = 0;
		mTargetID = 0;
		
		return true;
	}

	// Âç†ÊîæÊâÄÈÄâÁõÆÊ†áÈ∫ªÁÉ¶ÁöÑÂçé‰∏ΩÊâãÊ≥ïÔºåË¶ÅÊ±ÇÊ∏∏ÊàèÁöÑÂ§ñÈÉ®ÈÄªËæëÂú®‰ΩøÁî®ÊäÄËÉΩÂâçÈ¢ÑÂà§ÁõÆÊ†áÔºåÁÑ∂ÂêéÊääÁõÆÊ†áÁöÑÂ±ûÊÄß‰º†Êù•
	public virtual void TickAimFake(int targetType, int targetID)
	{
		if(mCurrentPipelineState != PropPipelineStatus.AIMING)
		{
			return;
		}
		
		// ÊØîÂ¶ÇÊúâËΩ¨ÊçÔºåÈúÄË¶ÅÈîÄÊØÅÔºåÊúâÂèòÂåñÔºåÈáçÁîü
		if(mTargetID != targetID)
		{
			if(mTargetID != 0)
			{
				DestroyAimedEffect();
			}
			if(targetID != 0)
			{
				CreateAimedEffect(targetType, targetID);
			}
		}
		
		mTargetType = targetType;
		mTargetID = targetID;
	}
	
	/// <summary>
	/// With a positive target, a roll below mAIMissChance clears the target and returns false. For
	/// example, a chance of 0.25 misses about a quarter of the time.
	/// </summary>
	public virtual bool EndAimFake()
	{
		if(mCurrentPipelineState > PropPipelineStatus.AIMING)
		{
			return true;
		}
		
		DestroyAimedEffect();
		
		if(mTargetType > 0 && mTargetID > 0)
		{
			if(UnityEngine.Random.Range(0.0f, 1.0f) < mTemplate.mAIMissChance)
			{
				mTargetType = 0;
				mTargetID = 0;
				return false;
			}
			return true;
		}
		else
		{
			return false;
		}
	}
	
	/// <summary>
	/// Nonpositive input creates nothing and leaves mAimedEffectInstanceID unchanged.
	/// </summary>
	protected virtual void CreateAimedEffect(int targetType, int targetID)
	{
		if(targetType > 0 && targetID > 0)
		{
			CoEffectDesc effAction = new CoEffectDesc();
			effAction.mTemplateID = EffectFactory.AIM_START_ID + EffectFactory.AIM_TO_AIMED;
			effAction.mRTParamInt.Add("RTTI_EATargetType0", targetType);
			effAction.mRTParamInt.Add("RTTI_EATargetID0", targetID);
			mAimedEffectInstanceID = G.EffectMgr.CreateCoEffect(effAction);
		}
	}
	
	protected virtual void DestroyAimedEffect()
	{
		G.EffectMgr.DestroyCoEffect(mAimedEffectInstanceID);
		mAimedEffectInstanceID = 0;
	}
	
	/// <summary>
	/// Executor and target IDs are sent as uint. The prop is marked finished later, by EndProcess.
	/// </summary>
	public virtual void StartProcess()
	{
		if(mCurrentPipelineState > PropPipelineStatus.PROCESSING)
		{
			return;
		}
		
		mCurrentPipelineState = PropPipelineStatus.PROCESSING;

        CoEffectDesc eff = new CoEffectDesc();
		eff.mTemplateID = mTemplate.mProcessEffectTemplateID;
		eff.mRTParamInt.Add("RTTI_EAExecutorType0", mExecutorType);
		eff.mRTParamUInt.Add("RTTI_EAExecutorID0", (uint)mExecutorID);
		eff.mRTParamInt.Add("RTTI_EATargetType0", mTargetType);
		eff.mRTParamUInt.Add("RTTI_EATargetID0", (uint)mTargetID);
		eff.mRTParamInt.Add("RTTI_EEParamInt0", mTemplate.mEffectParamInt0);
		eff.mRTParamFloat.Add("RTTI_EEParamFloat0", mTemplate.mEffectParamFloat0);
		eff.mRTParamFloat.Add("RunTimeDuration", mRunTimeDuration);
		
		mEffectIDProcess = G.EffectMgr.CreateCoEffect(eff);
	}
	
	public virtual void EndProcess()
	{
		G.EffectMgr.DestroyCoEffect(mEffectIDProcess);
		mEffectIDProcess = 0;
		mIsFinished = true;
	}
	
	public virtual bool IsFinished()
	{
		return mIsFinished;
	}
	
	public virtual void ForceToFinish()
	{
		mIsFinished = true;
	}
	
	/// <summary>
	/// Skips frequencies below 0.001 and executors other than the host player. It subtracts one
	/// period once the period is reached; for example, frequency 2 gives a period of 0.5, so 0.6
	/// elapsed leaves 0.1.
	/// </summary>
	protected virtual void TickTrigger(float deltaTime)
	{
		if(mTemplate.mTriggerFrequence < 0.001f)
		{
			return;
		}	
		Player player = G.PlayerMgr.GetHostPlayer();
		if(mExecutorID != player.GetPlayerId())
			return;
		mEscapedTime += deltaTime;
		float dstTime = 1.0f / mTemplate.mTriggerFrequence;
		if(mEscapedTime >= dstTime)
			mEscapedTime -= dstTime;
	}
	
	/// <summary>
	/// Affects only process effects that StartProcess creates after this call.
	/// </summary>
	public virtual void ResetDuration(float life)
	{
		mRunTimeDuration = life;
	}
	
	public virtual void Main()
	{}

}
