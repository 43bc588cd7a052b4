/*
 * Keeps the vertex, color, UV and triangle lists of a trail mesh, grouped in units of mUnitNum
 * vertices, with each unit's age stored in mUnitLife. UpdateData runs a fixed pass each frame: it
 * removes units whose age has reached mLifeTime and trims the trail to mMaxUnit, lets a subclass
 * spawn and move units, recomputes fade alpha, and then ages every unit. The base spawn and motion
 * hooks are empty, so subclasses add the units. They must keep the lists in step: unit i owns
 * vertices from i*mUnitNum and (mUnitNum-1)*6 triangle indices from i*(mUnitNum-1)*6.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TailMeshData
{
    protected List<float> mUnitLife;
    protected int mUnitNum;
    protected Transform mAttachPoint;
    protected float mDivergeSpeed;
    protected int mMaxUnit;
    protected float mInitSize;
    protected float mLifeTime;
    public bool mIsSpawnEnable;
    public bool mIsDead;

    public List<Vector3> mVertices;
    public List<Color> mColors;
    public List<Vector2> mUV;
    public List<int> mTriangles;

    public TailMeshData()
    {
        mVertices = new List<Vector3>();
        mColors = new List<Color>();
        mUV = new List<Vector2>();
        mTriangles = new List<int>();
        mUnitLife = new List<float>();
        mDivergeSpeed = 0.1f;
        mMaxUnit = 100;
        mInitSize = 0.1f;
        mLifeTime = 1.0f;
        mIsSpawnEnable = true;
    }

    /// <summary>
    /// maxUnit arrives as a float and the cast truncates it, so 10.9 gives a cap of 10 units.
    /// </summary>
    public virtual void Initialzie(int unitNum,Transform attachPoint,float initSize,float divergeSpeed,float lifeTime,float maxUnit)
    {
        mUnitNum = unitNum;
        mAttachPoint = attachPoint;
        mInitSize = initSize;
        mDivergeSpeed = divergeSpeed;
        mLifeTime = lifeTime;
        mMaxUnit = (int)maxUnit;
    }

    public virtual void UpdateData(float deltaTime)
    {
        if (mIsDead)
        {
            return;
        }

        // Once spawning is switched off, the trail is marked dead when two or fewer vertices
        // remain, and every later call returns at once.
        if (false == mIsSpawnEnable)
        {
            if (mVertices.Count <= 2)
            {
                mIsDead = true;
                return;
            }
        }

        // Removal runs before spawning and aging. Units added this frame are aged by this frame's
        // deltaTime, but they are not tested for removal until the next call.
        CheckDeath();

        if (mIsSpawnEnable)
        {
            CheckSpawn();
        }

        CheckMotion(deltaTime);

        CheckColor();

        CheckLifeTime(deltaTime);
    }

    protected virtual void CheckLifeTime(float deltaTime)
    {
        for (int i = 0; i < mUnitLife.Count; ++i)
        {
            mUnitLife[i] += deltaTime;
        }
    }

    protected virtual void OnRemoveVertex(int i)
    {
    }

    protected virtual void CheckDeath()
    {
        // Indices are collected first and removed afterwards in reverse order, so each RemoveAt
        // leaves the lower indices still waiting for removal unchanged.
        List<int> removeLife = new List<int>();
        List<int> removeVertex = new List<int>();
        List<int> removeTriangle = new List<int>();
        for (int i = 0; i < mUnitLife.Count; ++i)
        {
            if (mUnitLife[i] >= mLifeTime)
            {
                removeLife.Add(i);

                for (int j = 0; j < mUnitNum; ++j)
                {
                    removeVertex.Add(i * mUnitNum + j);
                }

                // Each unit adds (mUnitNum-1) quads of two triangles with three indices each; for
                // mUnitNum 3 that is 12 indices per unit.
                int unitTriangleIndexNum = (mUnitNum - 1) * 2 * 3;
                for (int j = 0; j < unitTriangleIndexNum; ++j)
                {
                    int triangleIndex = i * unitTriangleIndexNum + j;
                    // Indices past the end of mTriangles are skipped, which covers a unit whose
                    // triangles have not been built yet.
                    if (triangleIndex < mTriangles.Count)
                    {
                        removeTriangle.Add(triangleIndex);
                    }
                }
            }
        }

        for (int i = removeLife.Count - 1; i >= 0; --i)
        {
            mUnitLife.RemoveAt(removeLife[i]);
        }

        for (int i = removeVertex.Count - 1; i >= 0; --i)
        {
            mVertices.RemoveAt(removeVertex[i]);
            mColors.RemoveAt(removeVertex[i]);
            mUV.RemoveAt(removeVertex[i]);
            // Subclasses receive the vertex index in descending order, after the base lists have
            // already dropped that vertex.
            OnRemoveVertex(removeVertex[i]);
        }

        for (int i = removeTriangle.Count - 1; i >= 0; --i)
        {
            mTriangles.RemoveAt(removeTriangle[i]);
        }

        // Each remaining index is lowered by the number of removed vertices, which re-bases it
        // after units are taken from the front; dropping one 3-vertex unit turns index 5 into 2.
        for (int i = 0; i < mTriangles.Count; ++i)
        {
            mTriangles[i] -= removeVertex.Count;
        }

        // Integer division counts whole units: 305 vertices with mUnitNum 3 give 101 units.
        int curUnit = mVertices.Count / mUnitNum;

        // Units beyond the cap are removed from the front in the same way as expired ones; 101
        // units with a cap of 100 removes unit 0.
        if (curUnit > mMaxUnit)
        {
            int removeUnitNum = curUnit - mMaxUnit;

            removeLife.Clear();
            removeVertex.Clear();
            removeTriangle.Clear();
            for (int i = 0; i < removeUnitNum; ++i)
            {
                removeLife.Add(i);

                for (int j = 0; j < mUnitNum; ++j)
                {
                    removeVertex.Add(i * mUnitNum + j);
                }

                int unitTriangleIndexNum = (mUnitNum - 1) * 2 * 3;
                for (int j = 0; j < unitTriangleIndexNum; ++j)
                {
                    int triangleIndex = i * unitTriangleIndexNum + j;
                    if (triangleIndex < mTriangles.Count)
                    {
                        removeTriangle.Add(triangleIndex);
                    }
                }
            }

            for (int i = removeLife.Count - 1; i >= 0; --i)
            {
                mUnitLife.RemoveAt(removeLife[i]);
            }

            for (int i = removeVertex.Count - 1; i >= 0; --i)
            {
                mVertices.RemoveAt(removeVertex[i]);
                mColors.RemoveAt(removeVertex[i]);
                mUV.RemoveAt(removeVertex[i]);
                OnRemoveVertex(removeVertex[i]);
            }

            for (int i = removeTriangle.Count - 1; i >= 0; --i)
            {
                mTriangles.RemoveAt(removeTriangle[i]);
            }

            for (int i = 0; i < mTriangles.Count; ++i)
            {
                mTriangles[i] -= removeVertex.Count;
            }
        }
    }

    protected virtual void CheckSpawn()
    {
    }

    protected virtual void CheckMotion(float deltaTime)
    {
    }

    protected virtual void CheckColor()
    {
        // Alpha is the share of lifetime still left. It stays at 1 until that share falls to 0.25
        // and then scales linearly down to 0.
        float fadeTimePercent = 0.25f;
        for (int i = 0; i < mUnitLife.Count; ++i)
        {
            // With mLifeTime 1, age 0.5 gives 0.5, which is above 0.25, so alpha is 1; age 0.9
            // gives 0.1, which scaled by 4 becomes 0.4. CheckDeath runs earlier in UpdateData, so
            // ages here stay below mLifeTime. mColors must hold mUnitNum entries per aged unit.
            float colorAlpha = (mLifeTime - mUnitLife[i]) / mLifeTime;
            if (colorAlpha > fadeTimePercent)
            {
                colorAlpha = 1.0f;
            }
            else
            {
                colorAlpha = colorAlpha * (1.0f / fadeTimePercent);
            }

            for (int j = 0; j < mUnitNum; ++j)
            {
                mColors[i * mUnitNum + j] = new Color(1, 1, 1, colorAlpha);
            }
        }
    }

    public virtual void Main()
    {
    }
}
