/*
 * Component that stores particle and speed range settings and a craft set by Initialize; its
 * Update does nothing. mParticleFloor keeps the default value of 0.
 */
using System;
using UnityEngine;

[Serializable]
public class SpeedBillboard : MonoBehaviour
{
	public float mParticleFloor;

	public float mParticleCeiling;

	public float mSpeedFloor;

	public float mSpeedCeiling;

	private CraftBase mCraft;

	public Vector3 mPos;

	private float mPreSpeed;

	public SpeedBillboard()
	{
		mParticleCeiling = 15f;
		mSpeedFloor = 200f;
		mSpeedCeiling = 380f;
		mPos = Vector3.zero;
	}

	public virtual void Initialize(CraftBase craft)
	{
		mCraft = craft;
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
