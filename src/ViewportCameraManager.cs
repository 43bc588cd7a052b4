using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Makes and removes the cameras of the UI viewports, each with its own id.
/// </summary>
[Serializable]
public class ViewportCameraManager
{
	private Dictionary<int, CameraObj> mCameras = new Dictionary<int, CameraObj>();
	private int mNextId = 1;

	public virtual CameraObj CreateCamera(string name, Camera_Type type)
	{
		CameraObj cam = new CameraObj(mNextId++, name, type);
		mCameras[cam.GetId()] = cam;
		return cam;
	}

	public virtual void Remove(int id)
	{
		CameraObj cam;
		if (mCameras.TryGetValue(id, out cam))
		{
			cam.Destroy();
			mCameras.Remove(id);
		}
	}

	public virtual void Main() {}
}
