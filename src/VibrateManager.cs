using UnityEngine;
using System;

/// <summary>
/// Vibration on hits, when the player's setting allows it (PlayerSetting sets UseVibrate).
/// </summary>
[Serializable]
public class VibrateManager
{
	private static VibrateManager mInstance;
	public bool UseVibrate;

	public static VibrateManager Instance()
	{
		if(mInstance == null)
			mInstance = new VibrateManager();
		return mInstance;
	}

	public virtual void Vibrate()
	{
		if(UseVibrate)
			Handheld.Vibrate();
	}
}
