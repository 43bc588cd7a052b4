using UnityEngine;
using System;

/// <summary>
/// A camera made by ViewportCameraManager for a UI viewport; it renders only when its control asks.
/// </summary>
[Serializable]
public class CameraObj
{
	private int mId;
	private GameObject mObject;
	private Camera mCamera;

	public CameraObj(int id, string name, Camera_Type type)
	{
		mId = id;
		mObject = new GameObject(name);
		UnityEngine.Object.DontDestroyOnLoad(mObject);
		mCamera = mObject.AddComponent<Camera>();
		mCamera.orthographic = type == Camera_Type.Orthographic;
		mCamera.clearFlags = CameraClearFlags.Depth;
		mCamera.enabled = false;
	}

	public virtual Camera GetCamera() { return mCamera; }
	public virtual int GetId() { return mId; }
	public virtual void SetAspect(float aspect) { mCamera.aspect = aspect; }

	/// <summary>The orthographic size, or the field of view of a perspective camera.</summary>
	public virtual void SetCameraSize(float size)
	{
		if (mCamera.orthographic)
			mCamera.orthographicSize = size;
		else
			mCamera.fieldOfView = size;
	}

	public virtual void SetCullingMask(int mask) { mCamera.cullingMask = mask; }

	/// <summary>A rect in screen pixels, kept as the camera's normalized viewport rect.</summary>
	public virtual void SetPixelRect(Rect rect)
	{
		mCamera.rect = new Rect(rect.x / Screen.width, rect.y / Screen.height, rect.width / Screen.width, rect.height / Screen.height);
	}

	public virtual void SetPosition(Vector3 pos) { mObject.transform.position = pos; }
	public virtual void SetRotation(Quaternion rot) { mObject.transform.rotation = rot; }

	public virtual void Destroy()
	{
		if (mObject)
			UnityEngine.Object.Destroy(mObject);
		mObject = null;
		mCamera = null;
	}

	public virtual void Main() {}
}
