/*
 * Spawns a second co-effect from a template when this element activates. The spawned effect is
 * told who its executor and target are. Activate fills a fresh CoEffectDesc with runtime
 * parameters naming each actor, hands it to the effect manager, and keeps the returned instance
 * id. Deactivate can use that id to force the spawned effect to finish.
 */
using System;
using CGameEncode;
using UnityEngine;

[System.Serializable]
public class CEECreateEffect : CoEffectElement
{
	protected int mCoEffectTemplateID ;
	protected int mExecutorID ;
	protected int mTargetID ;
	protected bool mDestroyWhenDeactivate;
	
	/// <summary>
	/// Id returned by the effect manager in Activate and looked up again in Deactivate.
	/// </summary>
	protected int mCoEffectInstanceD;
	
	public CEECreateEffect(CoEffect owner) : base(owner) 
	{
	}
	
	public override bool InternalInitialize(CDTable cfg,CoEffectDesc desc)
	{
		mCoEffectTemplateID = (int)cfg.GetFloat("EffectTemplateID");
		mExecutorID = (int)cfg.GetFloat("ExecutorID");
		mTargetID = (int)cfg.GetFloat("TargetID");
		// Any nonzero config value turns this on.
		mDestroyWhenDeactivate = cfg.GetFloat("DestroyWhenDeactivate")!=0;
		
		return true;
	}
	
	public override void InternalUpdate(float deltaTime)
	{
	}
	
	public override void Activate()
	{
		// A new desc per activation, so the Add calls below never meet keys left over from an
		// earlier run.
		CoEffectDesc desc = new CoEffectDesc();
		desc.mTemplateID = mCoEffectTemplateID;
		
		CoEffectActor executor = GetActor(mExecutorID);
		if(executor!=null)
		{
			// Type 1 means a player, identified by player id. Type 2 means a scene object,
			// identified by its instance id. When the actor is missing or has neither, no executor
			// keys are added at all.
			if(executor.GetPlayer()!=null)
			{
				desc.mRTParamInt.Add("RTTI_EAExecutorType0",1);
				desc.mRTParamUInt.Add("RTTI_EAExecutorID0",(uint)executor.GetPlayer().GetPlayerId() );
			}
			else if(executor.GetSceneObject()!=null)
			{
				desc.mRTParamInt.Add("RTTI_EAExecutorType0",2);
				desc.mRTParamUInt.Add("RTTI_EAExecutorID0",(uint)executor.GetSceneObject().GetInstanceID() );				
			}
		}
		
		CoEffectActor target = GetActor(mTargetID);
		if(target!=null)
		{
			if(target.GetPlayer()!=null)
			{
				desc.mRTParamInt.Add("RTTI_EATargetType0",1);
				desc.mRTParamUInt.Add("RTTI_EATargetID0",(uint)target.GetPlayer().GetPlayerId() );
			}
			else if(target.GetSceneObject()!=null)
			{
				desc.mRTParamInt.Add("RTTI_EATargetType0",2);
				desc.mRTParamUInt.Add("RTTI_EATargetID0",(uint)target.GetSceneObject().GetInstanceID() );				
			}
		}
		mCoEffectInstanceD = G.EffectMgr.CreateCoEffect(desc);
	}
	
	public override void Deactivate()
	{		
		// When the flag is off, or the manager no longer returns the spawned effect, the child is
		// left to run its own course.
		if(mDestroyWhenDeactivate)
		{
			CoEffect effect = G.EffectMgr.GetCoEffect(mCoEffectInstanceD);
			if(effect !=null)
			{
				effect.ForceFinish();
			}
		}
	}
}
