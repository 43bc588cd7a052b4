/*
 * Serializable data holders with no behaviour: a CareerData owns an array of CareerChildData, each
 * of which carries one CareerLevelData; both mIsLock flags default to true.
 */
using System;
using Object = UnityEngine.Object;

[Serializable]
public class CareerLevelData
{
	/// <summary>
	/// Nothing ties this count to the lengths of the three arrays below.
	/// </summary>
	public int mAiCount;
	public int[] mAiCarList;
	public float[] mAiSpeed;
	public float[] mAiBehindAdd;
}
[Serializable]
public class CareerChildData
{
	public int mCareerLevel;
	public int mChildId;
	public bool mIsLock = true;
	public int mMapId;
	public string mMapName;
	public string mMapDesc;
	public int mMatchType;
	public int mLap;
	public float mTime;
	public CareerLevelData mCareerLevelData;
	public int mRewardCount;
	public int[] mReward;
}
[Serializable]
public class CareerData
{
	public int mLevel;
	public int mChildCount;
	public int mCurProcess;
	public CareerChildData[] mChildData;
	public bool mIsLock = true;
}
