/*
 * Each frame, turns this object to face the camera from G.CameraMgr's small-map camera, and skips
 * frames when that camera is missing.
 */
using System;
using UnityEngine;

[Serializable]
public class SmallMapBillBoard : MonoBehaviour
{
	public SmallMapBillBoard()
	{
	}

	public virtual void Update()
	{
		SmallMapCamera smallMapCamera = G.CameraMgr.GetSmallMapCamera();
		Camera camera = smallMapCamera.GetCamera();
		if ((bool)camera)
		{
			gameObject.transform.LookAt(camera.transform, camera.transform.up);
		}
	}

	public virtual void Main()
	{
	}
}
