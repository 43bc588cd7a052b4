/*
 * Measures frame rate by averaging the instantaneous rate, 1/frameTime, over one-second windows.
 * It draws that rate, the quality level and the screen resolution as an overlay. Update does
 * nothing until Start has set the time baseline.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class FPS
{
	private float mUpdateInterval;

	private uint mFrames;

	private float mAccum;

	private float mTimeleft;

	private float mFps;

	private double mLastSample;

	private int mGotIntervals;

	private string mDisplaySettingStr;

	private bool mStart;

	public FPS()
	{
		mUpdateInterval = 1f;
		mFrames = 0u;
		mAccum = 0f;
		mFps = 0f;
		mGotIntervals = 0;
		mStart = false;
	}

	public virtual void Start()
	{
		mTimeleft = mUpdateInterval;
		mLastSample = Time.realtimeSinceStartup;
		mStart = true;
	}

	public virtual void Update()
	{
		if (!mStart)
		{
			return;
		}
		mFrames++;
		float realtimeSinceStartup = Time.realtimeSinceStartup;
		double num = realtimeSinceStartup - mLastSample;
		mLastSample = realtimeSinceStartup;
		mTimeleft = (float)((double)mTimeleft - num);
		mAccum = (float)((double)mAccum + 1.0 / num);
		// Example: at 0.02 s per frame, each frame adds 50, so after 50 frames the window closes
		// and mFps = 2500/50 = 50.
		if (!(mTimeleft > 0.0))
		{
			mFps = mAccum / (float)mFrames;
			mTimeleft = mUpdateInterval;
			mAccum = 0f;
			mFrames = 0u;
			mGotIntervals++;
		}
	}

	public virtual void OnGUI()
	{
		// The lowest depth draws this GUI above other OnGUI output. Drawing only on Repaint keeps
		// the boxes from being drawn again for layout and input events.
		GUI.depth = int.MinValue;
		if (Event.current.type != EventType.Repaint)
		{
			return;
		}
		GUI.Box(new Rect(Screen.width - 240, 0f, 240f, 20f), RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(mFps.ToString("f2"), " | "), QualitySettings.currentLevel), " | "), Screen.currentResolution.width), ","), Screen.currentResolution.height));
		GUI.Box(new Rect(Screen.width - 340, 0f, 100f, 20f), "Demo");
		if (HotBloodRacing.Instance().IsDebug)
		{
			GUI.Box(new Rect(Screen.width - 80, Screen.height - 20, 80f, 20f), "Debug");
		}
	}

	public virtual void Main()
	{
	}
}
