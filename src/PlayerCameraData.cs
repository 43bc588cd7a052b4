/*
 * Serializable bag of camera tuning values with defaults set in the constructor and no logic of
 * its own; the code that reads it decides how each value is applied.
 */
using System;

using UnityEngine;

[System.Serializable]
public class PlayerCameraData
{
    // camera parameters
    public float mMinDistance;
    public float mMaxDistance;
    public float mMinHeight;
    public float mMaxHeight;
    public float mFOV;
    public float mRotAngle;
    public float mRotCoef;// 角速度变化
    public float mForwardCoef1;         // 角速度相关 
    public float mCameraOffsetBase;     // 摄像机跟随偏移
    public float mCameraOffsetBaseFrom; // 摄像机跟随偏移的开始值
    public float mCameraOffsetBaseTo;   // 摄像机跟随偏移的目标值
    public float mCameraOffsetBaseSmooth;   // 摄像机跟随偏移的平滑值
    public float mCameraOffsetBaseBack;     // 摄像机跟随偏移的回程值
    public float mCameraCloseMul;   // 垂直上拉的系数  
    public float mCameraNormalCloseSpeed;   // 垂直上拉正常速度 
    public float mCameraHitAlwaySpeed;      // 垂直上拉合理情况下的速度
    public float mForwardCoefBegin;   // 速度偏移的初步值
    public float mForwardCoefTo;      // 速度偏移的目标值
    public float mForwardCoefSmooth;  // 速度偏移的平滑值
	public float mMoveAngle;             // 摄像机偏移角度

    public PlayerCameraData()
    {
        // Distance and height are each given as a range, 5.3 to 7.6 and 2.8 to 4.5, with the
        // minimum below the maximum.
        mMinDistance = 5.3f;
        mMaxDistance = 7.6f;

        mMinHeight = 2.8f;
        mMaxHeight = 4.5f;

        mFOV = 70;
        mRotAngle = 0.315f;
        mRotCoef = 0.05f;
        mForwardCoef1 = 0.42f;

        // The follow offset starts at its From value of 1, with 2 as the To target and 5 for both
        // smoothing and return.
        mCameraOffsetBase = 1f;
        mCameraOffsetBaseFrom = 1f;
        mCameraOffsetBaseTo = 2f;
        mCameraOffsetBaseSmooth = 5f;
        mCameraOffsetBaseBack = 5f;
    
        mCameraCloseMul = 1f;// 垂直上拉的系数 
         // 参与计数的数值，计算合理时摄像机的偏移（主要是fov（近大远小效果）对偏移的影响）返回合理计算的值
        mCameraNormalCloseSpeed = 10f;
        mCameraHitAlwaySpeed = 10f;
        // The speed-offset coefficient runs from 1.5 down to 0.8, smoothed by 5.
        mForwardCoefBegin = 1.5f;
        mForwardCoefTo = 0.8f;
        mForwardCoefSmooth = 5;
        mMoveAngle = 25;

    }
}
