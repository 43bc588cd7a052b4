/*
 * Runs a chase camera behind a target transform. BeginFollow or BeginSmoothFollow attaches a Unity
 * camera and a target, and seeds the stored forward, up and right vectors from the target. Each
 * Update then turns those vectors toward the target's by a limited step and sets distance from the
 * target's measured speed. It places and orients the camera behind and above the target, eases the
 * field of view, and shakes the camera while the host craft has lost control. Update does nothing
 * until both camera and target are set, and SetCameraParam writes the camera's field of view, so a
 * camera must be attached first.
 */
using UnityEngine;

[System.Serializable]
public class PlayerCamera
{
	public Matrix4x4 mTempTransform = Matrix4x4.identity;
	public Vector3 mNextDir = Vector3.zero;
	public Vector3 mPreNextDir = Vector3.zero;
	public Vector3 mNextUp = Vector3.zero;
	public Vector3 mDir = Vector3.zero;
	public Vector3 mUp = Vector3.zero;
	public Vector3 mRight = Vector3.zero;
	public Vector3 mTargetLocation = Vector3.zero;
	public Vector3 mPreTargetLocation = Vector3.zero;
	public float mPreDeltaTime = 0.02f;
	public float mNextDistance;
	public float mNextFov;
	public float mCurrentFov = 1.05f;
	public float mDistance = 1.4f;
	public float mCurrentHeight = 0.5f;
	public float mCurrentFovExtra;
	public int mSpeedUpCommandCount;
	public float mAngleScope = 0.5f;
	public float mForwardCoef1 = 0.62f;
	public float mForwardCoef2 = 2.9f;
	public float mForwardCoef3 = 0.32f;
	public float mUpCoef1 = 0.4f;
	public float mUpCoef2 = 0.8f;
	public float mMinDistance = 6.5f;
	public float mMaxDistance = 6.5f;
	public float mSpeedCoef = 0.08f;
	public float mDistCoef = 2f;
	public float mFovMinSpeedRef = 5f;
	public float mFovMaxSpeedRef = 12.857142f;
	public float mFov = 1.35f;
	public float mMaxFov = 1.4f;
	public float mFovExtra = 0.25f;
	public float mFovSpeedCoef;
	public float mFovDelayCoef = 0.05f;
	public float mAspectRotio = GameParam.GetDefaultScreenRotio();
	public float mNearPlane = 0.1f;
	public float mFarPlane = 2000f;
	public float mRotAngle = 0.15f;
	public float mRotCoef = 0.001f;
	public float mHeightCoef = 0.64f;
	public float mHeight = 0.5f;
	public float mDriftCoef = -0.025f;
	public float mMinHeight = 2.6f;
	public float mMaxHeight = 4f;
	public float mFeildOfView = 60f;
	public float mDeltaHeightChangeFactor = 2;
	public float mTargetDeltaHeight;
	public float mCurrentDeltaHeight;
	public float mCameraOffsetBase;
	public float mCameraOffsetBaseFrom;
	public float mCameraOffsetBaseTo;
	public float mCameraOffsetBaseSmooth = 1.2f;
	public float mCameraOffsetBaseBack = 0.1f;
	public float mCameraCloseMul = 1f;
	public float mCameraNormalCloseSpeed = 1.2f;
	public float mCameraHitAlwaySpeed = 0.5f;
	public float mForwardCoefBegin = 2;
	public float mForwardCoefTo = 8;
	public float mForwardCoefSmooth = 3.5f;
	public float mMoveAngle = 1;
	private Vector3 mVectorRight = Vector3.zero;
	private Vector3 mVectorLeft = Vector3.zero;
	public float mRollLimit = 0.34906587f;
	public float mYVToRollFactor;
	public float mCurrentRoll;
	public float mNextRoll;
	public float mFollowSpeed = 2f;
	private Transform mTargetObject;
	private Camera mCamera;
	private Transform mCameraTransform;
	private readonly float SMOOTH_MOVE_TIME = 0.5f;
	private bool mAnimationFollow;
	private float mSmoothFollowProcess;
	private float mFollowEscapedTime;
	private Vector3 mLastSmoothFollowPos = Vector3.zero;
	public Vector3 lastDir = Vector3.zero;
	public float tickTime;
	public bool letDo;
	public float targetTime = 0.5f;
	private Vector3 mCameraOffset = Vector3.zero;
	private float mShakeTimePass;
	private float mShakeTime = 0.05f;
	private float mTargetValue = 3f;
	private float mProcessValue;

