/*
 * Zone objects are created per player from a ZoneObjectTemplate. Initialize checks the player
 * against the template's target bitmask and, for Enter-triggered templates, starts a co-effect
 * through G.EffectMgr at once. Subclasses differ only in the effect description they build and in
 * IsTriggerEffectAutoDelete. Terminate destroys the effect only where that returns false. Update
 * does nothing once an effect has been triggered. ZOWrapper only holds a reference to one
 * ZoneObject.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = System.Random;
using Boo.Lang;
using UnityScript.Lang;
[Serializable]
public class ZOWrapper{
	public	ZoneObject mZO;
	public ZOWrapper()
{
}
}
/// <summary>
/// Its effect is not auto-deleted, so Terminate destroys it.
/// </summary>
[Serializable]
public class ZOWaterSurface:ZoneObject{
	public	override	bool IsTriggerEffectAutoDelete()
	{
		return	false;
	}
	
	public	override	CoEffectDesc CreateDesc()
	{
		CoEffectDesc res = new CoEffectDesc();
		
		// Every subclass fills its description the same way: the template's effect id, then target
		// slot 0 set to type 1 and this zone's player id.
		res.mTemplateID = mTemplate.mTriggerEffectID;
		
		res.mRTParamInt.Add("RTTI_EATargetType0", 1);
		res.mRTParamUInt.Add("RTTI_EATargetID0", mTargetPlayerId);
		
		return	res;
	}
	public ZOWaterSurface(uint playerId, ZoneObjectTemplate template) : base(playerId, template)
{
}
}
/// <summary>
/// Auto-deleted, so Terminate leaves removal of the effect to the effect manager.
/// </summary>
[Serializable]
public class ZOAccelerateOnce:ZoneObject{
	public	override	bool IsTriggerEffectAutoDelete()
	{
		return	true;
	}
	
	public	override	CoEffectDesc CreateDesc()
	{
		CoEffectDesc res = new CoEffectDesc();
		
		res.mTemplateID = mTemplate.mTriggerEffectID;
		
		res.mRTParamInt.Add("RTTI_EATargetType0", 1);
		res.mRTParamUInt.Add("RTTI_EATargetID0", mTargetPlayerId);
		
		Player player = G.PlayerMgr.GetPlayer((int)mTargetPlayerId);
		if(player != null && player.GetPlayerCraft() != null)
		{
		}
		
		return	res;
	}
	public ZOAccelerateOnce(uint playerId, ZoneObjectTemplate template) : base(playerId, template)
{
}
}
[Serializable]
public class ZOAcceleratePersist:ZoneObject{
	public	override	bool IsTriggerEffectAutoDelete()
	{
		return	false;
	}
	
	public	override	CoEffectDesc CreateDesc()
	{
		CoEffectDesc res = new CoEffectDesc();
		
		res.mTemplateID = mTemplate.mTriggerEffectID;
		
		res.mRTParamInt.Add("RTTI_EATargetType0", 1);
		res.mRTParamUInt.Add("RTTI_EATargetID0", mTargetPlayerId);
		
		Player player = G.PlayerMgr.GetPlayer((int)mTargetPlayerId);
		if(player != null && player.GetPlayerCraft() != null)
		{
		}
		
		return	res;
	}
	public ZOAcceleratePersist(uint playerId, ZoneObjectTemplate template) : base(playerId, template)
{
}
}
[Serializable]
public class ZOResetDelay:ZoneObject{
	public	override	bool IsTriggerEffectAutoDelete()
	{
		return	false;
	}
	
	public	override	CoEffectDesc CreateDesc()
	{
		CoEffectDesc res = new CoEffectDesc();
		
		res.mTemplateID = mTemplate.mTriggerEffectID;
		
		res.mRTParamInt.Add("RTTI_EATargetType0", 1);
		res.mRTParamUInt.Add("RTTI_EATargetID0", mTargetPlayerId);
		
		return	res;
	}
	public ZOResetDelay(uint playerId, ZoneObjectTemplate template) : base(playerId, template)
{
}
}
[Serializable]
public class ZOResetImme:ZoneObject{
	public	override	bool IsTriggerEffectAutoDelete()
	{
		return	false;
	}
	
	public	override	CoEffectDesc CreateDesc()
	{
		CoEffectDesc res = new CoEffectDesc();
		
		res.mTemplateID = mTemplate.mTriggerEffectID;
		
		res.mRTParamInt.Add("RTTI_EATargetType0", 1);
		res.mRTParamUInt.Add("RTTI_EATargetID0", mTargetPlayerId);
		
		return	res;
	}
	public ZOResetImme(uint playerId, ZoneObjectTemplate template) : base(playerId, template)
{
}
}
/// <summary>
/// Auto-deleted. Besides the shared target entries, it adds the vector (0, 0, 10) under the key set
/// here.
/// </summary>
[Serializable]
public class ZOMiniN2OOnce:ZoneObject{
	public	override	bool IsTriggerEffectAutoDelete()
	{
		return	true;
	}
	
	public	override	CoEffectDesc CreateDesc()
	{
		CoEffectDesc res = new CoEffectDesc();
		
		res.mTemplateID = mTemplate.mTriggerEffectID;
		
		res.mRTParamInt.Add("RTTI_EATargetType0", 1);
		res.mRTParamUInt.Add("RTTI_EATargetID0", mTargetPlayerId);
		
		Player player = G.PlayerMgr.GetPlayer((int)mTargetPlayerId);
		res.mRTParamVector.Add("RTTI_EEParamVector30", new Vector3(0, 0, 10.0f));
		
		return	res;
	}
	public ZOMiniN2OOnce(uint playerId, ZoneObjectTemplate template) : base(playerId, template)
{
}
}
/// <summary>
/// Not auto-deleted, so Terminate destroys its effect.
/// </summary>
[Serializable]
public class ZOGravityPersist:ZoneObject{
	public	override	bool IsTriggerEffectAutoDelete()
	{
		return	false;
	}
	
	public	override	CoEffectDesc CreateDesc()
	{
		CoEffectDesc res = new CoEffectDesc();
		
		res.mTemplateID = mTemplate.mTriggerEffectID;
		
		res.mRTParamInt.Add("RTTI_EATargetType0", 1);
		res.mRTParamUInt.Add("RTTI_EATargetID0", mTargetPlayerId);
		
		return	res;
	}
	public ZOGravityPersist(uint playerId, ZoneObjectTemplate template) : base(playerId, template)
{
}
}
[Serializable]
public class ZOAcceleratePersistHeavy:ZoneObject{
	public	override	bool IsTriggerEffectAutoDelete()
	{
		return	false;
	}
	
	public	override	CoEffectDesc CreateDesc()
	{
		CoEffectDesc res = new CoEffectDesc();
		
		res.mTemplateID = mTemplate.mTriggerEffectID;
		
		res.mRTParamInt.Add("RTTI_EATargetType0", 1);
		res.mRTParamUInt.Add("RTTI_EATargetID0", mTargetPlayerId);
		
		Player player = G.PlayerMgr.GetPlayer((int)mTargetPlayerId);
		if(player != null && player.GetPlayerCraft() != null)
		{
		}
		
		return	res;
	}
	public ZOAcceleratePersistHeavy(uint playerId, ZoneObjectTemplate template) : base(playerId, template)
{
}
}
[Serializable]
public class ZOResetImmeTouch:ZoneObject{
	public	override	bool IsTriggerEffectAutoDelete()
	{
		return	false;
	}
	
	public	override	CoEffectDesc CreateDesc()
	{
		CoEffectDesc res = new CoEffectDesc();
		
		res.mTemplateID = mTemplate.mTriggerEffectID;
		
		res.mRTParamInt.Add("RTTI_EATargetType0", 1);
		res.mRTParamUInt.Add("RTTI_EATargetID0", mTargetPlayerId);
		
		return	res;
	}
	public ZOResetImmeTouch(uint playerId, ZoneObjectTemplate template) : base(playerId, template)
{
}
}
/// <summary>
/// Auto-deleted like the other two Once-style zones, so Terminate skips it.
/// </summary>
[Serializable]
public class ZOHighSkyCamera:ZoneObject{
	public	override	bool IsTriggerEffectAutoDelete()
	{
		return	true;
	}
	
	public	override	CoEffectDesc CreateDesc()
	{
		CoEffectDesc res = new CoEffectDesc();
		
		res.mTemplateID = mTemplate.mTriggerEffectID;
		
		res.mRTParamInt.Add("RTTI_EATargetType0", 1);
		res.mRTParamUInt.Add("RTTI_EATargetID0", mTargetPlayerId);
		
		return	res;
	}
	public ZOHighSkyCamera(uint playerId, ZoneObjectTemplate template) : base(playerId, template)
{
}
}
/// <summary>
/// Base zone with no effect of its own: CreateDesc returns the default description and
/// IsTriggerEffectAutoDelete returns false.
/// </summary>
[Serializable]
public class ZoneObject{
	protected	ZoneObjectTemplate mTemplate;
	protected	uint mTargetPlayerId;
	
	/// <summary>
	/// Holds the id returned by CreateCoEffect, which Terminate passes back to DestroyCoEffect.
	/// </summary>
	protected	int mTriggerEffectInstanceID;
	/// <summary>
	/// Set only by TriggerEffect after a description was produced; Update returns early once it is
	/// true.
	/// </summary>
	protected	bool mIsEffectTriggered;
	
	/// <summary>
	/// The Color to Vector4 conversion maps r, g, b, a to x, y, z, w.
	/// </summary>
	public	virtual	Vector4 GetColor()
	{
		return	(Vector4)mTemplate.mColor;
	}
	
	/// <summary>
	/// Incompatible players get nothing. Only Enter-triggered templates start their effect here;
	/// other trigger types are not started by this method.
	/// </summary>
	public	virtual	void	Initialize()
	{
		if(!CheckTargetCompatible())
			return;

		if(mTemplate.mEffectTriggerType == ZoneEffectTriggerType.Enter)
			TriggerEffect();
		
	}
	
	/// <summary>
	/// Builds a new description on each call; when it is null no effect is created and
	/// mIsEffectTriggered stays as it was.
	/// </summary>
	protected	virtual	void	TriggerEffect()
	{
		CoEffectDesc effectDesc = this.CreateDesc();
		if(effectDesc != null)
		{
			mTriggerEffectInstanceID = G.EffectMgr.CreateCoEffect(effectDesc);
			mIsEffectTriggered = true;
		}
	}
	
	/// <summary>
	/// The template's mTargetType is a bitmask: 1 for host, 2 for AI, 4 for remote. Example: a mask
	/// of 5 accepts host and remote players but rejects a player who is only AI. A mask of 0
	/// rejects everyone, and an unknown player id gives false.
	/// </summary>
	protected	virtual	bool	CheckTargetCompatible()
	{
		Player player = G.PlayerMgr.GetPlayer((int)mTargetPlayerId);
		if(player == null)
			return	false;
		
		int host_type = 1;
		if(player.IsHost())
		{
			if((host_type & mTemplate.mTargetType) != 0)
				return	true;
		}

		host_type = 2;
		if(player.IsAI())
		{
		
			if((host_type & mTemplate.mTargetType) != 0)
				return	true;
		}

		host_type = 4;
		if(player.IsRemote())
		{
			if((host_type & mTemplate.mTargetType) != 0)
				return	true;
		}
		
		return	false;
	}
	
	/// <summary>
	/// The id is reset to 0 after destruction. Auto-deleted effects keep their stored id.
	/// </summary>
	public	virtual	void	Terminate()
	{
		if(!IsTriggerEffectAutoDelete())
		{
			G.EffectMgr.DestroyCoEffect(mTriggerEffectInstanceID);
			mTriggerEffectInstanceID = 0;
		}
	}
	
	public	virtual	void	Update(float deltaTime)
	{
		if(mIsEffectTriggered)
			return;
		else
		{
			if(mTemplate.mEffectTriggerType == ZoneEffectTriggerType.Touch)
			{

			}
		}
	}
	
	public	virtual	bool	IsTriggerEffectAutoDelete()
	{
		return	false;
	}
	
	/// <summary>
	/// Subclasses override this to supply the effect to trigger.
	/// </summary>
	public	virtual	CoEffectDesc	CreateDesc()
	{
		return	default(CoEffectDesc);
	}
	/// <summary>
	/// Only stores the player and template; nothing is checked or triggered until Initialize.
	/// </summary>
	public ZoneObject(uint playerId, ZoneObjectTemplate template)
{
    this.mTargetPlayerId = playerId;
    this.mTemplate = template;
}
public virtual void Main()
{
}
}
