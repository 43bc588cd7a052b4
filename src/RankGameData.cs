/*
 * Serializable race setup holding a lap count and a flag named mUseHinder.
 */
using System;

[Serializable]
public class RankGameData
{
    public int mTotalLap;

    public bool mUseHinder;
}
