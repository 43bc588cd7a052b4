/*
 * Central audio service. The constructor loads clip tables once from a SoundSetup prefab in
 * Resources into static index arrays and name maps, and creates two persistent parents, one for
 * game sounds and one for GUI sounds. OnChangeSceneListener hangs both under the main camera's
 * AudioListener, and OnBeforeSceneDestroy detaches them again. Play methods fetch a clip by enum
 * index, wrap a new AudioSource in a Sound, and schedule one-shots for removal. A static enable
 * flag plus a volume and block pair govern overall output.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SoundManager : System.Object
{
	/// <summary>
	/// Sound checks this before every Play, so disabling silences new sounds too.
	/// </summary>
	private static bool mEnable = true;

	/// <summary>
	/// Name-to-enum maps, filled from Enum.GetNames during loading and used by the string lookups.
	/// </summary>
	private static Dictionary<string, ESndBgMusic> mSndBgMusicName = new Dictionary<string, ESndBgMusic>();
	private static Dictionary<string, ESndGameSound> mSndGameName = new Dictionary<string, ESndGameSound>();
	private static Dictionary<string, ESndUiSound> mSndUiName = new Dictionary<string, ESndUiSound>();

	private readonly string SOUND_SETUP_PATH = "Sound/SoundSetup";
	private readonly string SOUND_OBJ_NAME = "GameSoundObject";

	/// <summary>
	/// Static, so clips load once for every instance. If the prefab is missing it stays false, and
	/// the next construction retries.
	/// </summary>
	private static bool mIsLoaded = false;
	private static AudioClip[] mSndBgMusic;
	private static AudioClip[] mSndGame;
	private static AudioClip[] mSndUi;

	private AudioListener mAudioListener;
	private float mVolume;
	/// <summary>
	/// When set, listener volume is forced to 0 whatever mVolume holds.
	/// </summary>
	private bool mBlock;

	private GameObject mSoundParent;
	private GameObject mGuiSoundParent;

	private bool mPauseSound = false;
	private bool mPauseGuiSound = false;

	#region Listener

	public virtual void OnChangeSceneListener()
	{
		Camera camera = Camera.main;
		if (camera)
		{
			// Setting mAudioListener unblocks CreateSound and the Play methods, which return null
			// until then.
			mAudioListener = camera.GetComponent<AudioListener>();

			//front end
			Transform tr;
			tr = mSoundParent.transform;
			tr.parent = mAudioListener.transform;
			// Zero local offsets put both parents at the listener, so sounds parented there play
			// at the listener's position.
			tr.localPosition = Vector3.zero;
			tr.localRotation = Quaternion.identity;
			tr.localScale = Vector3.one;

			//gui layer
			tr = mGuiSoundParent.transform;
			tr.parent = mAudioListener.transform;
			tr.localPosition = Vector3.zero;
			tr.localRotation = Quaternion.identity;
			tr.localScale = Vector3.one;
		}
		UpdateListenerVolume();
	}

	/// <summary>
	/// Detaches both parents from the camera so they are not destroyed together with it.
	/// </summary>
	public virtual void OnBeforeSceneDestroy()
	{
		if (mSoundParent)
			mSoundParent.transform.parent = null;
		if (mGuiSoundParent)
			mGuiSoundParent.transform.parent = null;
	}

	public static void Enable(bool enable)
	{
		mEnable = enable;
		if (!mEnable)
		{
			// Stops every AudioSource in the scene, not only those made here.
			AudioSource[] obj = GameObject.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
			if (obj != null)
			{
				for (int i = 0; i < obj.Length; i++)
					(obj[i] as AudioSource).Stop();
			}
		}
		else
		{
			// Re-enabling resumes only background music; stopped effects stay stopped.
			G.BgMusicPlayer.Continue();
		}
	}

	public static bool IsEnable()
	{
		return mEnable;
	}

	public virtual AudioListener GetListener()
	{
		return mAudioListener;
	}

	/// <summary>
	/// With no listener yet, the value waits for OnChangeSceneListener to apply it.
	/// </summary>
	public virtual void SetVolume(float val)
	{
		mVolume = val;
		if (mAudioListener)
			UpdateListenerVolume();
	}

	public virtual void SetBlock(bool block)
	{
		mBlock = block;
		UpdateListenerVolume();
	}

	public virtual bool IsBlock()
	{
		return mBlock;
	}

	private void UpdateListenerVolume()
	{
		// AudioListener.volume is global to all listeners.
		if (mBlock)
			AudioListener.volume = 0;
		else
			AudioListener.volume = mVolume;
	}

	#endregion

	#region Sound
	public virtual Sound CreateSound()
	{
		Sound sound = CreateSound(null);
		sound.SetNeedDelObj(true);
		return sound;
	}

	/// <summary>
	/// Returns null without a listener. A supplied object receives the AudioSource and is not
	/// destroyed by the Sound. With no object, a new child of mSoundParent is made and marked
	/// owned.
	/// </summary>
	public virtual Sound CreateSound(GameObject gameObj)
	{
		if (!mAudioListener)
			return null;

		Sound sound = new Sound();
		if (!gameObj)
		{
			//create game sound go
			gameObj = new GameObject(SOUND_OBJ_NAME);

			GameObject parent = this.mSoundParent;
			gameObj.transform.parent = parent.transform;
			gameObj.transform.localPosition = Vector3.zero;
			gameObj.transform.localRotation = Quaternion.identity;
			gameObj.transform.localScale = Vector3.one;

			sound.SetNeedDelObj(true);
		}
		sound.InitSound(gameObj);
		return sound;
	}
	public virtual Sound PlayGuiSound(ESndUiSound type)
	{
		return PlayGuiSound(type, 1f);
	}

	public virtual Sound PlayGuiSound(ESndUiSound type, float pitch)
	{
		if (!mAudioListener)
		{
			Debug.LogError("Can't not find mAudioListener!!");
			return null;
		}

		AudioClip clip = GetUiSound(type);
		if (!clip)
		{
			Debug.LogError("Can't not find gui sound: " + type);
			return null;
		}

		//create go
		Sound sound = this.CreateSound(mGuiSoundParent);
		sound.Play(clip);

		//pitch
		sound.SetPitch(pitch);

		//auto delete
		sound.AutoDelete();
		return sound;
	}
	public virtual Sound PlaySound(ESndGameSound type)
	{
		return PlaySound(type, 1f);
	}
	public virtual Sound PlaySound(ESndGameSound type, bool isLoop)
	{
		return PlaySound(type, 1f, isLoop);
	}
	public virtual Sound PlaySound(ESndGameSound type, float pitch)
	{
		return PlaySound(type, pitch, false);
	}
	public virtual Sound PlaySound(ESndGameSound type, float pitch, bool isLoop)
	{
		if (!mAudioListener)
		{
			Debug.LogError("Can't not find mAudioListener!!");
			return null;
		}

		AudioClip clip = GetGameSound(type);
		if (!clip)
		{
			Debug.LogError("Can't not find Game sound: " + type);
			return null;
		}

		//create go
		Sound sound = this.CreateSound();

		//play
		if (isLoop)
		{
			// Looping sounds are not auto-deleted, so the caller must Delete them.
			sound.PlayLoop(clip);
		}
		else
		{
			sound.Play(clip);
			//auto delete
			sound.AutoDelete();
		}
		//pitch
		sound.SetPitch(pitch);

		return sound;
	}

	public static AudioClip GetBgMusic(ESndBgMusic type)
	{
		if(mSndBgMusic == null)
		{
			Debug.LogError("Not Loaded Bg Music!!! Please put a SoundManager Instance into sence.");
			return null;
		}

		// Indexes by the enum's integer value, which must be below 5. A null array means loading
		// never happened.
		return mSndBgMusic[(int)type];
	}
	public static AudioClip GetBgMusic(string str)
	{
		// An unknown name falls back to None.
		return GetBgMusic(GetBgMusicId(str));
	}

	public static AudioClip GetGameSound(ESndGameSound type)
	{	
		if(mSndGame == null)
		{
			Debug.LogError("Not Loaded Game Sound!!! Please put a SoundManager Instance into sence.");
			return null;
		}
		
		return mSndGame[(int)type];
	}
	public static AudioClip GetGameSound(string str)
	{
		return GetGameSound(GetGameSoundId(str));
	}

	public static AudioClip GetUiSound(ESndUiSound type)
	{
		if(mSndUi == null)
		{
			Debug.LogError("Not Loaded Ui Sound!!! Please put a SoundManager Instance into sence.");
			return null;
		}
		return mSndUi[(int)type];
	}
	public static AudioClip GetUiSound(string str)
	{
		return GetUiSound(GetUiSoundId(str));
	}

	public static void PlaySoundAtPos(ESndGameSound type, Vector3 pos)
	{
		// Plays through Unity's own temporary source, without a Sound wrapper or the mEnable
		// check.
		AudioSource.PlayClipAtPoint(GetGameSound(type), pos);
	}

	public static Sound PlaySoundAtObj(GameObject gameObject, string soundName, bool isLoop)
	{
		return PlaySoundAtObj(gameObject, soundName, isLoop, 1, 500);
	}
	/// <summary>
	/// Attaching to a given object lets the sound follow it, and distances are set only in that
	/// case. A null object gets a child of mSoundParent instead. Returns null with a logged error
	/// for an unknown name or a missing listener, and never auto-deletes.
	/// </summary>
	public static Sound PlaySoundAtObj(GameObject gameObject, string soundName, bool isLoop, float minDistance, float maxDistance)
	{
		AudioClip clip = GetGameSound(soundName);
		if (!clip)
		{
			Debug.LogError("Can't not find Game sound: " + soundName);
			return null;
		}

		Sound sound = G.SoundMgr.CreateSound(gameObject);
		if (sound == null)
		{
			Debug.LogError("Can't create sound object.");
			return null;
		}

		if (!isLoop)
			sound.Play(clip);
		else
			sound.PlayLoop(clip);

		if (gameObject)
		{
			sound.SetMinDistance(minDistance);
			sound.SetMaxDistance(maxDistance);
		}

		return sound;
	}
	#endregion

	#region GetSoundId
	public static ESndBgMusic GetBgMusicId(string str)
	{
		// The ContainsKey check gives None instead of a KeyNotFoundException.
		if (!mSndBgMusicName.ContainsKey(str))
			return ESndBgMusic.None;
		return mSndBgMusicName[str];
	}
	public static ESndUiSound GetUiSoundId(string str)
	{
		if (!mSndUiName.ContainsKey(str))
			return ESndUiSound.None;
		return mSndUiName[str];
	}
	public static ESndGameSound GetGameSoundId(string str)
	{
		if (!mSndGameName.ContainsKey(str))
			return ESndGameSound.None;
		return mSndGameName[str];
	}

	#endregion

	#region Load

	private void Initialize()
	{
		if (!mIsLoaded)
		{
			SoundSetup soundSetup = null;
			GameObject soundSetupObj = Resources.Load(SOUND_SETUP_PATH, typeof(GameObject)) as GameObject;
			if (soundSetupObj)
				soundSetup = soundSetupObj.GetComponent<SoundSetup>();

			// Returning here leaves the arrays null, so the Get methods log errors and return
			// null.
			if (!soundSetup)
				return;

			LoadBackgroundMusic(soundSetup.GetBgMusicSetup());
			LoadGameSound(soundSetup.GetGameSoundSetup());
			LoadUiSound(soundSetup.GetUiSoundSetup());

			mIsLoaded = true;
			
			if (Debug.isDebugBuild)
				Debug.Log("SoundManager: sound Loaded.");
		}
	}

	private void LoadBackgroundMusic(SndBgMusic _soundBgMusic)
	{
		var names = Enum.GetNames(typeof(ESndBgMusic));
		var values = Enum.GetValues(typeof(ESndBgMusic)) as ESndBgMusic[];
		for (int i = 0, imax = names.Length; i < imax; ++ i)
			mSndBgMusicName[names[i]] = values[i];

		mSndBgMusic = new AudioClip[5];
		System.Reflection.FieldInfo[] fields = _soundBgMusic.GetType().GetFields();
		// Copies fields by position up to 5. With six fields the sixth is ignored and a debug
		// build logs "over 1"; with fewer, the trailing slots stay null.
		int minLength = Mathf.Min(5, fields.Length);
		for (int i = 0; i < minLength; ++i)
		{
			mSndBgMusic[i] = fields[i].GetValue(_soundBgMusic) as AudioClip;
		}

		if (Debug.isDebugBuild)
		{
			int max = 5;
			if(fields.Length < max)
				Debug.Log("SoundManager: missing " + (max - fields.Length) + " background music.");
			else if(fields.Length > max)
				Debug.Log("SoundManager: over " + (fields.Length - max) + " background music.");
		}
	}

	private void LoadGameSound(SndGameSound _soundGameSound)
	{
		var names = Enum.GetNames(typeof(ESndGameSound));
		var values = Enum.GetValues(typeof(ESndGameSound)) as ESndGameSound[];
		for (int i = 0, imax = names.Length; i < imax; ++ i)
			mSndGameName[names[i]] = values[i];

		mSndGame = new AudioClip[38];
		System.Reflection.FieldInfo[] fields = _soundGameSound.GetType().GetFields();
		int minLength = Mathf.Min(38, fields.Length);
		for(int i = 0; i < minLength; ++ i)
		{
			mSndGame[i] = fields[i].GetValue(_soundGameSound) as AudioClip;
		}

		if (Debug.isDebugBuild)
		{
			int max = 38;
			if (fields.Length < max)
				Debug.Log("SoundManager: missing " + (max - fields.Length) + " game sound.");
			else if (fields.Length > max)
				Debug.Log("SoundManager: over " + (fields.Length - max) + " game sound.");
		}
	}

	private void LoadUiSound(SndUiSound _soundUiSound)
	{
		var names = Enum.GetNames(typeof(ESndUiSound));
		var values = Enum.GetValues(typeof(ESndUiSound)) as ESndUiSound[];
		for (int i = 0, imax = names.Length; i < imax; ++ i)
			mSndUiName[names[i]] = values[i];

		mSndUi = new AudioClip[4];
		System.Reflection.FieldInfo[] fields = _soundUiSound.GetType().GetFields();
		int minLength = Mathf.Min(4, fields.Length);
		for(int i = 0; i < minLength; ++ i)
		{
			mSndUi[i] = fields[i].GetValue(_soundUiSound) as AudioClip;
		}

		if (Debug.isDebugBuild)
		{
			int max = 4;
			if (fields.Length < max)
				Debug.Log("SoundManager: missing " + (max - fields.Length) + " ui sound.");
			else if (fields.Length > max)
				Debug.Log("SoundManager: over " + (fields.Length - max) + " ui sound.");
		}
	}

	#endregion

	#region Pause/Resume

	public virtual void PauseSound()
	{
		if (mPauseSound)
			return;

		if (mSoundParent)
		{
			// Sources on the parent itself and on its children are both paused, covering both
			// kinds of Sound layout.
			AudioSource[] audioSources = mSoundParent.GetComponents<AudioSource>();
			if (audioSources != null)
			{
				for (int i = 0; i < audioSources.Length; ++i)
					audioSources[i].Pause();
			}

			audioSources = mSoundParent.GetComponentsInChildren<AudioSource>();
			if (audioSources != null)
			{
				for (int i = 0; i < audioSources.Length; ++i)
					audioSources[i].Pause();
			}
		}

		mPauseSound = true;
	}

	public virtual void ResumeSound()
	{
		if (!mPauseSound)
			return;

		if (mSoundParent)
		{
			AudioSource[] audioSources = mSoundParent.GetComponents<AudioSource>();
			if (audioSources != null)
			{
				// Calls Play on every source found, whether or not PauseSound paused it.
				for (int i = 0; i < audioSources.Length; ++i)
					audioSources[i].Play();
			}

			audioSources = mSoundParent.GetComponentsInChildren<AudioSource>();
			if (audioSources != null)
			{
				for (int i = 0; i < audioSources.Length; ++i)
					audioSources[i].Play();
			}
		}

		mPauseSound = false;
	}

	public virtual void PauseGuiSound()
	{
		if (mPauseGuiSound)
			return;

		if (mGuiSoundParent)
		{
			AudioSource[] audioSources = mGuiSoundParent.GetComponents<AudioSource>();
			if (audioSources != null)
			{
				for (int i = 0; i < audioSources.Length; ++i)
					audioSources[i].Pause();
			}
		}

		mPauseGuiSound = true;
	}

	public virtual void ResumeGuiSound()
	{
		if (!mPauseGuiSound)
			return;

		if (mGuiSoundParent)
		{
			// GUI sources sit on the parent itself, so GetComponents covers them.
			AudioSource[] audioSources = mGuiSoundParent.GetComponents<AudioSource>();
			if (audioSources != null)
			{
				for (int i = 0; i < audioSources.Length; ++i)
					audioSources[i].Play();
			}
		}

		mPauseGuiSound = false;
	}
	#endregion

	#region Main

	public SoundManager()
	{
		// Clips are loaded before the parents exist. Every construction makes a new pair of
		// parents, which stay roots until OnChangeSceneListener.
		Initialize();

		mVolume = 1.0f;
		mBlock = false;

		mSoundParent = new GameObject("SoundParent");
		UnityEngine.Object.DontDestroyOnLoad(mSoundParent);

		mGuiSoundParent = new GameObject("GuiSoundParent");
		UnityEngine.Object.DontDestroyOnLoad(mGuiSoundParent);

		mPauseGuiSound = false;
	}

	/// <summary>
	/// Empty; it has no effect when called.
	/// </summary>
	public virtual void Main()
	{
	}
	#endregion
}
