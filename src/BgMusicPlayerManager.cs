/*
 * Owns the single background music player, which is rebuilt on every scene change. OnChangeScene
 * drops the old Sound and its GameObject. It then makes a new child of the main camera carrying a
 * MusicFadeBehaviour, and wraps it in a Sound from G.SoundMgr. Play, Stop and SetVolume
 * dereference the player without a check, so OnChangeScene must have succeeded first.
 */
using UnityEngine;

public class BgMusicPlayerManager {
	public const float MUSIC_VOLUME = 0.8f;
	
	private readonly string PLAYER_OBJECT_NAME;
	private GameObject mMusicObject = null;
	private Sound mMusicPlayer = null;
	
	public BgMusicPlayerManager(){
		PLAYER_OBJECT_NAME = "BackgroundMusicPlayer";
	}
	
	/** 每次切换场景时调用 */
	public virtual void OnChangeScene(){
		if (mMusicPlayer != null){
			// Sound.Delete removes only the AudioSource here, because a Sound built on a supplied
			// object does not own it. That is why the object is destroyed separately below.
			mMusicPlayer.Delete();
			mMusicPlayer = null;
		}
		if (mMusicObject){
			Object.Destroy(mMusicObject);
			mMusicObject = null;
		}
		Camera mainCam = Camera.main;
		if (mainCam && mainCam.GetComponent<AudioListener>()){
			mMusicObject = new GameObject(PLAYER_OBJECT_NAME);
			mMusicObject.transform.parent = Camera.main.transform;
			mMusicObject.transform.localPosition = Vector3.zero;
			mMusicObject.transform.localRotation = Quaternion.identity;
			mMusicObject.transform.localScale = Vector3.one;
			mMusicObject.AddComponent<MusicFadeBehaviour>();
		}
		else
			Debug.LogError("Can't create music from Main Camera!!!!");
		
		if (mMusicPlayer == null && mMusicObject){
			// CreateSound returns null unless SoundManager has an AudioListener, which only its
			// OnChangeSceneListener sets.
			mMusicPlayer = G.SoundMgr.CreateSound(mMusicObject);
			SetVolume(G.MusicMax);
		}
	}
	
	public virtual void Play(ESndBgMusic type){
		mMusicPlayer.PlayLoop(type);
	}
	public virtual void Continue(){
		if (mMusicPlayer != null && !mMusicPlayer.IsPlaying()){
			mMusicPlayer.ContinuePlay();
		}
	}
	public virtual void Stop(){ 
		mMusicPlayer.Stop();
	}
	/// <summary>
	/// The volume is scaled by MUSIC_VOLUME; for example, 1.0 becomes 0.8.
	/// </summary>
	public virtual void SetVolume(float volume) { mMusicPlayer.SetVolume(MUSIC_VOLUME * volume); }
}
