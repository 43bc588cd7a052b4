// Stands in for the Unity engine: Animation components hold named clips and a play state; nothing is animated.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class TrackedReference {
	public static implicit operator bool(TrackedReference exists) => (object)exists != null;
}

public class AnimationState : TrackedReference {
	public string name;
}

public class Animation : Behaviour {
	/// <summary>The names of the clips this component holds (Unity's serialized field name); none by default.</summary>
	string[] m_Animations = new string[0];
	readonly Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();
	string mPlaying;

	/// <summary>The state of the named clip, or null when the component has no such clip.</summary>
	public AnimationState this[string name] {
		get {
			if (name == null || Array.IndexOf(m_Animations ?? new string[0], name) < 0) return null;
			if (!mStates.TryGetValue(name, out AnimationState s)) mStates[name] = s = new AnimationState { name = name };
			return s;
		}
	}
	public bool isPlaying => mPlaying != null;
	public bool IsPlaying(string name) => name != null && mPlaying == name;
	/// <summary>Plays the default (first) clip; false when there is none.</summary>
	public bool Play() => Play(m_Animations != null && m_Animations.Length > 0 ? m_Animations[0] : null);
	public bool Play(string animation) { if (!this[animation]) return false; mPlaying = animation; return true; }
	public void CrossFade(string animation) => Play(animation);
	public void CrossFade(string animation, float fadeLength) => Play(animation);
	public void Stop() { mPlaying = null; }
	public void Stop(string name) { if (mPlaying == name) mPlaying = null; }
}
