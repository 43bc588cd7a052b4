/*
 * Represents a player that is reported as remote, can never trigger props, and always gives room
 * position 0. It also supplies a rotation with the craft's roll taken out. Its shadow is shown
 * only while it is close to the host player.
 */
using System;
using UnityEngine;

[Serializable]
public class RemotePlayer : Player
{
	private bool mSetPos;
	
	public RemotePlayer (int id) : base(id)
	{
	}
	
	public override bool IsPropTriggerable ()
	{
		return false;
	}
	public override bool IsRemote ()
	{
		return true;
	}
	public override Quaternion GetDeRollRotation()
	{
		if(mPlayerCraft != null)
		{
			// Cross(world up, forward) is the level right axis. It is zero when the craft points
			// straight up or down, and that case returns identity.
			Vector3 up = Vector3.Cross(Vector3.up, mPlayerCraft.GetNative().forward);
			if(up == Vector3.zero)
				return Quaternion.identity;
			
			// The angle between the level right axis and the craft's right axis is the roll
			// magnitude. The sign of the cross product along forward gives its direction.
			float rolAngle = Vector3.Angle(up, mPlayerCraft.GetNative().right);
			Vector3 rolAxes = Vector3.Cross(up, mPlayerCraft.GetNative().right);
			float rolFlag = Vector3.Dot(rolAxes, mPlayerCraft.GetNative().forward) <= 0 ? -1f : 1f;
			
			// Rotating about local forward by the opposite of the roll levels the right axis, e.g.
			// a 30° roll is undone by a -30° turn.
			return mPlayerCraft.GetNative().rotation * Quaternion.AngleAxis(-rolFlag * rolAngle, Vector3.forward);
		}
		else
		{
			return Quaternion.identity;
		}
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
	public override int GetRoomPos()
	{
		return 0;
	}

	private Vector3 CalDistForce(Vector3 distVec, float velDura, float dt)
	{
		// Both divisors are clamped to avoid division by zero, e.g. distance 1, velDura 0.5 and dt
		// 0.04 give 1 / 0.5 / 0.04 = 50.
		return distVec / Mathf.Clamp(velDura, 0.001f, 2f) / Mathf.Clamp(dt, 0.03f, 0.05f);
	}
	
	public override void UpdateShadow ()
	{
		Player hostPlayer = G.PlayerMgr.GetHostPlayer();
		if(hostPlayer != null)
		{
			Vector3 dist = GetPosition() - hostPlayer.GetPosition();
			// The shadow is visible at 16 units or less from the host and hidden beyond that.
			mPlayerCraft.ShowShadow(dist.magnitude > 16 ? false : true);
		}
	}
}
