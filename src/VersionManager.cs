using UnityEngine;
using System;

/// <summary>
/// The version and platform sent in every packet.
/// </summary>
[Serializable]
public class VersionManager
{
	private static VersionManager mInstance;

	public static VersionManager Instance()
	{
		if(mInstance == null)
			mInstance = new VersionManager();
		return mInstance;
	}

	/// <summary>
	/// config/version.csv as 4 bytes: phase, major, minor, build.
	/// </summary>
	public virtual byte[] GetVersion()
	{
		GameVersion ver = GameVersionManager.Instance().GetVER();
		return new byte[] { (byte)ver.GetPhase(), (byte)ver.GetMajor(), (byte)ver.GetMinor(), (byte)ver.GetBuild() };
	}

	/// <summary>
	/// The platform the game is built for (HotBloodRacing.mPlatformType); 0 (MM) without the core object.
	/// </summary>
	public virtual uint GetPlatformId()
	{
		return HotBloodRacing.IsLoadInstance() ? (uint)HotBloodRacing.Instance().mPlatformType : 0u;
	}
}
