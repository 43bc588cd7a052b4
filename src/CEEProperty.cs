/*
 * Sets a property on the effect actor's player when the element activates. When NeedToRecover is
 * set, it sets the same property again on deactivate, this time to a configured recovery value.
 * The property type and value normally come from config. When PropertyType is 0 they are taken
 * from runtime values on the effect desc, named by RunTimePropertyType and RunTimePropertyValue.
 * Activate and Deactivate both look up an executor or target player id, depending on whether
 * PropertyValueType is "Target". The SetProperty calls pass only the type and a value.
 */
using System;
using CGameEncode;
using UnityEngine;

[System.Serializable]
public class CEEProperty : CoEffectElement
{
	protected int mPropertyType ;
	protected float mPropertyValue ;
	protected float mPropertyValueExtra ;
	
	protected int mPropExecutor;
	protected int mPropTarget;
	
	protected bool mNeedToRecover;
	/// <summary>
	/// Written by Deactivate in place of mPropertyValue; it is a fixed config value, not the value
	/// the property had before Activate.
	/// </summary>
	protected float mPropertyValueToRecover;	
	protected string mPropertyValueType;
	
	protected int mPropRTType;
	
	public CEEProperty(CoEffect owner) : base(owner) 
	{
		mPropertyValueType = string.Empty;
	}
	
	public override bool InternalInitialize(CDTable cfg,CoEffectDesc desc)
	{
		mNeedToRecover = cfg.GetFloat("NeedToRecover") != 0;
		mPropertyValueToRecover = cfg.GetFloat("RecoverValue");

		mPropertyType = (int)cfg.GetFloat("PropertyType");
		mPropertyValue = cfg.GetFloat("PropertyValue");
		mPropertyValueExtra = cfg.GetFloat("PropertyValueExtra");
		mPropExecutor = (int)cfg.GetFloat("PropExecutor");
		mPropTarget = (int)cfg.GetFloat("PropTarget");
		
		// A config PropertyType of 0 means both the type and the value come from the runtime desc.
		// In that case the config PropertyValue read above is discarded.
		if(mPropertyType==0)
		{
			mPropertyType = desc.GetRTInt(cfg.GetString("RunTimePropertyType"));
			mPropertyValue = desc.GetRTFloat(cfg.GetString("RunTimePropertyValue"));
		}
		mPropRTType = desc.GetRTInt(cfg.GetString("RunTimePropertyValue1"));
		mPropertyValueType = cfg.GetString("PropertyValueType");	
		
		return true;
	}
	
	public override void InternalUpdate(float deltaTime)
	{
	}
	
	public override void Activate()
	{
		// Activation does nothing unless the effect actor exists and has a player.
		CoEffectActor actor = GetActor(mEffectActorID);
		if(actor == null)
			return;
		Player player = actor.GetPlayer();
		if(player == null)
			return;
		uint playerID = 0;
		
		if( !string.IsNullOrEmpty(mPropertyValueType) && mPropertyValueType.Equals("Target") )
		{
			CoEffectActor property = GetActor(mPropTarget);
			if(property!=null && property.GetPlayer()!=null)
			{
				playerID = (uint)property.GetPlayer().GetPlayerId();
			}
		}
		else
		{
			CoEffectActor property = GetActor(mPropExecutor);
			if(property!=null && property.GetPlayer()!=null)
			{
				playerID = (uint)property.GetPlayer().GetPlayerId();
			}
			
			if(property!=null && property.GetSceneObject()!=null )
			{
				playerID = 0;
			}
		}			
		
		player.SetProperty(mPropertyType,mPropertyValue);
	}
	public override void Deactivate()
	{
		// With NeedToRecover off, the value set in Activate stays in place after the effect ends.
		if(!mNeedToRecover)
			return;
		CoEffectActor actor = GetActor(mEffectActorID);
		if(actor == null)
			return;
		Player player = actor.GetPlayer();
		if(player == null)
			return;
		uint playerID = 0;
		
		if( !string.IsNullOrEmpty(mPropertyValueType) && mPropertyValueType.Equals("Target") )
		{
			CoEffectActor property = GetActor(mPropTarget);
			if(property!=null && property.GetPlayer()!=null)
			{
				playerID = (uint)property.GetPlayer().GetPlayerId();
			}
		}
		else
		{
			CoEffectActor property = GetActor(mPropExecutor);
			if(property!=null && property.GetPlayer()!=null)
			{
				playerID = (uint)property.GetPlayer().GetPlayerId();		
			}
			
			if(property!=null && property.GetSceneObject()!=null )
			{
				playerID = 0;
			}			
		}			
		
		player.SetProperty(mPropertyType,mPropertyValueToRecover);		
	}
}
