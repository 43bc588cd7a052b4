/*
 * Trail with five vertices per unit, each drifting along its own direction in mDirections at
 * mDivergeSpeed per second. OnRemoveVertex removes the matching direction so the list stays
 * index-aligned with mVertices, which CheckMotion relies on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TMDPipe : TailMeshData
{
	public TMDPipe(Transform attachPoint, float initSize, float divergeSpeed, float lifeTime, float maxUnit)
	{
		mDirections = new List<Vector3>();
		Initialzie(5, attachPoint, initSize, divergeSpeed, lifeTime, maxUnit);
	}

	protected override void OnRemoveVertex (int i) 
	{
		mDirections.RemoveAt(i);
	}

	protected override void CheckSpawn()
	{
	}

	protected override void CheckMotion(float deltaTime)
	{
		for (int i = 0; i < mVertices.Count; ++i)
		{
			Vector3 delta = mDirections[i] * mDivergeSpeed * deltaTime;
			mVertices[i] = mVertices[i] + delta;
		}
	}

	public override void Main()
	{
	}

	protected List<Vector3> mDirections;
}
