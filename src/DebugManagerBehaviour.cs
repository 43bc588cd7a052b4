/*
 * Unity component that forwards each frame's tick and each GUI pass to the attached FPS counter
 * and to DebugManager.
 */
using System;
using UnityEngine;

[Serializable]
public class DebugManagerBehaviour : MonoBehaviour
{
	private FPS mFPS;

	public DebugManagerBehaviour()
	{
		mFPS = null;
	}

	public virtual void SetFPS(FPS fps)
	{
		mFPS = fps;
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		float num = Time.deltaTime;
		if (mFPS != null)
		{
			mFPS.Update();
		}
		// Checked first so that this per-frame call never creates a DebugManager through
		// Instance().
		if (DebugManager.IsLoadInstance())
		{
			DebugManager.Instance().Update(num);
		}
	}

	public virtual void OnGUI()
	{
		if (mFPS != null)
		{
			mFPS.OnGUI();
		}
	}

	public virtual void Main()
	{
	}
}
