/*
 * Lazily created singleton that turns device tilt into driving input. Its on/off state is read
 * from player settings at construction and mirrored into CarController.mGravity whenever it
 * changes. It is written back only when SaveGravity is called. Vertical and Horizontal scale the
 * tilt and clamp it to the car's limits. The raw variants clamp to -1..1 instead, and all four
 * return 0 while tilt control is off.
 */
using UnityEngine;

public class GravityManager
{
    private const string GRAVITY_KEY = "Gravity_Control";
    private static GravityManager mInstance = null;

    private readonly float mSensityvity;
    private bool mGravityState;

    private float mLastVertical = 0;
    private float mLastHorizontal = 0;

    public GravityManager()
    {
        mSensityvity = 4.5f;
        mGravityState = PlayerSettingsManager.Instance().GetBoolean(GRAVITY_KEY, true);
        CarController.mGravity = mGravityState;
    }

    public static GravityManager Instance()
    {
        if (mInstance==null)
            mInstance = new GravityManager();
        return mInstance;
    }

    //Set gravity state
    public void SetGravity(bool gravity)
    {
        // Changes only the in-memory state; call SaveGravity to keep it across runs.
        mGravityState = gravity;
        if (mGravityState)
            SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1016), 2, 1000);
        else
            SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1017), 2, 1000);

        CarController.mGravity = mGravityState;
    }
    public bool GetGravity()
    {
        return mGravityState;
    }

    public void SaveGravity()
    {
        PlayerSettingsManager.Instance().SetBoolean(GRAVITY_KEY, mGravityState);
        PlayerSettingsManager.Instance().Save();
    }

    //Get gravity control vertical.
    public float Vertical()
    {
        // Tilt along z is negated and scaled by 4.5, so an acceleration.z of -0.2 gives 0.9 before
        // it is clamped to plus or minus CarController.forward.
        return mGravityState == false ? 0 : Mathf.Clamp(-Input.acceleration.z * mSensityvity, -CarController.forward, CarController.forward);
    }
    //Get gravity control horizontal
    public float Horizontal()
    {
        return mGravityState == false ? 0 : Mathf.Clamp(-Input.acceleration.y * mSensityvity, -CarController.rotate, CarController.rotate);
    }

    public float GetRawHorizontal()
    {
        return mGravityState == false ? 0 : Mathf.Clamp(-Input.acceleration.y, -1, 1);
    }
    public float GetRawVertical()
    {
        return mGravityState == false ? 0 : Mathf.Clamp(-Input.acceleration.z, -1, 1);
    }

    public void Main()
    {

    }

}
