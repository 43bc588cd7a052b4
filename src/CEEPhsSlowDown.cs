/*
 * Slows a local player's craft toward a target speed while the element is active. Activate fixes
 * the speed threshold once. Each update then pushes backward with a constant local force for as
 * long as the player's forward speed is above that threshold. Remote and replay players are
 * skipped at both steps.
 */
using System;
using CGameEncode;
using UnityEngine;

[System.Serializable]
public class CEEPhsSlowDown : CoEffectElement
{
	protected bool mAcordTime ;
	protected float mTargetSpeed ;
	protected float mTargetTime ;
	
	/// <summary>
	/// Set in Activate and read in InternalUpdate, so updates before activation compare against
	/// zero.
	/// </summary>
	protected float mActualTargetSpeed;
	
	public CEEPhsSlowDown(CoEffect owner) : base(owner) 
	{
	}
	
	public override bool InternalInitialize(CDTable cfg,CoEffectDesc desc)
	{
		mAcordTime = cfg.GetFloat("AcordTime") != 0;
		mTargetSpeed = cfg.GetFloat("TargetSpeed");
		mTargetTime = cfg.GetFloat("TargetTime");
		
		return true;
	}
	
	public override void Activate()
	{
		CoEffectActor actor = GetActor(mEffectActorID);
		if(actor==null)
			return;
		Player player = actor.GetPlayer();
		if(player == null || player.IsRemote()||player.IsReplay())
			return;

		// Without AcordTime the threshold is TargetSpeed divided by 14, so 140 gives 10. With
		// AcordTime it is the current forward speed times TargetTime, so speed 50 and TargetTime
		// 0.4 give 20.
		mActualTargetSpeed = !mAcordTime ? mTargetSpeed/14 : player.GetCurForwardSpeed()*mTargetTime;
	}
	
	public override void InternalUpdate(float deltaTime)
	{			
		CoEffectActor actor = GetActor(mEffectActorID);
		if(actor==null)
			return;
		
		Player player = actor.GetPlayer();
		if(player == null || player.IsRemote()||player.IsReplay())
			return;			
		
		if(player.GetCurForwardSpeed() <= mActualTargetSpeed)	
			return;	
		
		// A force of -20 along local z, applied on each update until the speed drops to the
		// threshold or below.
		actor.AddLocalForce(new Vector3(0,0,-20.0f));
		return;
	}
	
	public override void Deactivate()
	{
		
	}
}
