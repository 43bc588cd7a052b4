/*
 * Start pose read from a text file: position, rotation and the terrain normal beneath it.
 * GetResetRotation levels the stored facing onto the terrain plane.
 */
using System;
using UnityEngine;

[Serializable]
public class StartPoint
{
	public int mID;

	public string mName;

	public Vector3 mPoint;

	public Quaternion mRotation;

	public Vector3 mTerrainNormal;

	public StartPoint()
	{
	}

	public virtual Vector3 GetPoint()
	{
		Vector3 result = mPoint;
		return result;
	}

	public virtual Quaternion GetRotation()
	{
		Quaternion result = mRotation;
		return result;
	}

	public virtual Quaternion GetResetRotation()
	{
		// Removes the normal component of the facing, then looks along what remains with the
		// normal as up. Example: normal (0,1,0) and facing (0.6,0.8,0) give (0.6,0,0), an upright
		// rotation facing +X.
		Vector3 vec = GetTangentProject(GetDirection(), GetTerrainNormal());
		Vector3.Cross(GetTerrainNormal(), vec);
		Quaternion result = Quaternion.LookRotation(vec, GetTerrainNormal());
		return result;
	}

	public static Vector3 GetNormalProject(Vector3 vec, Vector3 normal)
	{
		// This is the projection onto normal only when normal has unit length.
		Vector3 result = Vector3.Dot(vec, normal) * normal;
		return result;
	}

	public static Vector3 GetTangentProject(Vector3 vec, Vector3 normal)
	{
		Vector3 result = vec - GetNormalProject(vec, normal);
		return result;
	}

	public virtual Vector3 GetDirection()
	{
		Vector3 result = mRotation * Vector3.forward;
		return result;
	}

	public virtual Vector3 GetTerrainNormal()
	{
		Vector3 result = mTerrainNormal;
		return result;
	}

	public virtual void Main()
	{
	}
}
