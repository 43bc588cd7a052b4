/*
 * Asks the race handler manager to reset the effect actor's player on activation, for local
 * non-replay players only.
 */
using System;
using CGameEncode;
using UnityEngine;

[System.Serializable]
public class CEEReset : CoEffectElement
{
	public CEEReset(CoEffect owner) : base(owner) 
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
		if(actor == null)
			return;
		Player player = actor.GetPlayer();
		// Remote and replay players are never reset from here.
		if(player == null || player.IsRemote() || player.IsReplay())
			return;
		
		G.RaceHandlerMgr.ResetPlayer(player);
	}
	
	public override void Deactivate()
	{
		
	}	
}
