/*
 * Serializable race setup with lap count, AI cars and parameters, and story-mode career data;
 * GCTutorial reads it under "NormalSpeed".
 */
using System;

[Serializable]
public class NormalSpeedGameData
{
    public int mTotalLap;

    public int mAiCount;

    public int[] mAiCarList;

    public float[] mAiParam;

    public float[] mAiParam2;

    public bool mIsStoryMode;

    public CareerChildData mCCD;
}
