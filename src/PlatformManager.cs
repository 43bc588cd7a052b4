/*
 * Holds a lazily created process-wide instance whose constructor ends with the platform set to
 * Android, because its later assignment replaces Win. The instance lives until DeleteInstance, and
 * the next Instance call then builds a new one. The static platform checks read
 * Application.platform directly and need no instance.
 */
using System;
using UnityEngine;

[Serializable]
public class PlatformManager
{
	private static PlatformManager mInstance_;

	private EPlatform mPlatform;
	private bool mIsEditor;

	public PlatformManager ()
	{
		mPlatform = EPlatform.Win;
		mIsEditor = false;
		mPlatform = EPlatform.Android;
	}

	public static PlatformManager Instance()
	{
		if(mInstance_ == null)
		{
			mInstance_ = new PlatformManager();
		}

		return mInstance_;
	}

	public static void DeleteInstance()
	{
		if(mInstance_ != null)
		{
			mInstance_ = null;
		}
	}

	/// <summary>
	/// Reports whether an instance exists without creating one.
	/// </summary>
	public static bool IsLoadInstance()
	{
		return mInstance_ == null ? false : true;
	}

	public static bool IsPlatform_Dashboard()
	{
		return Application.platform == RuntimePlatform.OSXDashboardPlayer;
	}

	public static bool IsBrowser()
	{
		bool ret = Application.platform == RuntimePlatform.WindowsWebPlayer;
		ret |= Application.platform == RuntimePlatform.OSXWebPlayer;
		return ret;
	}
	
	public virtual void Main ()
	{
	}
}
