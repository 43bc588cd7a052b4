/*
 * Holds fixed-size mesh buffers for a fading trail: mMaxUnit units in a row, each made of mUnitNum
 * vertices, with a per-unit age in mUnitLife. Initialzie sizes and fills the buffers and must run
 * before UpdateData. Each UpdateData step drops expired units from the live count, lets subclasses
 * spawn and move vertices through CheckSpawn and CheckMotion, recolors live units by age and then
 * ages them.
 */
using System;
using UnityEngine;
[Serializable]
public class StaTailMeshData {
	public StaTailMeshData()
	{
		mDivergeSpeed = 0.1f;
		mMaxUnit = 100;
		mInitSize = 0.1f;
		mLifeTime = 1;
		mIsSpawnEnable = true;
	}

	public virtual void Initialzie (int unitNum, Transform attachPoint, float initSize, float divergeSpeed, float lifeTime, float maxUnit, int freq)
	{
		mUnitNum = unitNum;
		mAttachPoint = attachPoint;
		mInitSize = initSize;
		mDivergeSpeed = divergeSpeed;
		mLifeTime = lifeTime;
		mMaxUnit = (int)maxUnit;
		// Example: unitNum 2 with maxUnit 100 gives 200 vertices and 1*99*6 = 594 triangle
		// indices.
		mVecticesCount = mUnitNum * mMaxUnit;
		mTrianglesCount = (mUnitNum - 1) * (mMaxUnit - 1) * 2 * 3;
		mCurrentLiveUnitsCount = 0;
		mFrequency = freq;
		mCurrentmFrequencyCount = mFrequency;

		mTotalSpawnCount = 0;

		mVertices = new Vector3[mVecticesCount];
		mColors = new Color[mVecticesCount];
		mUV = new Vector2[mVecticesCount];
		for (int i = 0; i < mVecticesCount; ++i)
		{
			mVertices[i] = mAttachPoint.position;
			mColors[i] = Color.clear;
			mUV[i] = Vector2.zero;
		}
		mUnitLife = new float[mMaxUnit];
		for (int i = 0; i < mMaxUnit; ++i)
		{
			mUnitLife[i] = 0.0f;
		}
		mTriangles = new int[mTrianglesCount];
		for (int i = 0; i < mMaxUnit - 1; ++i)
		{
			for (int j = 0; j < mUnitNum - 1; ++j)
			{
				int index0 = i * mUnitNum + j;
				int index1 = i * mUnitNum + j + 1;
				int index2 = (i + 1) * mUnitNum + j;
				int index3 = (i + 1) * mUnitNum + j + 1;
				// Each quad between units i and i+1 and columns j and j+1 gets two triangles. For
				// unitNum 2, quad 0 yields (0,2,1) and (1,2,3).
				int index = (i * (mUnitNum - 1) + j) * 2 * 3;
				mTriangles[index + 0] = index0;
				mTriangles[index + 1] = index2;
				mTriangles[index + 2] = index1;
				mTriangles[index + 3] = index1;
				mTriangles[index + 4] = index2;
				mTriangles[index + 5] = index3;
			}
		}
	}

	public virtual void UpdateData (float deltaTime)
	{
		if (mIsDead)
		{
			return;
		}
		// Once spawning is off and at most one unit remains, the trail is flagged dead and later
		// calls return at once.
		if (false == mIsSpawnEnable && mCurrentLiveUnitsCount <= 1)
		{
			mIsDead = true;
			return;
		}
		CheckDeath();
		if (mIsSpawnEnable)
		{
			CheckSpawn();
		}
		CheckMotion(deltaTime);
		CheckColor();
		CheckLifeTime(deltaTime);
    }

	protected virtual void CheckLifeTime (float deltaTime)
	{
		for (int i = 0; i < mCurrentLiveUnitsCount; ++i)
		{
			mUnitLife[i] = mUnitLife[i] + deltaTime;
		}
	}

	protected virtual void OnRemoveVertex (int i)
	{
	}

    /// <summary>
    /// Only the live count shrinks; no entries are moved, so the later steps just cover fewer
    /// leading slots.
    /// </summary>
    protected virtual void CheckDeath()
    {
        int removeNum = 0;
        for (int i = 0; i < mCurrentLiveUnitsCount; ++i)
        {
            if (mUnitLife[i] >= mLifeTime)
            {
                ++removeNum;
            }
        }
        mCurrentLiveUnitsCount -= removeNum;
    }

    protected virtual void CheckSpawn()
    {
	}

    protected virtual void CheckMotion (float deltaTime)
    {
	}

    protected virtual void CheckColor()
    {
		float absLifeTime = 0.25f;		//这边可以调节残影消失的时刻
        for (int i = 0; i < mCurrentLiveUnitsCount; ++i)
        {
            // Alpha is the fraction of life left. Above 0.25 it is full; below that it is scaled
            // by 4 to fade out. Example: lifeTime 1 and age 0.9 give 0.1, which becomes 0.4.
            float alpha = (mLifeTime - mUnitLife[i]) / mLifeTime;
            if (alpha > absLifeTime)
            {
                alpha = 1;
            }
            else
            {
                alpha *= 1.0f / absLifeTime;
            }
            for (int j = 0; j < mUnitNum; ++j)
            {
                mColors[i * mUnitNum + j] = new Color(1, 1, 1, alpha);
            }
        }
    }

	public UnityEngine.Vector3[] mVertices;
	public UnityEngine.Color[] mColors;
	public Vector2[] mUV;
	public int[] mTriangles;

	protected float[] mUnitLife;
	protected int mVecticesCount;
	protected int mTrianglesCount;
	protected int mCurrentLiveUnitsCount;
	protected int mUnitNum;
	protected UnityEngine.Transform mAttachPoint;
	protected float mDivergeSpeed;
	protected int mMaxUnit;
	protected float mInitSize;
	protected float mLifeTime;
	public bool mIsSpawnEnable;
	public bool mIsDead;
	protected int mFrequency; //刷新频率
	protected int mCurrentmFrequencyCount; //当前计数
	protected uint mTotalSpawnCount;//喷出来的总数

	public virtual void Main()
	{
	}

}
