/*
 * Parses movement settings for an effect element; the base Activate, Deactivate and update do
 * nothing, leaving motion to subclasses.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CEEMove : CoEffectElement
{
	protected int mTargetType;

	protected int mCoordinate;

	protected float mSpeed;

	protected Vector3 mTargetDir;

	protected float mToDirLifeTime;

	protected Vector3 mTargetPoint;

	protected int mTargetActorID;

	protected string mTargetActorNodeName;

	public CEEMove(CoEffect owner) : base(owner)
	{
		return;
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		mCoordinate = (int)cfg.GetFloat("Coordinate");
		mTargetType = (int)cfg.GetFloat("MoveTargetType");
		mSpeed = cfg.GetFloat("MoveSpeed");
		mToDirLifeTime = cfg.GetFloat("MoveToDirLifeTime");
		// Target type decides which fields are read: 0 a direction, 2 a point, and 1, 3, 4 and 6 a
		// target actor and node. Any other type fails initialization.
		switch (mTargetType)
		{
		case 0:
		{
			CDArray dirCfg = cfg.GetArray("MoveTargetDir");
			// A literal three-value array wins; otherwise the named runtime vector from the
			// description is used.
			if (dirCfg != null)
			{
				mTargetDir.x = dirCfg.GetFloat(0);
				mTargetDir.y = dirCfg.GetFloat(1);
				mTargetDir.z = dirCfg.GetFloat(2);
			}
			else
			{
				mTargetDir = desc.GetRTVector(cfg.GetString("RunTimeMoveTargetDir"));
			}
			// A zero vector stays zero after Normalize.
			mTargetDir.Normalize();
			break;
		}
		case 2:
		{
			CDArray pointCfg = cfg.GetArray("MoveTargetPoint");
			if (pointCfg != null)
			{
				mTargetPoint.x = pointCfg.GetFloat(0);
				mTargetPoint.y = pointCfg.GetFloat(1);
				mTargetPoint.z = pointCfg.GetFloat(2);
			}
			else
			{
				mTargetPoint = desc.GetRTVector(cfg.GetString("RunTimeMoveTargetPoint"));
			}
			break;
		}
		case 1:
		case 3:
		case 4:
		case 6:
			mTargetActorID = (int)cfg.GetFloat("MoveTargetActorID");
			mTargetActorNodeName = cfg.GetString("MoveTargetActorNode");
			break;
		default:
			return false;
		}
		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
		return;
	}

	public override void Activate()
	{
		return;
	}

	public override void Deactivate()
	{
		return;
	}

}
