// Stands in for the Unity engine: GameObject with its components, 3.x-style active flag, tags and lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> mComps = new List<Component>();
		internal bool mActive = true, mKeep, mAsset;
		Transform mTransform;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			mAsset = EngineHost.sLoadingAsset;
			mTransform = new Transform { mGo = this };
			mComps.Add(mTransform);
			if (!mAsset) EngineHost.sObjects.Add(this);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public bool active
		{
			get { return mActive; }
			set
			{
				if (mActive == value) return;
				mActive = value;
				if (value) EngineHost.Wake(this);
				else EngineHost.Sleep(this);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform t in transform.Children()) t.gameObject.SetActiveRecursively(state);
		}

		public Component AddComponent(Type componentType)
		{
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.mGo = this;
			mComps.Add(c);
			EngineHost.FillDefaults(c, 0);
			EngineHost.Wake(this);
			return c;
		}
		public Component AddComponent(string className) { return AddComponent(EngineHost.FindType(className)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComps) if (c && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in mComps) if (c && c.GetType().Name == type) return c;
			return null;
		}
		public T GetComponent<T>()
		{
			foreach (Component c in mComps) if (c && c is T x) return x;
			return default(T);
		}
		public T[] GetComponents<T>()
		{
			var l = new List<T>();
			foreach (Component c in mComps) if (c && c is T x) l.Add(x);
			return l.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var l = new List<T>();
			Collect(this, includeInactive, l);
			return l.ToArray();
		}
		static void Collect<T>(GameObject go, bool inactive, List<T> l)
		{
			if (inactive || go.mActive)
				foreach (Component c in go.mComps) if (c && c is T x) l.Add(x);
			foreach (Transform t in go.transform.Children()) Collect(t.gameObject, inactive, l);
		}

		public void SendMessage(string methodName) { EngineHost.SendMessage(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { EngineHost.SendMessage(this, methodName, value, true); }

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject go in EngineHost.sObjects)
					if (go && go.transform.parent == null && go.name == parts[0])
					{
						Transform t = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
						if (t && t.gameObject.mActive) return t.gameObject;
					}
				return null;
			}
			foreach (GameObject go in EngineHost.sObjects) if (go && go.mActive && go.name == name) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>
		/// The tag is not checked against defined tags, so an unknown tag gives an empty array here
		/// and null from FindWithTag, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var l = new List<GameObject>();
			foreach (GameObject go in EngineHost.sObjects) if (go && go.mActive && go.tag == tag) l.Add(go);
			return l.ToArray();
		}
	}
}
