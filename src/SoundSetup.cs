/*
 * Holds the background-music, game-sound and UI-sound setup objects assigned on the component and
 * returns each through a virtual getter.
 */
using System;

using UnityEngine;

[System.Serializable]
public class SoundSetup : MonoBehaviour {
	public SndBgMusic _soundBgMusic;
	public SndGameSound _soundGameSound;
	public SndUiSound _soundUiSound;
	
	public virtual SndBgMusic GetBgMusicSetup()
	{
		return _soundBgMusic;
	}
	
	public virtual SndGameSound GetGameSoundSetup()
	{
		return _soundGameSound;
	}
	
	public virtual SndUiSound GetUiSoundSetup()
	{
		return _soundUiSound;
	}

	public virtual void Main()
	{}
}
