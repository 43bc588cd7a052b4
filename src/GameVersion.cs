/*
 * Stores a version as four integers: phase, major, minor and build. ToString gives the phase name
 * followed by major.minor and leaves out the build. Example: phase 2, major 1, minor 3 gives "Beta
 * 1.3".
 */
using System;
using UnityEngine;

[Serializable]
public class GameVersion
{
	[Serializable]
	public enum EPhase
	{
		Alpha = 1,
		Beta  = 2
	};

	private int mPhase;
	private int mMajor;
	private int mMinor;
	private int mBuild;

	public GameVersion(int phase, int major, int minor, int build)
	{
		mPhase = phase;
		mMajor = major;
		mMinor = minor;
		mBuild = build;
	}

	public override string ToString()
	{
		return GetPhaseString() + " " + Convert.ToString(mMajor) + "." + Convert.ToString(mMinor);
	}
		
	public virtual int GetPhase()
	{
		return mPhase;
	}

	public virtual void SetPhase(int phase)
	{
		mPhase = phase;
	}

	public virtual int GetMajor()
	{
		return mMajor;
	}

	public virtual void SetMajor(int major)
	{
		mMajor = major;
	}

	public virtual int GetMinor()
	{
		return mMinor;
	}

	public virtual void SetMinor(int minor)
	{
		mMinor = minor;
	}

	public virtual int GetBuild()
	{
		return mBuild;
	}

	public virtual void SetBuild(int build)
	{
		mBuild = build;
	}

	/// <summary>
	/// Only phases 1 and 2 have names. Any other value, such as the 0 that GameVersionManager
	/// starts with, gives "unknow".
	/// </summary>
	public virtual string GetPhaseString()
	{
		EPhase phase = (EPhase)mPhase;
		switch (phase)
		{
			case EPhase.Alpha:	return phase.ToString();
			case EPhase.Beta:	return phase.ToString();
		}

		return "unknow";
	}
	
	public virtual void Main(){}
}
