/*
 * Plain data for a placed scene object: ID, name, pose, terrain normal and template ID.
 */
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class SceneObjectPoint
{
	public int mID;
	public string mName;
	public Vector3 mPoint;
	public Quaternion mRotation;
	public Vector3 mTerrainNormal;
	public int mTemplateID;
	public SceneObjectPoint()
	{
	}
	public virtual void Main() {}
}
