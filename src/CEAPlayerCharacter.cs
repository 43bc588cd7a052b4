/*
 * Exposes a player's character as an effect actor with type code 6: the actor object and
 * visibility come from the player's character, and animation requests go to the player.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CEAPlayerCharacter : CEAPlayer
{
	public CEAPlayerCharacter(CoEffect owner) : base(owner)
	{
		mType = 6;
		return;
	}

	public override GameObject GetActor()
	{
		GetPlayer();
		if (mPlayer == null || mPlayer.GetPlayerCharacter() == null)
		{
			return null;
		}
		return mPlayer.GetPlayerCharacter().GetNativeObj();
	}

	public override void MakeVisible(bool visible)
	{
		GetPlayer();
		if (mPlayer == null || mPlayer.GetPlayerCharacter() == null)
		{
			return;
		}
		mPlayer.GetPlayerCharacter().ShowFeature(visible);
		return;
	}

	public override void PlayAnimation(int id)
	{
		GetPlayer();
		// Animation is only driven for a local, live player; remote and replay players are
		// skipped.
		if (!(mPlayer == null) && !mPlayer.IsRemote() && !mPlayer.IsReplay())
		{
			mPlayer.PlayCharacterAnimSmooth(id);
		}
		return;
	}

	public override void StopAnimation(int id)
	{
		GetPlayer();
		if (!(mPlayer == null) && !mPlayer.IsRemote() && !mPlayer.IsReplay())
		{
			mPlayer.StopCharacterAnimSmooth((ECharAnim)id);
		}
		return;
	}

}
