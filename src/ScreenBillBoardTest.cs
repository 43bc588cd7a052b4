/*
 * Each frame places this object just beyond the main camera's near clip plane and turns it toward
 * the camera. A main camera must exist.
 */
using System;
using UnityEngine;

[Serializable]
public class ScreenBillBoardTest : MonoBehaviour
{
	public ScreenBillBoardTest()
	{
	}

	public virtual void Update()
	{
		gameObject.transform.position = Camera.main.transform.position + Camera.main.transform.forward * (Camera.main.nearClipPlane + 0.01f);
		gameObject.transform.LookAt(Camera.main.transform, Camera.main.transform.up);
	}

	public virtual void Main()
	{
	}
}
