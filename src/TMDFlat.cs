/*
 * Ribbon trail with two vertices per unit that widens as it ages. Each CheckSpawn adds a vertex
 * pair at plus and minus mInitSize along the attach point's local X axis, white colors, and a UV
 * row that advances by 1/mMaxUnit. It also adds two triangles joining the new pair to the previous
 * one, and an age of zero.
 */
using System;
using UnityEngine;
[Serializable]
public class TMDFlat : TailMeshData {


	public TMDFlat(Transform attachPoint, float initSize, float divergeSpeed, float lifeTime, float maxUnit)
    {
		Initialzie(2, attachPoint, initSize, divergeSpeed, lifeTime, maxUnit);
    }

	protected override void CheckSpawn()

    {
		Vector3 vert_0 = mAttachPoint.TransformPoint(Vector3.left * mInitSize);
		Vector3 vert_1 = mAttachPoint.TransformPoint(Vector3.left * -mInitSize);
		
		mVertices.Add(vert_0);
        mVertices.Add(vert_1);

        mColors.Add(Color.white);
        mColors.Add(Color.white);

        mUV.Add(new Vector2(0, mVertices.Count / 2.0f / mMaxUnit * 1f));
        mUV.Add(new Vector2(1, mVertices.Count / 2.0f / mMaxUnit * 1f));

        if (mVertices.Count > 2)
        {
            // With four vertices, the triangles are (0,1,2) and (1,3,2).
            mTriangles.Add(mVertices.Count - 4);
            mTriangles.Add(mVertices.Count - 3);
            mTriangles.Add(mVertices.Count - 2);

			mTriangles.Add(mVertices.Count - 3);
            mTriangles.Add(mVertices.Count - 1);
			mTriangles.Add(mVertices.Count - 2);
		}
		mUnitLife.Add(0);
	}

	protected override void CheckMotion(float deltaTime)
	{
		
		for (int i = 0; i < mVertices.Count; ++i)
		{
			// Each odd index pairs with the vertex before it, and both move apart along their
			// joining line at mDivergeSpeed per second.
			if (i % 2 == 0)
			{
				continue;
			}
			Vector3 dir = mVertices[i] - mVertices[i - 1];
			dir.Normalize();
			Vector3 delta = dir * mDivergeSpeed * deltaTime;
			mVertices[i] = mVertices[i] + delta;
			mVertices[i - 1] = mVertices[i - 1] - delta;
		}
	}

	public override void Main()
	{
    }
}
