/*
 * Holds one track checkpoint: position, orientation, terrain normal, the IDs of linked previous
 * and next checkpoints, and mutable rest distance and depth values. Geometry helpers measure
 * points against the plane through mPoint that faces the forward direction of mRotation. Link
 * helpers look up neighbours by index, by membership or at random.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CheckPoint
{
	public int mID;
	public string mName;
	public Vector3 mPoint;
	public Quaternion mRotation;
	public Vector3 mTerrainNormal;
	public int[] mPrevPoint;
	public int[] mNextPoint;
	public float mRestDistance;
	public int mDeepDegree;

	public CheckPoint()
	{
		mPoint = Vector3.zero;
		mRotation = Quaternion.identity;
		mTerrainNormal = Vector3.forward;
		mRestDistance = 0;
		mDeepDegree = 0;
	}
	
	/// <summary>
	/// Duplicates the link arrays so the clone's lists can be edited on their own; an empty source
	/// array leaves the clone's array null rather than empty.
	/// </summary>
	virtual public CheckPoint Clone()
	{
		var cp = new CheckPoint();
		
		cp.mID = mID;
		cp.mName = mName;
		cp.mPoint = mPoint;
		cp.mRotation = mRotation;
		cp.mTerrainNormal = mTerrainNormal;
		cp.mRestDistance = mRestDistance;
		cp.mDeepDegree = mDeepDegree;

		if(mPrevPoint.Length > 0)
		{
			cp.mPrevPoint = new int[mPrevPoint.Length];
			for ( var i3 = 0; i3 < mPrevPoint.Length; i3++)
			{
				cp.mPrevPoint[i3] = mPrevPoint[i3];
			}
		}

		if(mNextPoint.Length > 0)
		{
			cp.mNextPoint = new int[mNextPoint.Length];
			for ( var i3 = 0; i3 < mNextPoint.Length; i3++)
			{
				cp.mNextPoint[i3] = mNextPoint[i3];
			}
		}

		return cp;
	}
	
	virtual public int GetID()
	{
		return mID;
	}
	
	virtual public Vector3 GetPoint()
	{
		return mPoint;
	}
	
	virtual public Quaternion GetRotation()
	{
		return mRotation;
	}
	
	virtual public Quaternion GetResetRotation()
	{
		return mRotation;
	}
	
	/// <summary>
	/// Gives the component of vec along normal, which is exact only for a unit-length normal: vec
	/// (1,2,0) with normal (0,1,0) gives (0,2,0).
	/// </summary>
	static public Vector3 GetNormalProject(Vector3 vec, Vector3 normal)
	{
		var val3 = Vector3.Dot(vec, normal);
		return val3 * normal;
	}
	
	/// <summary>
	/// Gives the part of vec left in the plane perpendicular to normal: (1,2,0) with normal (0,1,0)
	/// gives (1,0,0).
	/// </summary>
	static public Vector3 GetTangentProject(Vector3 vec, Vector3 normal)
	{
		return vec - GetNormalProject(vec, normal);
	}
	
	virtual public Vector3 GetDirection()
	{
		return mRotation * Vector3.forward;
	}
	
	virtual public Vector3 GetTerrainNormal()
	{
		return mTerrainNormal;
	}
	
	virtual public float GetRestDistance()
	{
		return mRestDistance;
	}
	
	virtual public void SetRestDistance(float dist)
	{
		mRestDistance = dist;
	}
	
	virtual public int GetDeepDegree()
	{
		return mDeepDegree;
	}
	
	virtual public void SetDeepDegree(int deep)
	{
		mDeepDegree = deep;
	}
	
	/// <summary>
	/// A dot product of exactly zero, meaning the point lies on the plane, counts as in front.
	/// </summary>
	virtual public bool IsInFrontSide(Vector3 point)
	{
		var dot = Vector3.Dot(GetDirection(), point - mPoint);
		return dot < 0 ? false : true;
	}
	
	virtual public int GetNextCount()
	{
		return mNextPoint.Length;
	}
	
	virtual public bool IsNext(int id)
	{
		for ( var i = 0; i < mNextPoint.Length; i++)
		{
			if(mNextPoint[i] == id)
			{
				return true;
			}
		}
		
		return false;
	}
	
	virtual public bool IsPrev(int id)
	{
		for(int i = 0; i < mPrevPoint.Length; i++)
		{
			if(mPrevPoint[i] == id)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns -1 for a null array or an out-of-range index, which GetCpData then treats as no
	/// checkpoint.
	/// </summary>
	virtual public int GetNextPointId(int index)
	{
		if(mNextPoint == null || index < 0 || index >= mNextPoint.Length)
		{
			return -1;//bad value
		}
		else
		{
			return mNextPoint[index];
		}
	}
	
	virtual public int GetPrevCount()
	{
		return mPrevPoint.Length;
	}
	
	virtual public int GetPrevPointId(int index)
	{
		if(mPrevPoint == null || index < 0 || index >= mPrevPoint.Length)
		{
			return -1;//bad value
		}
		else
		{
			return mPrevPoint[index];
		}
	}
	
	/// <summary>
	/// Unsigned distance from the checkpoint plane along the facing direction, so points ahead of
	/// it and behind it give the same value.
	/// </summary>
	virtual public float GetDistance(Vector3 point)
	{
		var dot = Vector3.Dot(GetDirection(), point - mPoint);
		return Mathf.Abs(dot);
	}
	
	/// <summary>
	/// Previous IDs come first, then next IDs; duplicates are kept.
	/// </summary>
	virtual public List<int> GetChildren()
	{
		var list = new List<int>();
		
		for(int i = 0;i < mPrevPoint.Length; i++)
		{
			list.Add(mPrevPoint[i]);
		}
		for(int i = 0;i < mNextPoint.Length; i++)
		{
			list.Add(mNextPoint[i]);
		}
		return list;
	}
	
	virtual public int RandomNextPointId()
	{
		if(mNextPoint == null || mNextPoint.Length <= 0)
		{
			return -1;
		}
	
		// Range with int arguments excludes the upper bound, so index stays inside the array.
		var index = UnityEngine.Random.Range(0, GetNextCount());
		return mNextPoint[index];
	}

	public virtual void Main() {}
}
