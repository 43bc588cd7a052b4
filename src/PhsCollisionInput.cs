using UnityEngine;
using System;

/// <summary>
/// What a car learns about another car it touched; filled by CraftBehaviour.
/// </summary>
[Serializable]
public class PhsCollisionInput
{
	public Vector3 mCollisionPos;
	public Vector3 mCollisionNormal;
	public Vector3 mOtherPos;
	public Quaternion mOtherRot;
	public Vector3 mOtherSize;
	public float mTargetDeltaTime;
	public float mSpeedUp;
	public bool mFreeze;
	public int mOtherPlayerID;
}
