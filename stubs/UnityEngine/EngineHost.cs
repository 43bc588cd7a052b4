// Stands in for the Unity engine: the player loop the host drives (scenes, frames, lifecycle messages, destruction).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public struct DrawRecord { public Rect rect; public string text; public string texture; }

	public static class EngineHost
	{
		public static Func<string, bool> SceneBuilder;
		public static Func<string, bool> SceneKnown;
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-standin-data");
		public static bool QuitRequested;
		public static List<DrawRecord> Drawn = new List<DrawRecord>();

		internal static List<GameObject> sObjects = new List<GameObject>();
		internal static List<(Object obj, float due)> sDestroyQueue = new List<(Object, float)>();
		internal static int sSuspend;
		internal static bool sLoadingAsset;
		internal static string sPendingLevel;
		internal static List<AsyncOperation> sPendingOps = new List<AsyncOperation>();
		static readonly Dictionary<string, int> sLevelIndex = new Dictionary<string, int>();
		static readonly Dictionary<(Type, string, Type), MethodInfo> sMethods = new Dictionary<(Type, string, Type), MethodInfo>();
		static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();

		public static void LoadFirstScene(string name)
		{
			LevelIndex(name);
			Build(name);
		}

		public static void Frame()
		{
			if (sPendingLevel != null) LoadPending();
			Time.sFrameCount++;
			for (bool again = true; again;)
			{
				again = false;
				foreach (Component c in Live())
					if (c.mAwoken && !c.mStarted && IsLive(c)) { c.mStarted = again = true; Call(c, "Start", null, false); }
			}
			// FixedUpdate runs exactly once per frame while timeScale is above zero, whereas Unity
			// runs it as many times as fixed steps fit into the elapsed time, which can be zero or
			// several.
			if (Time.timeScale > 0f) CallAll("FixedUpdate");
			CallAll("Update");
			CallAll("LateUpdate");
			foreach (var (type, pos) in Input.sGuiEvents.ToArray()) GuiPass(type, pos);
			Input.sGuiEvents.Clear();
			GuiPass(EventType.Layout, Input.GuiMouse());
			Drawn.Clear();
			GuiPass(EventType.Repaint, Input.GuiMouse());
			for (bool again = true; again;)
			{
				again = false;
				foreach (var d in sDestroyQueue.ToArray())
					if (d.due <= Time.time) { sDestroyQueue.Remove(d); DestroyNow(d.obj); again = true; }
			}
			Input.EndFrame();
			Time.sTime += Time.deltaTime;
			Time.sRealtime += Time.fixedDeltaTime;
		}

		public static void Reset()
		{
			foreach (GameObject go in sObjects) { go.mDestroyed = true; foreach (Component c in go.mComps) c.mDestroyed = true; }
			sObjects.Clear(); sDestroyQueue.Clear(); sPendingOps.Clear(); sLevelIndex.Clear(); Drawn.Clear();
			sPendingLevel = null; sSuspend = 0; QuitRequested = false;
			Time.Reset(); Input.Reset(); Resources.sCache.Clear(); PlayerPrefs.sPrefs = null;
			Screen.width = 800; Screen.height = 480;
		}

		static void GuiPass(EventType type, Vector2 mouse)
		{
			Event.current = new Event { type = type, mousePosition = mouse, button = 0 };
			CallAll("OnGUI");
		}

		static void LoadPending()
		{
			string name = sPendingLevel;
			sPendingLevel = null;
			if (SceneKnown != null && !SceneKnown(name)) { Debug.LogError("Level '" + name + "' (-1) couldn't be loaded"); return; }
			foreach (GameObject go in sObjects.ToArray()) if (go && go.transform.parent == null && !go.mKeep) DestroyNow(go);
			int index = LevelIndex(name);
			Build(name);
			foreach (Component c in Live()) if (IsLive(c)) Call(c, "OnLevelWasLoaded", index, true);
			foreach (AsyncOperation op in sPendingOps) op.isDone = true;
			sPendingOps.Clear();
		}

		static int LevelIndex(string name)
		{
			// Level numbers come from the order in which scenes are first loaded, starting at 0,
			// and not from a build list as in Unity, so OnLevelWasLoaded receives that load order.
			if (!sLevelIndex.TryGetValue(name, out int i)) sLevelIndex[name] = i = sLevelIndex.Count;
			return i;
		}

		static void Build(string name)
		{
			sSuspend++;
			bool ok;
			try { ok = SceneBuilder != null && SceneBuilder(name); }
			finally { sSuspend--; }
			if (!ok) Debug.LogError("Level '" + name + "' couldn't be built");
			foreach (GameObject go in sObjects.ToArray()) Wake(go);
		}

		internal static void Quit()
		{
			CallAll("OnApplicationQuit");
			QuitRequested = true;
		}

		// Awake (once) then OnEnable, component by component, for a live object.
		internal static void Wake(GameObject go)
		{
			if (sSuspend > 0 || !go || go.mAsset || !go.mActive) return;
			foreach (Component c in go.mComps.ToArray())
			{
				if (!c || !go.mActive) continue;
				if (!c.mAwoken) { c.mAwoken = true; Call(c, "Awake", null, false); }
				if (c && go.mActive && !c.mOnEnabled && (!(c is Behaviour b) || b.mEnabled)) { c.mOnEnabled = true; Call(c, "OnEnable", null, false); }
			}
		}
		internal static void Sleep(GameObject go) { foreach (Component c in go.mComps.ToArray()) Sleep(c); }
		internal static void Sleep(Component c)
		{
			if (c.mOnEnabled) { c.mOnEnabled = false; Call(c, "OnDisable", null, false); }
		}

		internal static void DestroyNow(Object o)
		{
			if (!o || o.mDying || o is Transform) return;
			o.mDying = true;
			if (o is GameObject go)
			{
				foreach (Transform t in go.transform.Children()) DestroyNow(t.gameObject);
				foreach (Component c in go.mComps.ToArray()) Kill(c);
				go.transform.SetParent(null, false);
				sObjects.Remove(go);
			}
			else if (o is Component c)
			{
				Kill(c);
				c.mGo?.mComps.Remove(c);
			}
			o.mDestroyed = true;
		}
		static void Kill(Component c)
		{
			Sleep(c);
			if (c.mAwoken) Call(c, "OnDestroy", null, false);
			c.mDestroyed = true;
		}

		internal static void SendMessage(GameObject go, string name, object arg, bool hasArg)
		{
			// A message that no component answers is dropped silently here, whereas Unity's
			// SendMessage by default requires a receiver and logs an error without one.
			foreach (Component c in go.mComps.ToArray()) if (c) Call(c, name, arg, hasArg);
		}

		static bool IsLive(Component c)
		{
			GameObject go = c.mGo;
			return c && go && go.mActive && !go.mAsset && (!(c is Behaviour b) || b.mEnabled);
		}
		static List<Component> Live()
		{
			var l = new List<Component>();
			foreach (GameObject go in sObjects) if (go && go.mActive) l.AddRange(go.mComps);
			return l;
		}
		static void CallAll(string name) { foreach (Component c in Live()) if (c.mAwoken && IsLive(c)) Call(c, name, null, false); }

		// Calls a message by name, at any access level; with an argument, a one-parameter method that takes it is preferred.
		internal static void Call(Component c, string name, object arg, bool hasArg)
		{
			Type argType = hasArg ? arg?.GetType() ?? typeof(object) : null;
			var key = (c.GetType(), name, argType);
			if (!sMethods.TryGetValue(key, out MethodInfo m)) sMethods[key] = m = FindMethod(c.GetType(), name, argType);
			if (m == null) return;
			// An exception thrown inside a message is printed to standard output with its inner
			// exception, instead of being logged to Unity's console, and the caller goes on either
			// way.
			try { m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Console.WriteLine("Exception in " + c.GetType().Name + "." + name + ": " + e.InnerException); }
		}
		static MethodInfo FindMethod(Type t, string name, Type argType)
		{
			MethodInfo none = null;
			for (; t != null && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 && none == null) none = m;
					if (argType != null && ps.Length == 1 && (ps[0].ParameterType.IsAssignableFrom(argType) || argType == typeof(object) && !ps[0].ParameterType.IsValueType)) return m;
				}
			return none;
		}

		internal static Type FindType(string name)
		{
			if (sTypes.TryGetValue(name, out Type t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				if ((t = a.GetType(name) ?? a.GetType("UnityEngine." + name)) != null) break;
			return sTypes[name] = t;
		}

		// Unity's serializer: public (or [SerializeField]) instance fields; [Serializable] classes and lists are filled when null.
		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) return false;
			if (f.IsPublic) return true;
			foreach (object a in f.GetCustomAttributes(false)) if (a.GetType().Name == "SerializeField") return true;
			return false;
		}
		internal static bool IsSerializedType(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializedType(t.GetElementType());
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsSerializableClass(t);
		}
		internal static bool IsSerializableClass(Type t)
		{
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return true;
			return t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
		}
		internal static void FillDefaults(object o, int depth)
		{
			if (depth > 6) return;
			for (Type t = o.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f) && IsSerializableClass(f.FieldType) && f.GetValue(o) == null && f.FieldType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
					{
						object v = Activator.CreateInstance(f.FieldType, true);
						FillDefaults(v, depth + 1);
						f.SetValue(o, v);
					}
		}
	}
}