	public PlayerCamera()
	{
		// With the defaults, (1.4 - 1.35) / (12.857142 - 5) is about 0.00636 per unit of speed, so
		// the FOV ramp reaches mMaxFov exactly at mFovMaxSpeedRef.
		mFovSpeedCoef = (mMaxFov - mFov) / (mFovMaxSpeedRef - mFovMinSpeedRef);
		mYVToRollFactor = mRollLimit / 3.5f;
		mVectorRight = new Vector3(mCameraOffsetBase, 0f, 0f);
		mVectorLeft = new Vector3(-mCameraOffsetBase, 0f, 0f);
	}

	public virtual void SetCameraParam(PlayerCameraData paramData)
	{
		mMinDistance = paramData.mMinDistance;
		mMaxDistance = paramData.mMaxDistance;
		mMinHeight = paramData.mMinHeight;
		mMaxHeight = paramData.mMaxHeight;
		mFeildOfView = paramData.mFOV;
		mRotAngle = paramData.mRotAngle;
		mRotCoef = paramData.mRotCoef;
		mForwardCoef1 = paramData.mForwardCoef1;
		mCamera.fieldOfView = mFeildOfView;
		mCurrentDeltaHeight = 0;
		// Distance restarts at 1.4, but the next Update clamps it into [mMinDistance,
		// mMaxDistance]. Zeroing mCurrentDeltaHeight makes the camera rise again toward
		// mMinHeight.
		mDistance = 1.4f;
		mCameraOffsetBaseFrom = paramData.mCameraOffsetBaseFrom;
		mCameraOffsetBaseTo = paramData.mCameraOffsetBaseTo;
		mCameraOffsetBaseSmooth = paramData.mCameraOffsetBaseSmooth;
		mCameraOffsetBaseBack = paramData.mCameraOffsetBaseBack;
		mCameraCloseMul = paramData.mCameraCloseMul;
		mCameraNormalCloseSpeed = paramData.mCameraNormalCloseSpeed;
		mCameraHitAlwaySpeed = paramData.mCameraHitAlwaySpeed;
		mForwardCoefBegin = paramData.mForwardCoefBegin;
		mForwardCoefTo = paramData.mForwardCoefTo;
		mForwardCoefSmooth = paramData.mForwardCoefSmooth;
		mMoveAngle = paramData.mMoveAngle;
		mVectorRight = new Vector3(mCameraOffsetBase, 0f, 0f);
		mVectorLeft = new Vector3(-mCameraOffsetBase, 0f, 0f);
	}

	public virtual GameObject GetCameraObject()
	{
		if ((bool)mCamera)
		{
			return mCamera.gameObject;
		}
		return null;
	}

	public virtual Camera GetCamera()
	{
		return mCamera;
	}

	public virtual bool IsBeginFollow()
	{
		return (bool)mCamera && (bool)mTargetObject;
	}

	public virtual void ResetToTarget()
	{
	}

	public virtual void BeginFollow(Camera camera, Transform target)
	{
		Attach(camera, target);
	}

	public virtual void BeginSmoothFollow(Camera camera, Transform target)
	{
		Attach(camera, target);
		// While this flag is set, Update lerps the camera toward its computed spot only when the
		// craft AI is not in control. The flag clears after SMOOTH_MOVE_TIME.
		mAnimationFollow = true;
		mSmoothFollowProcess = 0f;
		mFollowEscapedTime = 0f;
		mLastSmoothFollowPos = camera.transform.position;
	}

	public virtual void EndFollow()
	{
		Detach();
		mAnimationFollow = false;
	}

