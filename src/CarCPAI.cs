using UnityEngine;
using System;

/// <summary>
/// An AI car: it rides its trace (the samples CraftBase.CalculateTrace adds), whose clock runs
/// distance / BalanceSpeed a frame, and stays at the last sample once the trace ends. A new position
/// (ResetPosition) lasts until the next move puts the car back on its trace.
/// </summary>
[Serializable]
public class CarCPAI : AIBase
{
	protected float mTime;
	protected int mIndex;

	public CarCPAI(Transform trans, Rigidbody rb) : base(trans, rb)
	{
	}

	public override void InitializeSample()
	{
		mTime = 0;
		mIndex = 0;
	}

	protected override void Move(float distance, float deltaTime)
	{
		if (mSamples.Count < 2)
			return;
		mTime += distance / BalanceSpeed;
		while (mIndex < mSamples.Count - 2 && mSamples[mIndex + 1].mTime <= mTime)
			mIndex++;
		AISampleInfo a = mSamples[mIndex];
		AISampleInfo b = mSamples[mIndex + 1];
		float t = b.mTime > a.mTime ? (mTime - a.mTime) / (b.mTime - a.mTime) : 1;
		mTransform.position = Vector3.Lerp(a.mPosition, b.mPosition, t);
		mTransform.rotation = Quaternion.Slerp(a.mRotation, b.mRotation, t);
	}
}
