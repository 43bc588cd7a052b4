/*
 * Holds the data shared by all zones of one kind and builds per-player instances from it.
 * CreateInstance picks the ZoneObject subclass for mType and passes this template to it, so every
 * instance reads color, target mask, trigger type and effect id from this shared object.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = System.Random;
using Boo.Lang;
using UnityScript.Lang;
[Serializable]
public class ZoneObjectTemplate{
	public	ZoneType mType;
	public	Color mColor;
	public	int mTargetType;		// 对什么类型玩家作用
	public	ZoneEffectTriggerType mEffectTriggerType;
	public	int mTriggerEffectID;	// 触发状态可能会对应一个Effect
	/// <summary>
	/// mTargetType is left at 0, so until it is set CheckTargetCompatible rejects every player.
	/// </summary>
	public ZoneObjectTemplate()
{
    this.mType = ZoneType.None;
    this.mColor = Color.black;
    this.mEffectTriggerType = ZoneEffectTriggerType.Enter;
}
public virtual ZoneObject CreateInstance(uint playerId)
{
	switch(mType)
	{
		case ZoneType.WaterSurface:
			return new ZOWaterSurface(playerId, this);
		case ZoneType.AccelerateOnce:
			return new ZOAccelerateOnce(playerId, this);
		case ZoneType.AcceleratePersist:
			return new ZOAcceleratePersist(playerId, this);
		case ZoneType.ResetDelay:
			return new ZOResetDelay(playerId, this);
		case ZoneType.ResetImme:
			return new ZOResetImme(playerId, this);
		case ZoneType.MiniN2OOnce:
			return new ZOMiniN2OOnce(playerId, this);
		case ZoneType.GravityPersist:
			return new ZOGravityPersist(playerId, this);
		case ZoneType.AcceleratePersistHeavy:
			return new ZOAcceleratePersistHeavy(playerId, this);
		case ZoneType.ResetImmeTouch:
			return new ZOResetImmeTouch(playerId, this);
		case ZoneType.HighSkyCamera:
			return new ZOHighSkyCamera(playerId, this);
	}
	
	// ZoneType.None and any type not listed give null, so callers must check the result.
	return null;
}
}