	private void Attach(Camera camera, Transform target)
	{
		mCamera = camera;
		mCamera.cullingMask = (int)LayerManager.CreateExclusiveMask(Layer.Gui, Layer.SmallMap);
		mTargetObject = target;
		mCameraTransform = mCamera.transform;
		if ((bool)mTargetObject)
		{
			mDir = mTargetObject.TransformDirection(Vector3.forward);
			mUp = mTargetObject.TransformDirection(Vector3.up);
			mRight = mTargetObject.TransformDirection(Vector3.right);
		}
		if ((bool)mCamera)
		{
			SceneOptimizeManager.AddCameraSetting(mCamera);
			mCamera.fieldOfView = mFeildOfView;
			mCamera.aspect = GameParam.GetDefaultScreenRotio();
		}
	}

	private void Detach()
	{
		if ((bool)mTargetObject)
		{
			mDir = Vector3.zero;
			mUp = Vector3.zero;
			mRight = Vector3.zero;
			mTargetObject = null;
		}
		if ((bool)mCamera)
		{
			SceneOptimizeManager.DelCameraSetting(mCamera);
			mCamera = null;
		}
		if ((bool)mCameraTransform)
		{
			mCameraTransform = null;
		}
	}

	public virtual void Update(float deltaTime)
	{
		if (!mCamera || !(mTargetObject != null))
		{
			return;
		}
		// Long frames are capped at 0.05 s. num, the factor used for turn steps and Lerp rates, is
		// capped at 0.03 s so that a hitch cannot throw the camera past its goal.
		if (deltaTime > 0.05f)
		{
			deltaTime = 0.05f;
		}
		float num = deltaTime;
		if (num >= 0.03f)
		{
			num = 0.03f;
		}
		Transform x = (G.PlayerMgr.GetHostPlayer() as Player).GetPlayerCraft().GetNative();
		if (x == null)
		{
			return;
		}
		mNextDir = mTargetObject.TransformDirection(Vector3.forward);
		mNextUp = mTargetObject.TransformDirection(Vector3.up);
		Vector3 vector = Vector3.zero;
		// This is the angle in radians between the smoothed forward and the target's forward. Acos
		// gives NaN when rounding pushes the dot product just past 1, and the frame then snaps to
		// the target.
		float num2 = Mathf.Acos(Vector3.Dot(mDir, mNextDir));
		if (float.IsNaN(num2))
		{
			mDir = mNextDir;
			mPreNextDir = mNextDir;
			num2 = 0f;
		}
		else
		{
			vector = Vector3.Cross(mDir, mNextDir);
			vector.Normalize();
			// num3 is how far the target itself turned since the last frame; a jump over 0.4 rad
			// counts as 0.
			float num3 = Mathf.Acos(Vector3.Dot(mPreNextDir, mNextDir));
			if (float.IsNaN(num3))
			{
				num3 = 0f;
			}
			mPreNextDir = mNextDir;
			if (num3 > 0.4f)
			{
				num3 = 0f;
			}
			// If the camera already looks within mMoveAngle degrees of the target's forward,
			// follow speed sits near mForwardCoefTo, otherwise near mForwardCoefBegin. With the
			// defaults and num = 0.03 the factor is 0.105, giving 8 - 6 * 0.105 = 7.37 or 2 + 6 *
			// 0.105 = 2.63.
			if (Vector3.Angle(mNextDir, mCameraTransform.forward) <= mMoveAngle)
			{
				mFollowSpeed = Mathf.Lerp(mForwardCoefTo, mForwardCoefBegin, num * mForwardCoefSmooth);
			}
			else
			{
				mFollowSpeed = Mathf.Lerp(mForwardCoefBegin, mForwardCoefTo, num * mForwardCoefSmooth);
			}
			// The step grows with the cube of the lag. A lag of 0.2 rad with num3 0, num 0.02 and
			// follow speed 2.63 gives 0.82^3 * 2.9 * 0.32 * 0.02 * 2.63, about 0.027 rad this
			// frame.
			float num4 = Mathf.Pow(mForwardCoef1 + num2, 3f) * mForwardCoef2 * Mathf.Abs(mForwardCoef3 - num3) * num * mFollowSpeed;
			// The step is raised so the remaining lag never exceeds mAngleScope, then capped at
			// the full lag so it never overshoots.
			if (num2 > mAngleScope && num4 < num2 - mAngleScope)
			{
				num4 = num2 - mAngleScope;
			}
			if (num4 > num2)
			{
				num4 = num2;
			}
			mTempTransform.SetTRS(Vector3.zero, Quaternion.AngleAxis(num4 / 3.1415927f * 180f, vector), Vector3.one);
			mDir = mTempTransform.MultiplyVector(mDir);
		}
		// Up follows with a squared law instead, and differences under 0.01 rad snap directly.
		float num5 = Mathf.Acos(Vector3.Dot(mUp, mNextUp));
		if (float.IsNaN(num5))
		{
			mUp = mNextUp;
			num5 = 0f;
		}
		else if (num5 > 0.01f)
		{
			vector = Vector3.Cross(mUp, mNextUp);
			vector.Normalize();
			float num4 = Mathf.Pow(mUpCoef1 + num5, 2f) * mUpCoef2 * num;
			if (num4 > num5)
			{
				num4 = num5;
			}
			mTempTransform.SetTRS(Vector3.zero, Quaternion.AngleAxis(num4 / 3.1415927f * 180f, vector), Vector3.one);
			mUp = mTempTransform.MultiplyVector(mUp);
		}
		else
		{
			mUp = mNextUp;
		}
		AIBase carAi = (G.PlayerMgr.GetHostPlayer() as Player).GetPlayerCraft().GetCarAi();
		mDir.Normalize();
		// This rebuilds an orthonormal frame. Right is flattened to horizontal so the camera stays
		// level whatever the target's bank, up is recomputed from it, and a negative up.y is made
		// positive.
		mRight = Vector3.Cross(mDir, mUp);
		mRight.Normalize();
		mRight.y = 0f;
		mRight.Normalize();
		mUp = Vector3.Cross(mRight, mDir);
		mUp.Normalize();
		if (!(mUp.y >= 0f))
		{
			mUp.y = 0f - mUp.y;
		}
		mTargetLocation = mTargetObject.position;
		float num6 = 0f;
		// Speed is last frame's displacement over last frame's clamped deltaTime. Below 1 ms it
		// stays 0 rather than dividing by almost nothing.
		if (mPreDeltaTime >= 0.001f)
		{
			num6 = (mTargetLocation - mPreTargetLocation).magnitude / mPreDeltaTime;
		}
		mPreTargetLocation = mTargetLocation;
		if (IsSpeedingUp())
		{
			mNextDistance = mMaxDistance;
			mCurrentFovExtra = mFovExtra;
		}
		else
		{
			// The distance goal grows with the square root of speed: at 16 units/s it is 6.5 + 4 *
			// 0.08 = 6.82. The later clamp still holds it at 6.5 while mMinDistance equals
			// mMaxDistance.
			mNextDistance = mMinDistance + Mathf.Sqrt(num6) * mSpeedCoef;
			mCurrentFovExtra = 0f;
		}
		mDistance += (mNextDistance - mDistance) * mDistCoef * deltaTime;
		// FOV ramps linearly between the two speed references: at 9 units/s it is 1.35 + 4 *
		// 0.00636, about 1.375. Speed-up adds mFovExtra, and mCurrentFov closes 5% of the gap per
		// call, snapping once within 0.01.
		if (num6 < mFovMinSpeedRef)
		{
			mNextFov = mFov;
		}
		else if (num6 < mFovMaxSpeedRef)
		{
			mNextFov = mFov + (num6 - mFovMinSpeedRef) * mFovSpeedCoef;
		}
		else
		{
			mNextFov = mMaxFov;
		}
		mNextFov += mCurrentFovExtra;
		if (Mathf.Abs(mNextFov - mCurrentFov) > 0.01f)
		{
			mCurrentFov += (mNextFov - mCurrentFov) * mFovDelayCoef;
		}
		else
		{
			mCurrentFov = mNextFov;
		}
		if (mDistance < mMinDistance)
		{
			mDistance = mMinDistance;
		}
		if (mDistance > mMaxDistance)
		{
			mDistance = mMaxDistance;
		}
		// num5 is reused here as the pitch in radians, reduced as distance rises above its
		// minimum; with the defaults it is 0.15.
		num5 = mRotAngle - mRotCoef * (mDistance - mMinDistance);
		Quaternion rhs = Quaternion.AngleAxis(num5 / 3.1415927f * 180f, Vector3.right);
		Vector3 position = mCameraTransform.position;
		Vector3 vector2 = mTargetLocation - mDir * mDistance + mUp * mHeight;
		float num7 = Vector3.Dot(vector2, mUp) / mUp.magnitude - Vector3.Dot(position, mUp) / mUp.magnitude;
		// Height may change by up to 3 * sin(gap / (mHeight - 0.2)) per second, at most 3. With
		// mHeight 0.5 and a 0.15 gap, 3 * sin(0.5) is about 1.44 per second.
		float num8 = Mathf.Min(Mathf.Abs(num7) / (mHeight - 0.2f), 1.5707964f);
		float num9 = 3f * Mathf.Sin(num8);
		float num10 = mHeight - num7 * mHeightCoef;
		float num11 = num10 - mCurrentHeight;
		if (Mathf.Abs(num11) > num9 * deltaTime)
		{
			num11 = Mathf.Sign(num11) * num9 * deltaTime;
		}
		mCurrentHeight += num11;
		mTargetLocation -= mDir * mDistance;
		float num12 = 0f;
		float num13 = mMaxHeight;
		float num14 = mMinHeight;
		// num12 is always 0, so num16 equals mMinHeight. The height offset along mUp therefore
		// eases toward mMinHeight by mDeltaHeightChangeFactor * deltaTime of the gap per frame.
		num12 = 0f;
		num12 = ((num12 > num13) ? num13 : num12);
		float num15 = num12 / num13;
		float num16 = num14 + num15 * (num13 - num14);
		mTargetDeltaHeight = num16 - num12;
		mCurrentDeltaHeight += (mTargetDeltaHeight - mCurrentDeltaHeight) * mDeltaHeightChangeFactor * deltaTime;
		mTargetLocation += mUp * mCurrentDeltaHeight;
		// While the AI has control and there is no real collision, steering gives the camera a
		// side offset and a forward offset in its own frame. |Horizontal| over 0.01 grows the base
		// toward mCameraOffsetBaseTo, otherwise it relaxes toward mCameraOffsetBaseFrom, and left
		// input mirrors it. The rotation used is last frame's, since orientation is set further
		// down.
		if (carAi.EnableControl && !carAi.REAL_COLLISION)
		{
			mCameraTransform.position = mTargetLocation;
			if (Mathf.Abs(carAi.KEY_STATE.Horizontal) > 0.01f)
			{
				mCameraOffsetBase = Mathf.Lerp(mCameraOffsetBase, mCameraOffsetBaseTo, num * mCameraOffsetBaseSmooth);
			}
			else
			{
				mCameraOffsetBase = Mathf.Lerp(mCameraOffsetBase, mCameraOffsetBaseFrom, num * mCameraOffsetBaseBack);
			}
			mVectorRight.x = mCameraOffsetBase;
			mVectorLeft.x = (0f - mCameraOffsetBase);
			Vector3 vector3 = ((!(carAi.KEY_STATE.Horizontal < 0f)) ? mVectorRight : mVectorLeft);
			mCameraOffset.x = Mathf.Lerp(mCameraOffset.x, vector3.x * Mathf.Abs(carAi.KEY_STATE.Horizontal), num * mCameraOffsetBaseSmooth);
			mCameraOffset.z = Mathf.Lerp(mCameraOffset.z, Mathf.Abs(carAi.KEY_STATE.HorizontalKeyDown) * mCameraCloseMul, num * mCameraNormalCloseSpeed);
			mCameraTransform.position += mCameraTransform.rotation * mCameraOffset;
		}
		else if (!mAnimationFollow)
		{
			mCameraTransform.position = mTargetLocation;
			mCameraOffset = Vector3.Lerp(mCameraOffset, Vector3.zero, num * mCameraHitAlwaySpeed);
			mCameraTransform.position += mCameraTransform.rotation * mCameraOffset;
		}
		else
		{
			// Here t rises from 0 toward 1 over SMOOTH_MOVE_TIME, so the blend nears the computed
			// spot as smooth follow ends; after that, placement is direct.
			mCameraTransform.position = Vector3.Lerp(mCameraTransform.position, mTargetLocation, mFollowEscapedTime / SMOOTH_MOVE_TIME);
		}
		// num17 is 0, so roll always eases back toward 0, and the clamp only bounds roll that is
		// already present.
		float num17 = 0f;
		mNextRoll = num17 * mYVToRollFactor;
		mCurrentRoll += (mNextRoll - mCurrentRoll) * deltaTime;
		if (Mathf.Abs(mCurrentRoll) > mRollLimit)
		{
			mCurrentRoll = mRollLimit * Mathf.Sign(mCurrentRoll);
		}
		Quaternion rhs2 = Quaternion.AngleAxis(mCurrentRoll / 3.1415927f * 180f, Vector3.forward);
		mCameraTransform.right = mRight;
		mCameraTransform.up = mUp;
		mCameraTransform.forward = mDir;
		mCameraTransform.rotation = mCameraTransform.rotation * (rhs * rhs2);
		if (mAnimationFollow)
		{
			mFollowEscapedTime += deltaTime;
			if (mFollowEscapedTime >= SMOOTH_MOVE_TIME)
			{
				mAnimationFollow = false;
			}
		}
		if ((bool)mCamera)
		{
			// During boost, field of view eases toward AIBase.SPEED_UP_FOV; otherwise it eases
			// toward the base FOV plus 10 per unit of SPEED_UP.
			if (carAi.IsSpeedUp)
			{
				mCamera.fieldOfView = Mathf.Lerp(mCamera.fieldOfView, AIBase.SPEED_UP_FOV, deltaTime * 4.5f);
			}
			else
			{
				mCamera.fieldOfView = Mathf.Lerp(mCamera.fieldOfView, mFeildOfView + carAi.SPEED_UP * 10f, deltaTime);
			}
		}
		// On lost control the FOV is pulled 30% toward base and the camera rolls back and forth.
		// The target angle flips sign every mShakeTime seconds while mProcessValue chases it,
		// giving ±3 degrees on the first shake and ±5 afterwards, because the reset value is 5.
		if (carAi.LostControl)
		{
			mCamera.fieldOfView = Mathf.Lerp(mCamera.fieldOfView, mFeildOfView, 0.3f);
			mShakeTimePass += deltaTime;
			if (mShakeTimePass >= mShakeTime)
			{
				mTargetValue = 0f - mTargetValue;
				mShakeTimePass = 0f;
			}
			mProcessValue = Mathf.Lerp(mProcessValue, mTargetValue, mShakeTimePass / mShakeTime);
			mCameraTransform.rotation = mCameraTransform.rotation * Quaternion.AngleAxis(mProcessValue, Vector3.forward);
		}
		else
		{
			mShakeTimePass = 0f;
			mTargetValue = 5f;
		}
		mPreDeltaTime = deltaTime;
	}

	public virtual void SpeedUp(bool on)
	{
		// Requests are counted, so nested on/off pairs balance. There is no floor, so an extra off
		// needs an extra on before IsSpeedingUp returns true again.
		if (on)
		{
			mSpeedUpCommandCount++;
		}
		else
		{
			mSpeedUpCommandCount--;
		}
	}

	public virtual bool IsSpeedingUp()
	{
		return mSpeedUpCommandCount > 0;
	}

	public virtual void Main()
	{
	}
}
