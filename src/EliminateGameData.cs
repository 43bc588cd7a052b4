/*
 * Serializable race setup with lap count, AI opponent cars and parameters, warm-up and check
 * times, and story-mode career data.
 */
using System;

[Serializable]
public class EliminateGameData
{
    public int mTotalLap;

    public int mAiCount;

    public int[] mAiCarList;

    public float[] mAiParam;

    public float[] mAiParam2;

    public float mWarmUpTime;

    public float mCheckTime;

    public bool mIsStoryMode;

    public CareerChildData mCCD;
}
