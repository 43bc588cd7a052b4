using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Motion of one car, kinematic: it moves its Transform itself (CraftBase freezes the Rigidbody).
/// Distances run in step time: the controller sets DeltaTime to the frame time scaled by the car's
/// pace (CarParam.MAX_SPEED for the host, the table's AI speed for AI cars), and the car goes
/// SPEED_UP * BalanceSpeed * DeltaTime a frame. SPEED_UP moves by SPEED_UP_DELTA a second towards
/// 1 under throttle, towards MAX_SPEED_UP while boosting, and towards 0 without control.
/// </summary>
[Serializable]
public class AIBase
{
	/// <summary>Length of a boost in seconds.</summary>
	public const float ACC_TIME = 3f;
	/// <summary>Camera field of view while boosting.</summary>
	public const float SPEED_UP_FOV = 80f;
	protected const float COLLISION_TIME = 0.3f;

	public CarKeyState KEY_STATE = new CarKeyState();
	public bool EnableControl = true;
	/// <summary>Held on the grid: the car does not move.</summary>
	public bool InitPos;
	public bool IsSpeedUp;
	public bool LostControl;
	public bool REAL_COLLISION;
	/// <summary>Track units per step second at SPEED_UP 1; trace times are distance / BalanceSpeed.</summary>
	public float BalanceSpeed = 21f;
	public float DeltaTime;
	public float SPEED_UP;

	protected Transform mTransform;
	protected CarParam mCarParam = new CarParam();
	protected CarController mController = new CarController();
	protected List<AISampleInfo> mSamples = new List<AISampleInfo>();
	protected float mVelocity;
	protected float mSpeedUpTime;
	protected float mCollisionTime;

	public AIBase(Transform trans, Rigidbody rb)
	{
		mTransform = trans;
	}

	public virtual float Velocity()
	{
		return mVelocity;
	}

	public virtual void SetCarParam(CarParam param)
	{
		mCarParam = param;
	}

	/// <summary>
	/// Controllers without car input (ControllerBase) pass null; the last input is kept.
	/// </summary>
	public virtual void SetController(CarController controller)
	{
		if (controller != null)
			mController = controller;
	}

	public virtual void AddAISample(AISampleInfo sample)
	{
		mSamples.Add(sample);
	}

	public virtual void InitializeSample()
	{
	}

	public virtual void ResetPosition(Vector3 pos)
	{
		mTransform.position = pos;
		SPEED_UP = 0;
	}

	public virtual void ResetDirection(Quaternion dir)
	{
		mTransform.rotation = dir;
	}

	public virtual void SpeedUp()
	{
		IsSpeedUp = true;
		mSpeedUpTime = ACC_TIME;
	}

	public virtual void SlowDown(float lostPercent)
	{
		SPEED_UP *= 1 - lostPercent;
	}

	public virtual void Freeze()
	{
		SPEED_UP = 0;
		IsSpeedUp = false;
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		REAL_COLLISION = true;
		mCollisionTime = COLLISION_TIME;
	}

	/// <summary>
	/// Running into a slower car ahead drops this car to that car's pace; a frozen car counts as
	/// standing.
	/// </summary>
	public virtual void OnCollisionEnter(PhsCollisionInput input)
	{
		float other = input.mFreeze ? 0 : input.mSpeedUp * input.mTargetDeltaTime;
		if (DeltaTime > 0 && other < SPEED_UP * DeltaTime && Vector3.Dot(mTransform.forward, input.mOtherPos - mTransform.position) > 0)
			SPEED_UP = other / DeltaTime;
	}

	public virtual void Update(float deltaTime)
	{
		if (IsSpeedUp && (mSpeedUpTime -= deltaTime) <= 0)
			IsSpeedUp = false;
		if (REAL_COLLISION && (mCollisionTime -= deltaTime) <= 0)
			REAL_COLLISION = false;
		float target = !EnableControl || LostControl ? 0 : IsSpeedUp ? mCarParam.MAX_SPEED_UP : Throttle();
		float change = mCarParam.SPEED_UP_DELTA * deltaTime;
		SPEED_UP = InitPos ? 0 : SPEED_UP + Mathf.Clamp(target - SPEED_UP, -change, change);
		float distance = SPEED_UP * BalanceSpeed * DeltaTime;
		mVelocity = deltaTime > 0 ? distance / deltaTime : 0;
		Move(distance, deltaTime);
	}

	/// <summary>SPEED_UP aimed at without a boost.</summary>
	protected virtual float Throttle()
	{
		return 1;
	}

	protected virtual void Move(float distance, float deltaTime)
	{
	}
}
