/*
 * One scene object type's settings, filled from config by SceneObjectManager. mTriggerType is a
 * bit mask of allowed trigger kinds, and zero or less in mDuration or mTriggerTimes means no
 * limit.
 */
using UnityEngine;
using System;

[Serializable]
public class SOTemplate
{
    public int mID;
    public int mType;
    public string mName;
    public string mSource;
    public float mDuration;
    public int mTriggerTimes;
    public int mTriggerTimesPerTarget;//-1: unlimited
    public int mTriggerType;
    public int mTriggerEffectID;
    public float mEffectParam;
    public bool mIsAimable;
    public bool mDestroyEffectWhenUnTrigger;
    public bool mNeedRemoteAsyn;
    public SOTemplate()
    {
        mType = (int)SceneObjectType.SOT_None;
        mTriggerType = (int)SceneRunTimeObjectType.SRTOT_None;
    }
}
