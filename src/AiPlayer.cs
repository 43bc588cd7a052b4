/*
 * Aims props through the fake-aim path for a player that picks its own target: each tick it scans
 * all players, keeps those within the prop's range, and chooses the one most directly ahead. The
 * choice is passed to the prop by player id. The blinding effect is created only when a host
 * player exists and is not invincible to props. Zone detection is registered and removed under
 * this player's id.
 */
using System;
using UnityEngine;

[Serializable]
public class AiPlayer : Player
{
	public AiPlayer (int id) : base(id)
	{
		mPropHitPercentage = 0.8f;
		mPropHitAngle = 80f;
		mRaceInfo = new AiRaceInfo();
	}
	
	public override void BlindOthers ()
	{
		Player host = G.PlayerMgr.GetHostPlayer();
		if(host == null || host.IsInvincibleToProp())
			return;

		CoEffectDesc desc = new CoEffectDesc();
		desc.mTemplateID = EffectFactory.PROP_START_ID + 5;
		G.EffectMgr.CreateCoEffect(desc);
	}

	protected override bool IsPropAbleToStartAim(Prop prop)
	{
		return prop.StartAimFake();
	}

	protected override void TickAimingProp ()
	{
		if(mAimingProp != null)
		{
			// target is a found/not-found flag passed to TickAimFake: it stays 0 with id 0 when no
			// player qualifies.
			int target	= 0;
			int id = 0;
			// Starting below every real score means any candidate with a score above -1 wins; one
			// exactly behind scores -1 and is never chosen.
			float maxHitan = -1f;

			foreach(Player player in G.PlayerMgr.GetAllPlayerArray())
			{
				// Nulls, this player, players out of prop range and shadow players are never
				// targets.
				if(player == null || player == this 
				   || !IsInHitRangeOf(mAimingProp, player)
				   || player.IsShadow())
					continue;
				
				float hitan = GetHitRangeAngle(mAimingProp, player);
				// Highest cosine wins, e.g. scores 0.9 and 0.2 pick the player scoring 0.9; on a
				// tie the first player in the array is kept.
				if(hitan > maxHitan)
				{
					maxHitan = hitan;
					target = 1;
					id = player.GetPlayerId();
				}
			}
			
			mAimingProp.TickAimFake(target, id);
		}
	}

	protected override bool IsPropAbleToEndAim(Prop prop)
	{
		return prop.EndAimFake();
	}
    protected override void AddZoneDetector()
    {
        G.ZoneObjectMgr.AddTarget((uint)GetPlayerId());
    }
    protected override void RemoveZoneDetector()
    {
        G.ZoneObjectMgr.RemoveTarget((uint)GetPlayerId());
    }

	protected virtual bool IsInHitRangeOf(Prop prop, Player player)
	{
		if(prop == null || player == null)
			return false;
		
		Vector3 des = player.GetPlayerCraftPosition();
		Vector3 ori = GetPlayerCraftPosition();
		Vector3 dis = des - ori;
		Vector3 disN = dis;
		disN.Normalize();
		GetDirection().Normalize();
		
		// Squared lengths avoid a square root: with mAbleRange 50, a player 60 away gives 3600 >
		// 2500 and is out of range, while exactly 50 away is still in range.
		if(dis.sqrMagnitude > prop.GetTemplate().mAbleRange * prop.GetTemplate().mAbleRange)
			return false;

		return true;
	}

	/// <summary>
	/// Returns the cosine of the angle between this player's facing and the direction to the other
	/// player, not an angle: 1 straight ahead, 0 to the side, -1 behind.
	/// </summary>
	protected virtual float GetHitRangeAngle(Prop prop, Player player)
	{
		if(prop == null || player == null)
			return 0.0f;

		Vector3 des = player.GetPlayerCraftPosition();
		Vector3 ori = GetPlayerCraftPosition();
		Vector3 dis = des - ori;
		Vector3 disN = dis;
		// If both positions coincide, Unity's Normalize yields a zero vector and the score becomes
		// 0.
		disN.Normalize();
		Vector3 dir = GetDirection();
		dir.Normalize();
		
		float cos = Vector3.Dot(dir, disN);

		return cos;
	}
	public override void RemoveAimingProp ()
	{
		if(mAimingProp == null)
			return;
		
		// The aim is ended before the prop is destroyed, and the reference is cleared so
		// TickAimingProp stops ticking it.
		mAimingProp.EndAimFake();
		G.PropMgr.DestroyProp(mAimingProp);
		mAimingProp = null;
	}

	protected float mPropHitPercentage;//0.8
	protected float mPropHitAngle;//80
}
