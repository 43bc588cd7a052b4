/*
 * Fades the attached AudioSource in from silence to 0.8 times G.MusicMax over 3.5 seconds, then
 * disables itself.
 */
using UnityEngine;

public class MusicFadeBehaviour : MonoBehaviour {
	private float mFadeTime;
	private float mTimePass;
	
	public MusicFadeBehaviour(){
		mFadeTime = 3.5f;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		mTimePass += Time.deltaTime;
		if ( mTimePass > mFadeTime ){
			this.enabled = false;
		}
		if (this.audio){
			this.audio.volume = Mathf.Lerp(0,BgMusicPlayerManager.MUSIC_VOLUME *G.MusicMax,mTimePass / mFadeTime);
		}
	}
}
