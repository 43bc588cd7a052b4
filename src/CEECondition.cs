/*
 * Ends its owning effect early when a configured condition stops holding, checking on every
 * update. Only condition 1 is handled: it watches whether the host player's craft still has the up
 * key held down. Any other condition value makes each update do nothing.
 */
using System;
using CGameEncode;
using UnityEngine;

[System.Serializable]
public class CEECondition : CoEffectElement
{
	protected int mCondition ;
	protected int mConditionParam ;
	
	public CEECondition(CoEffect owner) : base(owner) 
	{
	}
	
	public override bool InternalInitialize(CDTable cfg,CoEffectDesc desc)
	{
		mCondition = (int)cfg.GetFloat("Condition");
		mConditionParam = (int)cfg.GetFloat("ConditionParam");
		return true;
	}
	
	public override void InternalUpdate(float deltaTime)
	{
		// Condition values other than 1 fall through the switch and nothing happens.
		int condition = mCondition;
		switch(condition)
		{
		case 1:
			CheckHoldUpKey();
			break;
		}
	}
	
	protected virtual void CheckHoldUpKey()
	{
		// The config value ConditionParam selects which effect actor to test. If the actor has no
		// player, the player is not the host, or there is no craft or controller, the effect keeps
		// running. Only an existing controller reporting the key released calls ForceFinish on the
		// owner.
		CoEffectActor actor = GetActor(mConditionParam);
		if(actor == null)
			return;
		if(actor.GetPlayer()!=null && actor.GetPlayer().IsHost())
		{
			CraftBase craft = actor.GetPlayer().GetPlayerCraft();
			if(craft!=null)
			{
				ControllerBase ctrl = craft.GetController();
				if(ctrl != null)
				{
					if(!ctrl.mIsUpKeyDown)
					{
						mOwner.ForceFinish();
					}
				}
			}
		}
	}
	
	public override void Activate()
	{
	}
	
	public override void Deactivate()
	{
	}
}
