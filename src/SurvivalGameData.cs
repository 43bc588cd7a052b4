/*
 * Serializable race setup holding a lap count, a total time and story-mode career data.
 */
using System;

[Serializable]
public class SurvivalGameData
{
    public int mTotalLap;

    public float mTotalTime;

    public bool mIsStoryMode;

    public CareerChildData mCCD;
}
