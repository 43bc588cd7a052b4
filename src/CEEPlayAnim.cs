/*
 * Plays a named animation on the effect actor when the element activates. When the effect is
 * configured with Rewind, it stops that same animation on deactivate. A null animation name from
 * config is replaced with an empty string.
 */
using System;
using CGameEncode;
using UnityEngine;

[System.Serializable]
public class CEEPlayAnim : CoEffectElement{
	
	protected string mAnimation;
	protected bool mRewind;
	
	public CEEPlayAnim(CoEffect owner) : base(owner) 
	{
		mAnimation = string.Empty;
	}
	
	public override bool InternalInitialize(CDTable cfg,CoEffectDesc desc)
	{
		mAnimation = cfg.GetString("AnimName");
		if(mAnimation == null)
			mAnimation = string.Empty;
		mRewind = cfg.GetFloat("Rewind")!=0;	
		return true;
	}
	
	public override void InternalUpdate(float deltaTime)
	{
	}
	
	public override void Activate()
	{
		CoEffectActor actor = GetActor(mEffectActorID);
		if(actor == null)
			return;
		
		actor.PlayAnimation(mAnimation);
	}
	
	public override void Deactivate()
	{
		// Without Rewind the animation is left running after deactivation.
		if(!mRewind)
			return;
		CoEffectActor actor = GetActor(mEffectActorID);
		if(actor == null)
			return;
		actor.StopAnimation(mAnimation);
	}
}
