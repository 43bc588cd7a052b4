/*
 * Maps terrain colours to zone templates and keeps one active zone object per registered player.
 * The constructor fills a fixed template list, and AddTarget and RemoveTarget register and drop
 * players. Each Update reads the terrain colour under every player, finds the matching template,
 * and keeps, replaces or terminates that player's zone object. Templates are matched in list
 * order, so the first one with a given colour wins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ZoneObjectManager
{
	private List<ZoneObjectTemplate> mTemplates;
	/// <summary>
	/// Holds one wrapper per registered player ID; its mZO is that player's current zone object, or
	/// null.
	/// </summary>
	private Dictionary<uint, ZOWrapper> mZoneObjects;

	public ZoneObjectManager() {
		mTemplates = new List<ZoneObjectTemplate>();
		mZoneObjects = new Dictionary<uint, ZOWrapper>();
		Initialze();
	}

	virtual public void Initialze()
	{
		CreateZOT1();
		CreateZOT2();
		CreateZOT3();
		CreateZOT4();
		CreateZOT5();
		CreateZOT6();
		CreateZOT7();
		CreateZOT8();
		CreateZOT9();
		CreateZOT10();
		CreateZOT11();
		CreateZOT12();
	}
	
	virtual public void CreateZOT1()
	{
		var zot = new ZoneObjectTemplate();
		zot.mType = ZoneType.WaterSurface;
		zot.mColor = Color.red;
		var primaryTarget = 1;
		var secondaryTarget = 2;
		// The target type is a bit mask: 1 | 2 gives 3, with both bits set, while templates that
		// use only primaryTarget set just bit 1.
		zot.mTargetType = primaryTarget | secondaryTarget;
		// Unlike the other templates, this effect ID is built from two other start IDs rather than
		// ZO_START_ID.
		zot.mTriggerEffectID = EffectFactory.SO_START_ID + SceneObjectFactory.ZONEEFFECTOR_START_ID + 1;
		mTemplates.Add(zot);
	}

	virtual public void CreateZOT2()
	{
		var zot = new ZoneObjectTemplate();
		zot.mType = ZoneType.AccelerateOnce;
		zot.mColor = Color.blue;
		var primaryTarget = 1;
		var secondaryTarget = 2;
		zot.mTargetType = primaryTarget | secondaryTarget;
		zot.mTriggerEffectID = EffectFactory.ZO_START_ID + 5;
		mTemplates.Add(zot);
	}

	virtual public void CreateZOT3()
	{
		var zot = new ZoneObjectTemplate();
		zot.mType = ZoneType.AcceleratePersist;
		zot.mColor = Color.green;
		var primaryTarget = 1;
		var secondaryTarget = 2;
		zot.mTargetType = primaryTarget | secondaryTarget;
		zot.mTriggerEffectID = EffectFactory.ZO_START_ID + 1;
		mTemplates.Add(zot);
	}

	virtual public void CreateZOT4()
	{
		var zot = new ZoneObjectTemplate();
		zot.mType = ZoneType.ResetDelay;
		zot.mColor = new Color(1, 1, 0, 1);
		var primaryTarget = 1;
		zot.mTargetType = primaryTarget;
		zot.mTriggerEffectID = EffectFactory.ZO_START_ID + 3;
		mTemplates.Add(zot);
	}

	virtual public void CreateZOT5()
	{
		var zot = new ZoneObjectTemplate();
		zot.mType = ZoneType.ResetImme;
		zot.mColor = Color.black;
		var primaryTarget = 1;
		zot.mTargetType = primaryTarget;
		zot.mTriggerEffectID = EffectFactory.ZO_START_ID + 4;
		mTemplates.Add(zot);
	}

	virtual public void CreateZOT6()
	{
		var zot = new ZoneObjectTemplate();
		// Several templates share a zone type and differ only in colour and effect.
		zot.mType = ZoneType.WaterSurface;
		zot.mColor = new Color(0.5019608f, 0.5019608f, 0, 1);
		var primaryTarget = 1;
		var secondaryTarget = 2;
		zot.mTargetType = primaryTarget | secondaryTarget;
		zot.mTriggerEffectID = EffectFactory.ZO_START_ID + 6;
		mTemplates.Add(zot);
	}

	virtual public void CreateZOT7()
	{
		var zot = new ZoneObjectTemplate();
		zot.mType = ZoneType.MiniN2OOnce;
		zot.mColor = new Color(0, 1, 1, 1);
		var primaryTarget = 1;
		var secondaryTarget = 2;
		zot.mTargetType = primaryTarget | secondaryTarget;
		zot.mTriggerEffectID = EffectFactory.ZO_START_ID + 8;
		mTemplates.Add(zot);
	}

	virtual public void CreateZOT8()
	{
		var zot = new ZoneObjectTemplate();
		zot.mType = ZoneType.GravityPersist;
		zot.mColor = new Color(0, 0.5019608f, 0.5019608f, 1);
		var primaryTarget = 1;
		var secondaryTarget = 2;
		zot.mTargetType = primaryTarget | secondaryTarget;
		zot.mTriggerEffectID = EffectFactory.ZO_START_ID + 9;
		mTemplates.Add(zot);
	}

	virtual public void CreateZOT9()
	{
		var zot = new ZoneObjectTemplate();
		zot.mType = ZoneType.AcceleratePersistHeavy;
		zot.mColor = new Color(1, 0, 1, 1);
		var primaryTarget = 1;
		var secondaryTarget = 2;
		zot.mTargetType = primaryTarget | secondaryTarget;
		zot.mTriggerEffectID = EffectFactory.ZO_START_ID + 10;
		mTemplates.Add(zot);
	}

	virtual public void CreateZOT10()
	{
		var zot = new ZoneObjectTemplate();
		zot.mType = ZoneType.ResetImmeTouch;
		zot.mColor = new Color(0.5019608f, 0, 0.5019608f, 1);
		var primaryTarget = 1;
		var secondaryTarget = 2;
		zot.mTargetType = primaryTarget | secondaryTarget;
		// Only this template sets an effect trigger type; all the others keep the default.
		zot.mEffectTriggerType = ZoneEffectTriggerType.Touch;
		zot.mTriggerEffectID = EffectFactory.ZO_START_ID + 4;
		mTemplates.Add(zot);
	}

	virtual public void CreateZOT11()
	{
		var zot = new ZoneObjectTemplate();
		zot.mType = ZoneType.HighSkyCamera;
		zot.mColor = new Color(0.3921569f, 0.3921569f, 0, 1);
		var primaryTarget = 1;
		zot.mTargetType = primaryTarget;
		zot.mTriggerEffectID = EffectFactory.ZO_START_ID + 13;
		mTemplates.Add(zot);
	}

	virtual public void CreateZOT12()
	{
		var zot = new ZoneObjectTemplate();
		zot.mType = ZoneType.WaterSurface;
		zot.mColor = new Color(0, 0.3921569f, 0.3921569f, 1);
		var primaryTarget = 1;
		var secondaryTarget = 2;
		zot.mTargetType = primaryTarget | secondaryTarget;
		zot.mTriggerEffectID = EffectFactory.ZO_START_ID + 16;
		mTemplates.Add(zot);
	}

	/// <summary>
	/// Registering a player that is already known does nothing. The wrapper starts with no zone
	/// object, and Update creates one when it is needed.
	/// </summary>
	virtual public void AddTarget(uint playerId)
	{
		if(mZoneObjects.ContainsKey(playerId))	return;
		mZoneObjects.Add(playerId, new ZOWrapper());
	}

	/// <summary>
	/// Terminates the player's zone object, if there is one, before the player is forgotten.
	/// </summary>
	virtual public void RemoveTarget(uint playerId)
	{
		if(!mZoneObjects.ContainsKey(playerId))	return;
		var val = mZoneObjects[playerId].mZO;
		if(val != null)
		{
			val.Terminate();
		}
		mZoneObjects.Remove(playerId);
	}

	/// <summary>
	/// Terminates every active zone object, then drops all registrations.
	/// </summary>
	virtual public void ClearTargets()
	{
		using (var e = mZoneObjects.GetEnumerator())
		{
			while (e.MoveNext())
			{
				var val = e.Current.Value.mZO;
				if(val != null)
				{
					val.Terminate();
				}
			}
		} 
		mZoneObjects.Clear();
	}

	/// <summary>
	/// For each player: if no template matches the terrain colour, the current zone object ends. If
	/// the zone object's colour still matches, it is updated. Otherwise a new instance is made from
	/// the template, the old one is terminated, and the new one is initialised. Players the player
	/// manager cannot find are skipped for the frame and keep their zone object.
	/// </summary>
	virtual public void Update(float deltaTime)
	{
		using(var pair = mZoneObjects.GetEnumerator())
		{
			while(pair.MoveNext())
			{
				var player = G.PlayerMgr.GetPlayer((int)pair.Current.Key);

				if(player == null)
				{
					continue;
				}
					
				var color = player.GetCurrentTerrainColor();
				var zoneTemplate = GetTemplate(color);
				var zoneObject = pair.Current.Value.mZO;

				if(zoneTemplate == null)
				{
					if(zoneObject != null)
					{
						zoneObject.Terminate();
						// Only the wrapper's field changes, not the dictionary itself, so the
						// running enumerator stays valid.
						pair.Current.Value.mZO = null;
					}
				}
				else
				{
					if(zoneObject != null && zoneObject.GetColor() == color)
					{
						zoneObject.Update(deltaTime);
					}
					else
					{
						var val = zoneTemplate.CreateInstance( (uint)player.GetPlayerId());
						if(zoneObject != null)
						{
							zoneObject.Terminate();
						}

						pair.Current.Value.mZO = val;
						// A null instance leaves the player with no zone object until a later
						// frame creates one.
						if(val != null)
						{
							val.Initialize();
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Searches the list in order, comparing colours as Vector4, so all four components, alpha
	/// included, must be exactly equal. Returns null when nothing matches.
	/// </summary>
	private ZoneObjectTemplate GetTemplate(Vector4 color)
	{
		for (var _i = mTemplates.GetEnumerator(); _i.MoveNext(); /**/)
		{
			var j = _i.Current;
			
			if(color == (Vector4)j.mColor)
			{
				return j;
			}
		}
		
		return null;
	}
	public virtual void Main() {}
}
