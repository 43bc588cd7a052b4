/*
 * Animates a car model's four wheels from a speed value and left/right input. The constructor that
 * takes a CraftObject finds the wheel nodes under a fixed path inside it; UpdateWheels then steers
 * the two front wheels toward a yaw chosen by the pressed direction key and spins the children of
 * all four wheels about their axles. If the car object or the wheel root is missing, the wheel
 * arrays stay null and updates do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class CarWheel
{
	const string WHEEL_PATH = "Scene Root/ROOT/carbone/MODE/carmode/carbody/Wheel";
	const string WHEEL_LF = "Wheel_LF";
	const string WHEEL_RF = "Wheel_RF";
	const string WHEEL_LR = "Wheel_LR";
	const string WHEEL_RR = "Wheel_RR";

	CraftObject mCarObject;
	int mFowardDegreesPerSecond = 0;	
	/// <summary>
	/// Largest steering yaw in degrees, applied in full while a direction key is held.
	/// </summary>
	float mWheelRotation = 30.0f;

	Transform mWheelTrans = null;
	Transform[] mFWheels = null;
	Transform[] mRWheels = null;

	static readonly string[] FrontWheels = {WHEEL_LF, WHEEL_RF};
	static readonly string[] RearWheels = {WHEEL_LR, WHEEL_RR};

	public CarWheel()
	{
		mCarObject = null;
		mWheelTrans = null;
		mFWheels = null;
		mRWheels = null;
	}

	public CarWheel(CraftObject carObject)
	{
		mCarObject = carObject;
		
		FindWheels();
	}
	
	public virtual void SetCurSpeed(float speed)
	{
		// The speed is truncated to whole degrees per second, so 12.7 becomes 12.
		mFowardDegreesPerSecond = (int)speed;
	}
	
	public virtual void SetWheelRotation(float rotation)
	{
		mWheelRotation = rotation;
	}
	
	public virtual void UpdateWheels(float speed)
	{
		SetCurSpeed(speed);

		int i = 0;
		if (mFWheels != null)
		{		
			for (i = 0; i < FrontWheels.Length; i++)
				TurnWheels(mFWheels[i]);
		}
		
		if (mRWheels != null)
		{
			for (i = 0; i < RearWheels.Length; i++)
				RunWheels(mRWheels[i]);
		}
	}
	
	void TurnWheels(Transform trans)
	{
		if (!trans)
			return;

		int turnDirAngle = 0;
		// Right is tested after Left, so holding both keys steers right; with neither held the
		// wheels ease back to straight.
		if (InputManager.Instance().GetGameKeyDown(EGameKey.Left))
			turnDirAngle = -1;
		if (InputManager.Instance().GetGameKeyDown(EGameKey.Right))
			turnDirAngle = 1;
			
		//set rotation
		float wheelRotation = mWheelRotation * turnDirAngle;
		Quaternion newRotation = Quaternion.Euler(0f, wheelRotation, 0f);
	
		//transform the wheels
		trans.localRotation = Quaternion.Slerp(trans.localRotation, newRotation, Time.deltaTime * 2f);

		RunWheels(trans);
	}
	
	void RunWheels(Transform trans)
	{
		if (!trans)
			return;
			
		foreach (Transform child in trans)
		{
			// Each child turns around the wheel's pivot about its own right axis; at a speed of 90
			// and a 0.02 s frame that is 1.8 degrees.
			child.RotateAround(trans.position, child.right, mFowardDegreesPerSecond * Time.deltaTime);
		}
	}
	
	void FindWheels()
	{
		if (mCarObject == null)
			return;
			
		// Individual wheels below can still come back null; TurnWheels and RunWheels skip those.
		mWheelTrans = mCarObject.FindNode(WHEEL_PATH);
		if (!mWheelTrans)
			return;
		
		int i = 0;
		mFWheels = new Transform[FrontWheels.Length];
		for (i = 0; i < FrontWheels.Length; i++)
			mFWheels[i] = mCarObject.FindNode(WHEEL_PATH + "/" + FrontWheels[i]);

		mRWheels = new Transform[RearWheels.Length];
		for (i = 0; i < RearWheels.Length; i++)
			mRWheels[i] = mCarObject.FindNode(WHEEL_PATH + "/" + RearWheels[i]);
	}
	
	public virtual void Main()
	{
	}
}
