/*
 * Serializable pair of 2D points held as the LT and RB corners.
 */
using System;
using UnityEngine;

[Serializable]
public class DrawPoint
{
	public Vector2 mPointLT;
	public Vector2 mPointRB;
	
    public DrawPoint(Vector2 pointLT, Vector2 pointRB)
    {
		mPointLT = pointLT;
		mPointRB = pointRB;
    }
}
