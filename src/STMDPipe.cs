/*
 * Tail mesh data whose vertices drift along per-vertex directions at mDivergeSpeed. The spawn and
 * vertex-removal hooks are overridden to do nothing.
 */
using UnityEngine;
using System;


[Serializable]
public class STMDPipe : StaTailMeshData
{
    protected Vector3[] mDirections;
	public STMDPipe(Transform attachPoint, float initSize, float divergeSpeed, float lifeTime, float maxUnit,int freq)
	{
		Initialzie(7, attachPoint, initSize, divergeSpeed, lifeTime, maxUnit, freq);
        // Directions start at zero, so vertices don't move until entries are set.
        mDirections = new Vector3[mVecticesCount];
        for(int i = 0; i < mVecticesCount; ++i)
		{
			mDirections[i] = Vector3.zero;

		}
	}
	protected override void OnRemoveVertex(int i)
	{
		
	}
	protected override void CheckSpawn()
	{
		
	}
	protected override void CheckMotion(float deltaTime)
	{
		// Covers only the vertices of live units, mUnitNum per unit.
		for(int i = 0; i < mCurrentLiveUnitsCount * mUnitNum; ++i)
		{
			Vector3 moveDelt = mDirections[i] * mDivergeSpeed * deltaTime;
			mVertices[i] = mVertices[i] + moveDelt;
		}
		
	}
	public override void Main(){}
}
