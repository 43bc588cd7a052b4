/*
 * Turns this object to face the main camera every frame, and skips frames with no main camera.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneBillBoard : MonoBehaviour
{
	public SceneBillBoard()
	{
	}

	public virtual void Update()
	{
		if ((bool)Camera.main)
		{
			gameObject.transform.LookAt(Camera.main.transform, Camera.main.transform.up);
		}
	}

	public virtual void Main()
	{
	}
}
