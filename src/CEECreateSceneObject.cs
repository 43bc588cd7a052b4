/*
 * Builds a scene-object description when the effect activates, for a host player only. It takes
 * the template id, and the position and rotation come from the configured offset mode. OffsetType
 * 1 reads a three-float OffsetSpace array at init, and OffsetType 2 reads an integer
 * OffsetDistance. DropToGround and the ignore and anchor actor ids are also read from config. The
 * finished description is passed to CreateSceneObject.
 */
using System;
using CGameEncode;
using UnityEngine;

[System.Serializable]
public class CEECreateSceneObject : CoEffectElement
{
	protected int mSOTemplateID ;
	
	protected int mOffsetType ;
	protected int mOffsetDistance ;
	/// <summary>
	/// Zero unless OffsetType is 1 and the OffsetSpace array is present; the array must hold at
	/// least three floats, read in x, y, z order.
	/// </summary>
	protected Vector3 mOffsetSpace ;
	
	protected bool mDropToGround;
	
	protected int mIgnoreActorId;
	protected int mAnchorActorId;
	
	public CEECreateSceneObject(CoEffect owner) : base(owner) 
	{
		mOffsetSpace = Vector3.zero;	
	}
	
	public override bool InternalInitialize(CDTable cfg,CoEffectDesc desc)
	{
		
		mSOTemplateID = (int)cfg.GetFloat("SceneObjectTemplatID");
		mOffsetType = (int)cfg.GetFloat("OffsetType");
		if(mOffsetType==1)
		{
			CDArray data = cfg.GetArray("OffsetSpace");
			if(data!=null)
			{
				mOffsetSpace.x = data.GetFloat(0);
				mOffsetSpace.y = data.GetFloat(1);
				mOffsetSpace.z = data.GetFloat(2);							
			}
		}
		else if(mOffsetType == 2)
			mOffsetDistance = (int)cfg.GetFloat("OffsetDistance");
		mDropToGround = cfg.GetFloat("DropToGround")!=0;
		mIgnoreActorId = (int)cfg.GetFloat("IgnoreActorId");;
		mAnchorActorId = (int)cfg.GetFloat("AnchorActorId");;
		return true;
	}
	
	public override void InternalUpdate(float deltaTime)
	{
		
	}
	
	public override void Activate()
	{
		// Activation stops silently unless the effect actor exists, has a player, and that player
		// is the host.
		CoEffectActor actor = GetActor(mEffectActorID);
		if(actor==null)
			return;
		Player player = actor.GetPlayer();
		if(player == null)
			return;
		
		if(!player.IsHost())
			return;
			
		SODesc desc = new SODesc();
		
		// The spawn pose stays at the world origin with no rotation unless OffsetType is 2. In
		// that case the player supplies a location and rotation based on OffsetDistance.
		Vector3 location = Vector3.zero;
		Quaternion rotation = Quaternion.identity;
		
		if(mOffsetType == 1)
		{
		}
		else if(mOffsetType == 2)
		{
			location = player.GetCPLocation(mOffsetDistance, true);	
			rotation = player.GetCPRotation(mOffsetDistance, true);
		}
		
		desc.mTemplateID = mSOTemplateID;	
		CoEffectActor ignoreActor = GetActor(mIgnoreActorId);
		if(ignoreActor!=null && ignoreActor.GetPlayer()!=null)
		{
		}
		
		CoEffectActor anchorActor = GetActor(mAnchorActorId);
		if(anchorActor!=null && anchorActor.GetPlayer()!=null)
		{
		}
		desc.mInitPosition = location;
		desc.mInitRotation = rotation;
		CreateSceneObject(desc);		
	}
	
	void CreateSceneObject(SODesc soDesc)
	{
	}
	
	public override void Deactivate()
	{
	}
}
