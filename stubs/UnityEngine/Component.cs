// Stands in for the Unity engine: Component, Behaviour (enabled) and MonoBehaviour.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGo;
		internal bool mAwoken, mStarted, mOnEnabled;

		public GameObject gameObject { get { return mGo; } }
		public Transform transform { get { return mGo?.transform; } }
		public override string name { get { return mGo != null ? mGo.name : base.name; } set { if (mGo != null) mGo.name = value; else base.name = value; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public Component GetComponent(Type type) { return mGo.GetComponent(type); }
		public T GetComponent<T>() { return mGo.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return mGo.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return mGo.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return mGo.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;
		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (mGo != null) { if (value) EngineHost.Wake(mGo); else EngineHost.Sleep(this); }
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
	}
}
