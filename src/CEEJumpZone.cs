/*
 * Checks a jump zone on activation, and when it deactivates it starts a follow-up co-effect on the
 * player. Every entry point acts only for a local player that is not a replay. Activate walks the
 * zone actor's scene object down to its GameObject and stops at the first missing piece.
 * Deactivate creates a new effect from a fixed template, aimed at the player's id.
 */
using System;
using CGameEncode;
using UnityEngine;

[System.Serializable]
public class CEEJumpZone : CoEffectElement
{
	protected int mZoneID ;
	protected float mJumpDuration ;
	
	public CEEJumpZone(CoEffect owner) : base(owner) 
	{
	}
	
	public override bool InternalInitialize(CDTable cfg,CoEffectDesc desc)
	{
		mZoneID = (int)cfg.GetFloat("ZoneID");
		// JumpDuration in the config holds the name of a runtime float on the effect desc, not the
		// duration itself.
		mJumpDuration = desc.GetRTFloat(cfg.GetString("JumpDuration"));
		return true;
	}
	
	public override void InternalUpdate(float deltaTime)
	{
		CoEffectActor actor = mOwner.GetActor(mEffectActorID);
		if(actor == null)
			return;
		
		Player player = actor.GetPlayer();
		if(player == null || player.IsRemote() || player.IsReplay())
			return;		
		
		CraftBase craftbase = player.GetPlayerCraft();
		if(craftbase == null)
		{
		}
	}
	
	public override void Activate()
	{
		CoEffectActor actor = mOwner.GetActor(mEffectActorID);
		if(actor == null)
			return;
		Player player = actor.GetPlayer();
		if(player == null || player.IsRemote() || player.IsReplay())
			return;

		CoEffectActor zoneActor = mOwner.GetActor(mZoneID);
		if(zoneActor==null) 
			return;
		SceneObject zobject = zoneActor.GetSceneObject();
		if(zobject==null)
			return;
		GameObject zoneObj = zobject.GetActor();
		if(!zoneObj)
			return;

		// The zone object needs child transforms p0, p1, p2 and p3, a BoxCollider on itself, and a
		// BoxCollider on p3. Each lookup returns as soon as one is absent.
		Transform tag1 = zoneObj.transform.Find("p0");
		if(!tag1) 
			return;
		
		BoxCollider zoneCollider = zoneObj.GetComponent("BoxCollider") as BoxCollider;
		if(!zoneCollider)
			return;

		Transform tag2 = zoneObj.transform.Find("p1");
		if(!tag2) 
			return;
		Transform tag3 = zoneObj.transform.Find("p2");
		if(!tag3) 
			return;
		
		Transform phyCollider3 = zoneObj.transform.Find("p3");
		if(!phyCollider3) 
			return;
		
		BoxCollider collider3 = (phyCollider3.gameObject.GetComponent("BoxCollider") as BoxCollider);
		if(!collider3) 
			return;
	}
	
	public override void Deactivate()
	{	
		CoEffectActor actor = mOwner.GetActor(mEffectActorID);
		if(actor == null)
			return;
		
		Player player = actor.GetPlayer();
		if(player == null || player.IsRemote() || player.IsReplay())
			return;			
		
		CoEffectDesc running = new CoEffectDesc();
		// The follow-up effect gets only a target id, with no target type or executor parameters.
		running.mTemplateID = EffectFactory.OP_START_ID+22;	
		running.mRTParamUInt.Add("RTTI_EATargetID0",(uint)player.GetPlayerId());
		G.EffectMgr.CreateCoEffect(running);	
	}
}
