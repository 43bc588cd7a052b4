using System;

/// <summary>
/// Input a car's AIBase drives by, copied each frame from its ControllerBase. The key flags are
/// CarPhyController's; Horizontal and Vertical carry the tilt, which replaces the keys while
/// mGravity is on.
/// </summary>
[Serializable]
public class CarController : CarPhyController
{
	public static bool mGravity;
	/// <summary>Tilt limits for Vertical and Horizontal.</summary>
	public static float forward = 1f;
	public static float rotate = 1f;

	public float Horizontal;
	public float Vertical;

	public bool IsUpKeyDown { get { return mIsUpKeyDown; } set { mIsUpKeyDown = value; } }
	public bool IsDownKeyDown { get { return mIsDownKeyDown; } set { mIsDownKeyDown = value; } }
	public bool IsLeftKeyDown { get { return mIsLeftKeyDown; } set { mIsLeftKeyDown = value; } }
	public bool IsRightKeyDown { get { return mIsRightKeyDown; } set { mIsRightKeyDown = value; } }
}
