/*
 * Wraps one AudioSource added to a given GameObject. InitSound must run before any play call,
 * since those dereference mSource. Play and PlayLoop set the clip and loop flag, but start it only
 * when SoundManager is enabled. Delete and AutoDelete remove either just the component or the
 * whole object, depending on mNeedDelObject, which SoundManager sets when it created the object
 * itself.
 */
using UnityEngine;

public class Sound {
	private readonly string SOUND_OBJ_NAME;
	/// <summary>
	/// True when this Sound owns mSoundObj and should destroy it with the sound.
	/// </summary>
	private bool mNeedDelObject;
	private GameObject mSoundObj;
	private AudioSource mSource;		// 载体
	private bool mPauseByGame;			// 受游戏影响暂停（如出现登陆对话框等情况）
	
	public Sound(){
		SOUND_OBJ_NAME = "GameSoundObject";
		mPauseByGame = true;
	}
	
	public virtual void InitSound(GameObject gameObj)
	{
		mSoundObj = gameObj;
		// Each call adds a further AudioSource, so one GameObject can hold several.
		mSource = mSoundObj.AddComponent<AudioSource>();
		mSource.volume = 1f * G.SoundMax;			// 音量
		mSource.mute = false;				// 静音
		mSource.playOnAwake = false;		// 是否开始时自动播放
		mSource.bypassEffects = false;		// 是否starteffect
		mSource.velocityUpdateMode = AudioVelocityUpdateMode.Dynamic;	// velocity的更新方式
		
		// 不开启多普勒效果 
		mSource.dopplerLevel = 0;			// doppler效果的等级
		mSource.spread = 0;					// 立体声的扩散角度
		mSource.rolloffMode = AudioRolloffMode.Linear;	// 声音衰减随着距离的增加的方式
		mSource.priority = 256;		// 优先度：0至256，值越小，优先度越高
	}
	
	
	public virtual void SetNeedDelObj(bool del) { mNeedDelObject = del; }
	/// <summary>
	/// Schedules destruction once the clip's length has passed, so a one-shot cleans up after it
	/// finishes; a clip must already be set.
	/// </summary>
	public virtual void AutoDelete()
	{
		if (!mNeedDelObject){
			if (mSource)
				Object.Destroy(mSource,mSource.clip.length);
		}
		else{
			if (mSoundObj && mSource && mSource.clip)
				Object.Destroy(mSoundObj,mSource.clip.length);
		}
	}

	#region 默认player的操作
	public virtual void Delete()
	{
		// 先删除组件、再删除父物体
		if (mSource){
			Object.Destroy(mSource);
			mSource = null;
		}
		if (mNeedDelObject && mSoundObj){
			Object.Destroy(mSoundObj);
		}
		// Cleared even when the object is not owned, so this Sound no longer touches it.
		mSoundObj = null;
	}
	public virtual void SetPauseByGame(bool pause) { mPauseByGame = pause; }
	public virtual bool IsPlaying() { return mSource && mSource.isPlaying;}
	
	public virtual void Play(ESndGameSound type){ Play(SoundManager.GetGameSound(type)); }
	public virtual void Play(ESndBgMusic type){ Play(SoundManager.GetBgMusic(type)); }
	public virtual void Play(AudioClip clip)
	{
		mSource.clip = clip;
		mSource.loop = false;
		if (SoundManager.IsEnable())
			mSource.Play();
	}
	public virtual void PlayLoop(ESndGameSound type){ PlayLoop(SoundManager.GetGameSound(type));}
	public virtual void PlayLoop(ESndBgMusic type){ PlayLoop(SoundManager.GetBgMusic(type));}
	public virtual void PlayLoop(AudioClip clip)
	{
		mSource.clip = clip;
		mSource.loop = true;
		if (SoundManager.IsEnable())
			mSource.Play();
	}
	public virtual void Pause() { if (mSource) mSource.Pause(); }
	public virtual void Play() {
		if ( mSource && SoundManager.IsEnable() )
			mSource.Play(); 
	}
	/// <summary>
	/// Calls Play only when nothing is playing, so a running track is not restarted from the top.
	/// </summary>
	public virtual void ContinuePlay(){
		if ( mSource && !mSource.isPlaying && SoundManager.IsEnable() ){
			mSource.Play();
		}
	}
	public virtual void Stop() { if (mSource) mSource.Stop(); }
	public virtual void SetVolume(float val) { if (mSource) mSource.volume = val; }
	public virtual void SetPitch(float val) { if (mSource) mSource.pitch = val; }
	
	/* 声音强度（权重）在均匀分布时是不准确的
	 * 需要公式 : I = 4*PI*R*R; 转化为R = Log2(I/W /4/PI) * r;
	 * I是声音强度， W是声音权重， R是建议的最小距离
	 * r只在W取4PI是才为1， 还受到音响参数的影响
	 * 这里因没有特殊要求，干脆不换算了*/
	public virtual void SetMinDistance(float minDistance) { if (mSource) mSource.minDistance = minDistance; }
	public virtual void SetMaxDistance(float maxDistance) { if (mSource) mSource.maxDistance = maxDistance; }
	#endregion
}
