/*
 * Serves AI code the checkpoints ahead of a given one: OnChangeLevel caches the current level's
 * checkpoint array, and lookups then index that array directly by ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AiManager
{
	private CheckPoint[] mCheckPointList;
	public AiManager()
	{
	}

	virtual public void OnChangeLevel()
	{
		var curLevel = G.LevelMgr.GetCurrentLevel();
		if(curLevel == null)	Debug.LogError("AiManager: Can't get cur level check point!!");
		mCheckPointList = curLevel == null ? null : curLevel.GetCheckpointList();
	}
	
	/// <summary>
	/// Steps nextCount times along each point's first next link, adding clones of the points it
	/// reaches. It stops early at a missing point, so the list may be short or empty, and it
	/// returns null when nextCount is zero or negative.
	/// </summary>
	virtual public List<CheckPoint> GetAiTargetCheckPoints(int curId, int nextCount)
	{
		if(nextCount <= 0)	return null;
		var retList = new List<CheckPoint>();

		var curPoint = GetCpData(curId);
		if(curPoint != null)
		{
			for(int i = 0; i < nextCount;  ++i)
			{
				curPoint = GetCpData(curPoint.GetNextPointId(0));
				if(curPoint == null)
				{
					break;
				}
				retList.Add(curPoint.Clone());
			}
		}
		
		return retList;
	}
	
	virtual public CheckPoint GetCpData(int id)
	{
		if(mCheckPointList == null || id < 0 || id >= mCheckPointList.Length)
		{
			return null;
		}
		else
		{
			return mCheckPointList[id];
		}
	}
	public virtual void Main() {}
}
