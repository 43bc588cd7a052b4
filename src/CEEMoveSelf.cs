/*
 * Moves the effect actor's own GameObject, only when the actor has no Player. Activate records the
 * start position and resolves the direction or point into world space. InternalUpdate then
 * advances the object every tick according to the target type and sets its rotation from the
 * motion vector through ObjectBase.Vector3ToQuaternion. Config parsing is inherited, plus the
 * drop-to-ground flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CEEMoveSelf : CEEMove
{
	protected Vector3 mStartPoint;

	protected bool mDropToGround;

	protected List<AISampleInfo> mMoveCheckPointList;

	public CEEMoveSelf(CoEffect owner) : base(owner)
	{
		return;
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		if (!base.InternalInitialize(cfg, desc))
		{
			return false;
		}
		mDropToGround = ((cfg.GetFloat("DropToGround") != 0) ? true : false);
		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
		CoEffectActor actor = mOwner.GetActor(mEffectActorID);
		if (actor == null)
		{
			return;
		}
		Player moveActor = actor.GetPlayer();
		if (moveActor != null)
		{
			return;
		}
		GameObject instance = actor.GetActor();
		if (!instance)
		{
			return;
		}
		switch (mTargetType)
		{
		case 0:
		case 1:
		{
			// Types 0 and 1 move in a straight line at mSpeed times mTargetDir until mEscapedTime
			// exceeds mToDirLifeTime. For type 1 the direction is the unnormalized start-to-target
			// vector, so a target 10 units away at speed 2 moves 20 units per second.
			if (!(mEscapedTime > mToDirLifeTime))
			{
				Vector3 deltaMove = mTargetDir * mSpeed * deltaTime;
				instance.transform.position = instance.transform.position + deltaMove;
				instance.transform.rotation = ObjectBase.Vector3ToQuaternion(deltaMove);
			}
			break;
		}
		case 2:
		case 3:
		{
			// A negative or near-zero duration leaves types 2 and 3 still.
			if (!(mDuration < 0) && !(mDuration < 0.001f))
			{
				// Progress counts the current frame: with duration 2, 0.5 elapsed and delta 0.5,
				// percent is 0.5 and the object sits midway from start to target.
				float percent = Mathf.Clamp((mEscapedTime + deltaTime) / mDuration, 0, 1);
				Vector3 lastPoint = instance.transform.position;
				instance.transform.position = mStartPoint * (1 - percent) + mTargetPoint * percent;
				instance.transform.rotation = ObjectBase.Vector3ToQuaternion(instance.transform.position - lastPoint);
			}
			break;
		}
		case 6:
		{
			CoEffectActor targetActor = mOwner.GetActor(mTargetActorID);
			if (targetActor == null)
			{
				return;
			}
			GameObject targetObject = targetActor.GetActor();
			if (!targetObject)
			{
				return;
			}
			Vector3 endPoint = targetObject.transform.position;
			// A found node replaces the target's origin with the node's local position transformed
			// by the target's transform.
			Transform findPoint = targetObject.transform.Find(mTargetActorNodeName);
			if ((bool)findPoint)
			{
				endPoint = targetObject.transform.TransformPoint(findPoint.localPosition);
			}
			// Type 6 rebases the start on the host player's craft every tick, so the path follows
			// the craft while the end tracks the target.
			mStartPoint = (G.PlayerMgr.GetHostPlayer() as Player).GetPlayerCraft().GetPosition();
			if (!(mDuration >= 0))
			{
				return;
			}
			// Durations from 0 up to 0.001 snap straight to the end point; otherwise the lerped
			// position is lifted 0.8 along the rotated up axis.
			if (mDuration >= 0.001f)
			{
				float percent2 = Mathf.Clamp((mEscapedTime + deltaTime) / mDuration, 0, 1);
				instance.transform.position = Vector3.Lerp(mStartPoint, endPoint, percent2);
				instance.transform.rotation = ObjectBase.Vector3ToQuaternion(instance.transform.position - mStartPoint);
				instance.transform.position = instance.transform.position + instance.transform.rotation * new Vector3(0, 0.8f, 0);
				break;
			}
			instance.transform.position = endPoint;
			break;
		}
		case 4:
		{
			CoEffectActor targetActor = mOwner.GetActor(mTargetActorID);
			if (targetActor == null)
			{
				return;
			}
			GameObject targetObject = targetActor.GetActor();
			if (!targetObject)
			{
				return;
			}
			Vector3 endPoint2 = targetObject.transform.position;
			Transform findPoint2 = targetObject.transform.Find(mTargetActorNodeName);
			if ((bool)findPoint2)
			{
				endPoint2 = targetObject.transform.TransformPoint(findPoint2.localPosition);
			}
			if (!(mDuration >= 0))
			{
				return;
			}
			// Type 4 keeps the start captured in Activate and lifts the point 0.5 along the
			// rotated up axis.
			if (mDuration >= 0.001f)
			{
				float percent3 = Mathf.Clamp((mEscapedTime + deltaTime) / mDuration, 0, 1);
				Vector3 lastPoint3 = instance.transform.position;
				instance.transform.position = mStartPoint * (1 - percent3) + endPoint2 * percent3;
				instance.transform.rotation = ObjectBase.Vector3ToQuaternion(instance.transform.position - lastPoint3);
				instance.transform.position = instance.transform.position + instance.transform.rotation * new Vector3(0, 0.5f, 0);
				break;
			}
			instance.transform.position = endPoint2;
			break;
		}
		}
		return;
	}

	public override void Activate()
	{
		CoEffectActor actor = mOwner.GetActor(mEffectActorID);
		if (actor == null)
		{
			return;
		}
		Player moveActor = actor.GetPlayer();
		if (moveActor != null)
		{
			return;
		}
		GameObject instance = actor.GetActor();
		if (!instance)
		{
			return;
		}
		mStartPoint = instance.transform.position;
		switch (mTargetType)
		{
		case 0:
			// Coordinate 1 treats the configured direction as local to the object and converts it
			// to world space.
			if (mCoordinate == 1)
			{
				mTargetDir = instance.transform.TransformDirection(mTargetDir);
			}
			break;
		case 2:
			if (mCoordinate == 1)
			{
				mTargetPoint = instance.transform.TransformPoint(mTargetPoint);
			}
			break;
		case 1:
		{
			CoEffectActor targetActor = mOwner.GetActor(mTargetActorID);
			// If the target is missing, mTargetDir keeps its previous value, zero when never set.
			if (targetActor == null)
			{
				return;
			}
			GameObject targetObject = targetActor.GetActor();
			if (!targetObject)
			{
				return;
			}
			mTargetDir = targetObject.transform.position - mStartPoint;
			break;
		}
		case 3:
		{
			CoEffectActor targetActor = mOwner.GetActor(mTargetActorID);
			if (targetActor == null)
			{
				return;
			}
			GameObject targetObject = targetActor.GetActor();
			if (!targetObject)
			{
				return;
			}
			mTargetPoint = targetObject.transform.position;
			break;
		}
		}
		return;
	}

	public override void Deactivate()
	{
		return;
	}

	protected virtual Quaternion GetVelDir(Vector3 vel)
	{
		Quaternion result = default(Quaternion);
		return result;
	}

}
