using UnityEngine;
using System;

/// <summary>
/// What a map box shows for one map of a career or quick-match list.
/// </summary>
[Serializable]
public class UiMapBoxData
{
	public LevelData mLevelData;
	public bool mIsLock;
	public float mBestTime;
	public int mStarCount;
	public string mMapName;

	public virtual void Main() {}
}
