using UnityEngine;
using System;

/// <summary>
/// The driven car: keys (or tilt) set the throttle and turn the heading; it keeps to the ground
/// below it (layer CarPhysics.PICK_LAYER).
/// </summary>
[Serializable]
public class CarCPPlayer : AIBase
{
	/// <summary>How fast KEY_STATE.Horizontal follows the input, per second.</summary>
	protected const float STEER_SPEED = 5f;

	public CarCPPlayer(Transform trans, Rigidbody rb) : base(trans, rb)
	{
	}

	/// <summary>Up accelerates; without it, or with Down, the car slows.</summary>
	protected override float Throttle()
	{
		return mController.IsUpKeyDown && !mController.IsDownKeyDown ? 1 : 0;
	}

	/// <summary>
	/// Full lock turns the heading LEFT_RIGHT_SHOW_MAX_ANGLE_DELTA degrees per step second of
	/// travel, so the turning circle does not depend on speed.
	/// </summary>
	protected override void Move(float distance, float deltaTime)
	{
		float steer = CarController.mGravity ? mController.Horizontal : mController.GetRotation();
		KEY_STATE.HorizontalKeyDown = steer;
		KEY_STATE.Horizontal += Mathf.Clamp(steer - KEY_STATE.Horizontal, -STEER_SPEED * deltaTime, STEER_SPEED * deltaTime);
		float yaw = mTransform.eulerAngles.y + KEY_STATE.Horizontal * mCarParam.LEFT_RIGHT_SHOW_MAX_ANGLE_DELTA * distance / BalanceSpeed;
		mTransform.rotation = Quaternion.Euler(0, yaw, 0);
		Vector3 pos = mTransform.position + mTransform.forward * distance;
		RaycastHit hit;
		if (Physics.Raycast(pos + Vector3.up * (CarPhysics.CAR_RAY_MAX_DISTANCE / 2), Vector3.down, out hit, CarPhysics.CAR_RAY_MAX_DISTANCE, CarPhysics.PICK_LAYER))
			pos.y = hit.point.y;
		mTransform.position = pos;
	}
}
