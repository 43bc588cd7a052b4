// Stands in for the Unity engine: the base of every engine object (names, destruction, copies).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string mName = "";
		internal bool mDestroyed, mDying;
		public virtual string name { get { return mName; } set { mName = value; } }
		public HideFlags hideFlags { get; set; }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.mDestroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object x ? this == x : o == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj, float t = 0f) { if (obj) EngineHost.sDestroyQueue.Add((obj, Time.time + t)); }
		/// <summary>
		/// allowDestroyingAssets is ignored here; Unity refuses to destroy an asset unless it is
		/// true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets = false) { EngineHost.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.transform.root.gameObject.mKeep = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in EngineHost.sObjects.ToArray())
			{
				if (!go || !go.mActive) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.mComps) if (c && type.IsInstanceOfType(c)) found.Add(c);
			}
			var arr = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(arr);
			return arr;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			Transform t = (o as GameObject)?.transform ?? (o as Component)?.transform;
			if (t) { t.position = position; t.rotation = rotation; }
			return o;
		}

		public static Object Instantiate(Object original)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				// Anything other than a game object or component gets a shallow memberwise copy
				// here, so its reference fields, such as a Material's property table, stay shared
				// with the original; Unity's copy is independent of it.
				Object copy = (Object)sClone.Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component, Component)>();
			EngineHost.sSuspend++;
			GameObject root;
			try { root = CloneTree(srcGo, null, map, pairs); }
			finally { EngineHost.sSuspend--; }
			foreach (var (s, d) in pairs) CopyFields(s, d, map);
			root.name = srcGo.name + "(Clone)";
			root.transform.localPosition = srcGo.transform.position;
			root.transform.localRotation = srcGo.transform.rotation;
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) EngineHost.Wake(t.gameObject);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var go = new GameObject(src.name);
			go.mActive = src.mActive; go.tag = src.tag; go.layer = src.layer; go.hideFlags = src.hideFlags;
			Transform st = src.transform, t = go.transform;
			t.SetParent(parent, false);
			t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
			map[src] = go; map[st] = t;
			foreach (Component c in src.mComps)
			{
				if (c is Transform || !c) continue;
				Component n = go.AddComponent(c.GetType());
				if (c is Behaviour b) ((Behaviour)n).mEnabled = b.mEnabled;
				map[c] = n; pairs.Add((c, n));
			}
			foreach (Transform ch in st.Children()) CloneTree(ch.gameObject, t, map, pairs);
			return go;
		}

		static readonly MethodInfo sClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		// Unity copies a script's serialized fields (public ones here); the engine's own components copy all their fields.
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (t.Assembly == typeof(Object).Assembly || src is not Component || EngineHost.IsSerialized(f) && EngineHost.IsSerializedType(f.FieldType))
						f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out object m)) return m;
			if (v is Object) return v;
			if (v is Array a)
			{
				var n = (Array)a.Clone();
				map[v] = n;
				for (int i = 0; i < n.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if (!EngineHost.IsSerializableClass(v.GetType())) return v;
			object c = sClone.Invoke(v, null);
			map[v] = c;
			CopyFields(v, c, map);
			return c;
		}
	}
}
