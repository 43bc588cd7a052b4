/*
 * Wraps a player's pet as an effect actor with type code 8 whose GetActor always returns null.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CEAPlayerPet : CEAPlayer
{
	public CEAPlayerPet(CoEffect owner) : base(owner)
	{
		mType = 8;
		return;
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		return base.InternalInitialize(cfg, desc);
	}

	public override GameObject GetActor()
	{
		GetPlayer();
		return null;
	}

}
