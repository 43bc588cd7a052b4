/*
 * A camera key that moves the main camera from its position at activation to a configured world
 * position. InternalInit reads the target from the "Pos" array, Activate records the start point
 * and jumps straight to the target when the duration is 0, and InternalUpdate moves the camera in
 * a straight line over the duration.
 */
using System;
using UnityEngine;


[Serializable]
public class MCKMovePos : McKey 
{
    protected Vector3 mStartPoint;
    protected Vector3 mTargetPos;

    //================================================================================
    // 构造函数，初始化函数
    //================================================================================
    public MCKMovePos()
    {
        mStartPoint = Vector3.zero;
        mTargetPos = Vector3.zero;
        mMcType = McKeyType.MovePos;
    }

    /// <summary>
    /// A missing "Pos" array leaves the target at the origin set by the constructor, and
    /// initialization still reports success.
    /// </summary>
    public override bool InternalInit(PDTable cfgTable)
    { 
        PDArray posArray = cfgTable.GetArray("Pos");
        if (posArray != null)
        {
            mTargetPos.x = posArray.GetFloat(0);
            mTargetPos.y = posArray.GetFloat(1);
            mTargetPos.z = posArray.GetFloat(2);
        }

        return true; 
    }

    //================================================================================
    public override void Activate()
    {
        Camera cam = GetCamera();
        if (cam)
            mStartPoint = cam.transform.position;

        if ((mDuration == 0) && cam)
            cam.transform.position = mTargetPos;
    }

    /// <summary>
    /// Example: with duration 2, 1.5 s elapsed and delta 0.5, the fraction is 1.0, so the camera
    /// lands on the target on the same tick that McKey.CheckFinished ends the key.
    /// </summary>
    public override void InternalUpdate(float deltaTime)
    {
        if (mDuration <= 0)
            return;

        Camera cam = GetCamera();
        if (!cam)
            return;

        // mEscapedTime does not yet include this tick's delta, so it is added here; Lerp clamps the
        // fraction to 1 on the last tick.
        cam.transform.position = Vector3.Lerp(mStartPoint, mTargetPos, (mEscapedTime + deltaTime) / mDuration);
    }
}
