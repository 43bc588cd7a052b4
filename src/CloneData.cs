/*
 * Holds a node with its start and elapsed times and start, target and direction vectors, zeroed
 * initially.
 */
using System;
using UnityEngine;

[Serializable]
public class CloneData
{
	public GameObject mNode;
	public float mStartTime;
	public float mEscapedTime;
	public Vector3 mStartPoint;
	public Vector3 mTargetPoint;
	public Vector3 mTargetDir;

	public CloneData()
	{
		mStartPoint = Vector3.zero;
		mTargetPoint = Vector3.zero;
		mTargetDir = Vector3.zero;
	}
}
