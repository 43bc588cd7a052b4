/*
 * Makes the effect actor flash for exactly as long as the element is active. Activate starts the
 * flash, Deactivate stops it, and a missing actor is ignored in both.
 */
using System;
using CGameEncode;
using UnityEngine;

[System.Serializable]
public class CEEFlash : CoEffectElement
{
	
	public CEEFlash(CoEffect owner) : base(owner) 
	{	
	}
	
	public override bool InternalInitialize(CDTable cfg,CoEffectDesc desc)
	{
		return true;
	}
	
	public override void InternalUpdate(float deltaTime)
	{		
	}
	
	public override void Activate()
	{
		CoEffectActor actor = GetActor(mEffectActorID);
		if(actor!=null)
			actor.StartFlash();
	}

	public override void Deactivate()
	{
		CoEffectActor actor = GetActor(mEffectActorID);
		if(actor!=null)
			actor.StopFlash();
	}
}
