// Stands in for the Unity engine: audio clips, sources and the listener keep their settings and play state; no sound.
namespace UnityEngine;

public class AudioClip : Object {
	public float length { get; internal set; }
}

public class AudioListener : Behaviour {
	public static float volume { get; set; } = 1f;
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public float volume = 1f, pitch = 1f, dopplerLevel = 1f, spread, minDistance = 1f, maxDistance = 500f;
	public bool loop, mute, playOnAwake = true, bypassEffects;
	public int priority = 128;
	public AudioRolloffMode rolloffMode;
	public AudioVelocityUpdateMode velocityUpdateMode;
	bool mPlaying;
	float mStart, mPausedAt;

	/// <summary>Playing from Play until Stop, Pause, or the clip's end (a looping clip never ends).</summary>
	public bool isPlaying => mPlaying && clip && (loop || Time.time - mStart < clip.length);
	/// <summary>Starts the clip, or resumes it where Pause left it.</summary>
	public void Play() { mStart = Time.time - mPausedAt; mPausedAt = 0; mPlaying = true; }
	public void Pause() { if (mPlaying) mPausedAt = Time.time - mStart; mPlaying = false; }
	public void Stop() { mPlaying = false; mPausedAt = 0; }
	public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
}
