/*
 * Exposes a player's craft as an effect actor with type code 5, routing the actor object,
 * visibility and smooth animation play and stop to the player's craft.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CEAPlayerCraft : CEAPlayer
{
	public CEAPlayerCraft(CoEffect owner) : base(owner)
	{
		mType = 5;
		return;
	}

	public override GameObject GetActor()
	{
		GetPlayer();
		// Both the player and its craft must exist, otherwise no object is returned.
		if (mPlayer == null || mPlayer.GetPlayerCraft() == null)
		{
			return null;
		}
		return mPlayer.GetPlayerCraft().GetNativeObj();
	}

	public override void MakeVisible(bool visible)
	{
		GetPlayer();
		if (mPlayer == null || mPlayer.GetPlayerCraft() == null)
		{
			return;
		}
		mPlayer.GetPlayerCraft().ShowFeature(visible);
		return;
	}

	public override void PlayAnimation(int id)
	{
		GetPlayer();
		// Remote and replay players get no animation calls.
		if (!(mPlayer == null) && !mPlayer.IsRemote() && !mPlayer.IsReplay())
		{
			mPlayer.PlayCraftAnimSmooth(id);
		}
		return;
	}

	public override void StopAnimation(int id)
	{
		GetPlayer();
		if (!(mPlayer == null) && !mPlayer.IsRemote() && !mPlayer.IsReplay())
		{
			mPlayer.StopCraftAnimSmooth(id);
		}
		return;
	}

	public override void ReverseAnimation(int id, float speed)
	{
		GetPlayer();
		return;
	}

}
