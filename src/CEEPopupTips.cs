/*
 * Shows a popup tip with a configured id when the element activates, but not for players that are
 * not the host.
 */
using System;
using CGameEncode;
using UnityEngine;

[System.Serializable]
public class CEEPopupTips : CoEffectElement
{
	protected int mTipsID ;
	
	public CEEPopupTips(CoEffect owner) : base(owner) 
	{
	}
	
	public override bool InternalInitialize(CDTable cfg,CoEffectDesc desc)
	{
		mTipsID = (int)cfg.GetFloat("TipsID");
		return true;
	}
	
	public override void InternalUpdate(float deltaTime)
	{
		
	}
	
	public override void Activate()
	{
		CoEffectActor actor = mOwner.GetActor(mEffectActorID);
		if(actor == null)
			return;		
		Player player = actor.GetPlayer();
		// An actor without a player, such as a scene object, still shows the tip; only an actual
		// non-host player blocks it.
		if(player != null && !player.IsHost())
			return;		
		G.PopupTipsMgr.Add(mTipsID);
	}
	
	public override void Deactivate()
	{
		
	}
}
