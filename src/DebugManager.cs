/*
 * A lazily created singleton. Initialize creates a GameObject that survives scene loads and
 * carries a DebugManagerBehaviour, which then drives the per-frame updates and the optional FPS
 * overlay. CreateFPS attaches the counter to that behaviour, so it should run after Initialize;
 * before that, the counter is started but nothing updates or draws it.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class DebugManager
{
	private static DebugManager mInstance_;

	private const string OBJECT_NAME = "Sys_DebugManager";

	private GameObject mDebugObject;

	private DebugManagerBehaviour mDebugBehaviour;

	private FPS mFPS;

	public DebugManager()
	{
		mDebugObject = null;
		mDebugBehaviour = null;
		mFPS = null;
	}

	static DebugManager()
	{
	}

	public static DebugManager Instance()
	{
		if (RuntimeServices.EqualityOperator(mInstance_, null))
		{
			mInstance_ = new DebugManager();
		}
		return mInstance_;
	}

	/// <summary>
	/// Only drops the static reference; the GameObject made by Initialize stays alive.
	/// </summary>
	public static void DeleteInstance()
	{
		if (!RuntimeServices.EqualityOperator(mInstance_, null))
		{
			mInstance_ = null;
		}
	}

	public static bool IsLoadInstance()
	{
		bool result = !RuntimeServices.EqualityOperator(mInstance_, null);
		return result;
	}

	public virtual void Initialize()
	{
		mDebugObject = new GameObject(OBJECT_NAME);
		mDebugBehaviour = mDebugObject.AddComponent<DebugManagerBehaviour>();
		UnityEngine.Object.DontDestroyOnLoad(mDebugObject);
		if (HotBloodRacing.Instance().ShowFPS)
		{
			CreateFPS();
		}
	}

	public virtual void CreateFPS()
	{
		mFPS = new FPS();
		if ((bool)mDebugBehaviour)
		{
			mDebugBehaviour.SetFPS(mFPS);
		}
		mFPS.Start();
	}

	public virtual void Update(float deltaTime)
	{
	}

	public virtual void Main()
	{
	}
}
