// Stands in for the Unity engine: Resources (text files, prefab JSON files, blank placeholders for other assets) and TextAsset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> sCache = new Dictionary<string, Object>();
		static readonly string[] sTextExt = { "", ".txt", ".csv", ".bytes" };

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path.ToLowerInvariant() + "|" + systemTypeInstance.FullName;
			if (sCache.TryGetValue(key, out Object o) && o) return o;
			// In this stub a GameObject or Texture2D request whose path has no file still gives a
			// new blank object named after the last path segment, and it is cached like a real
			// asset; Unity's Resources.Load gives null when no asset is found.
			o = LoadNew(path, systemTypeInstance);
			if (o) sCache[key] = o;
			return o;
		}

		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			var l = new List<Object>();
			string dir = FindPath(path, false);
			if (dir == null) return l.ToArray();
			string[] files = Directory.GetFiles(dir);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string f in files)
			{
				string n = Path.GetFileName(f);
				bool prefab = n.EndsWith(".prefab.json", StringComparison.OrdinalIgnoreCase);
				if (!systemTypeInstance.IsAssignableFrom(prefab ? typeof(GameObject) : typeof(TextAsset))) continue;
				l.Add(prefab ? Load(path.TrimEnd('/') + "/" + n.Substring(0, n.Length - 12), typeof(GameObject)) : Text(f));
			}
			return l.ToArray();
		}

		static Object LoadNew(string path, Type type)
		{
			string f;
			if (type.IsAssignableFrom(typeof(GameObject)) && (f = FindPath(path + ".prefab.json", true)) != null) return new PrefabReader().Read(f);
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				foreach (string ext in sTextExt) if ((f = FindPath(path + ext, true)) != null) return Text(f);
				if (type == typeof(TextAsset)) return null;
			}
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Object o;
			if (type == typeof(GameObject))
			{
				EngineHost.sLoadingAsset = true;
				try { o = new GameObject(name); }
				finally { EngineHost.sLoadingAsset = false; }
			}
			else if (type != typeof(Object) && type.IsAssignableFrom(typeof(Texture2D))) o = new Texture2D(4, 4);
			else
			{
				try { o = (Object)Activator.CreateInstance(type, true); }
				catch (MissingMethodException) { o = (Object)RuntimeHelpers.GetUninitializedObject(type); }
			}
			o.name = name;
			return o;
		}

		static TextAsset Text(string file)
		{
			string n = Path.GetFileName(file);
			int dot = n.IndexOf('.');
			// The name is cut at the first dot, so data.v2.txt is named data here, where Unity,
			// which drops only the extension, names the asset data.v2.
			return new TextAsset { text = File.ReadAllText(file), name = dot > 0 ? n.Substring(0, dot) : n };
		}

		// Unity's resource paths ignore case; the file system here may not.
		static string FindPath(string rel, bool file)
		{
			string p = Path.Combine(EngineHost.ResourcesPath, rel);
			if (file ? File.Exists(p) : Directory.Exists(p)) return p;
			string cur = EngineHost.ResourcesPath;
			string[] parts = rel.Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < parts.Length; i++)
			{
				if (!Directory.Exists(cur)) return null;
				string match = null;
				foreach (string e in file && i == parts.Length - 1 ? Directory.GetFiles(cur) : Directory.GetDirectories(cur))
					if (string.Equals(Path.GetFileName(e), parts[i], StringComparison.OrdinalIgnoreCase)) { match = e; break; }
				if (match == null) return null;
				cur = match;
			}
			return cur;
		}

		// Builds an inactive template (not in any scene) from a prefab JSON file.
		class PrefabReader
		{
			readonly List<Action> mFix = new List<Action>();
			GameObject mRoot;

			public GameObject Read(string file)
			{
				var opts = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), opts))
				{
					EngineHost.sLoadingAsset = true;
					try { Build(doc.RootElement, null, Path.GetFileName(file).Replace(".prefab.json", "")); }
					finally { EngineHost.sLoadingAsset = false; }
				}
				foreach (Action a in mFix) a();
				return mRoot;
			}

			void Build(JsonElement e, Transform parent, string defaultName)
			{
				var go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : defaultName);
				if (mRoot == null) mRoot = go;
				if (parent != null) go.transform.SetParent(parent, false);
				if (e.TryGetProperty("active", out JsonElement a)) go.mActive = a.GetBoolean();
				if (e.TryGetProperty("tag", out JsonElement t)) go.tag = t.GetString();
				if (e.TryGetProperty("layer", out JsonElement l)) go.layer = l.GetInt32();
				if (e.TryGetProperty("position", out JsonElement p)) Convert(p, typeof(Vector3), v => go.transform.localPosition = (Vector3)v);
				if (e.TryGetProperty("components", out JsonElement cs))
					foreach (JsonElement c in cs.EnumerateArray())
					{
						string typeName = c.GetProperty("type").GetString();
						Type type = EngineHost.FindType(typeName);
						if (type == null) { Debug.LogWarning("Prefab " + go.name + ": no component class " + typeName); continue; }
						Component comp = type == typeof(Transform) ? go.transform : go.AddComponent(type);
						if (c.TryGetProperty("fields", out JsonElement fs))
							foreach (JsonProperty f in fs.EnumerateObject()) SetMember(comp, f.Name, f.Value);
					}
				if (e.TryGetProperty("children", out JsonElement ch))
					foreach (JsonElement c in ch.EnumerateArray()) Build(c, go.transform, "GameObject");
			}

			void SetMember(object target, string name, JsonElement v)
			{
				const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (Type t = target.GetType(); t != null; t = t.BaseType)
				{
					FieldInfo f = t.GetField(name, all);
					if (f != null) { Convert(v, f.FieldType, x => f.SetValue(target, x)); return; }
					PropertyInfo p = t.GetProperty(name, all);
					if (p != null && p.CanWrite) { Convert(v, p.PropertyType, x => p.SetValue(target, x)); return; }
				}
				Debug.LogWarning("Prefab " + mRoot.name + ": " + target.GetType().Name + " has no member " + name);
			}

			void Convert(JsonElement v, Type t, Action<object> set)
			{
				if (v.ValueKind == JsonValueKind.Null) set(null);
				else if (t == typeof(string)) set(v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText());
				else if (t == typeof(bool)) set(v.GetBoolean());
				else if (t.IsEnum) set(v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString(), true) : Enum.ToObject(t, v.GetInt64()));
				else if (t.IsPrimitive) set(System.Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture));
				else if (typeof(Object).IsAssignableFrom(t) && v.ValueKind == JsonValueKind.String)
				{
					string s = v.GetString();
					if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) mFix.Add(() => set(Resolve(s, t)));
					else set(Resources.Load(s, t));
				}
				else if (t.IsArray)
				{
					Array arr = Array.CreateInstance(t.GetElementType(), v.GetArrayLength());
					int i = 0;
					foreach (JsonElement e in v.EnumerateArray()) { int k = i++; Convert(e, t.GetElementType(), x => arr.SetValue(x, k)); }
					set(arr);
				}
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				{
					var list = (IList)Activator.CreateInstance(t);
					Type et = t.GetGenericArguments()[0];
					foreach (JsonElement e in v.EnumerateArray())
					{
						int k = list.Add(et.IsValueType ? Activator.CreateInstance(et) : null);
						Convert(e, et, x => list[k] = x);
					}
					set(list);
				}
				else if (v.ValueKind == JsonValueKind.Array)
				{
					// Vector2/3, Color, Rect [x,y,w,h], RectOffset, a blank Texture2D [w,h]...: the constructor taking that many numbers.
					int len = v.GetArrayLength();
					foreach (ConstructorInfo c in t.GetConstructors())
					{
						ParameterInfo[] ps = c.GetParameters();
						if (ps.Length != len || !Array.TrueForAll(ps, q => q.ParameterType.IsPrimitive)) continue;
						var args = new object[len];
						int i = 0;
						foreach (JsonElement e in v.EnumerateArray()) { args[i] = System.Convert.ChangeType(e.GetDouble(), ps[i].ParameterType, CultureInfo.InvariantCulture); i++; }
						set(c.Invoke(args));
						return;
					}
					Debug.LogWarning("Prefab " + mRoot.name + ": cannot make a " + t.Name + " from " + v.GetRawText());
				}
				else
				{
					object o = Activator.CreateInstance(t, true);
					if (!t.IsValueType) EngineHost.FillDefaults(o, 0);
					foreach (JsonProperty p in v.EnumerateObject()) SetMember(o, p.Name, p.Value);
					set(o);
				}
			}

			Object Resolve(string path, Type t)
			{
				string rest = path.Trim('/');
				if (rest == mRoot.name) rest = "";
				else if (rest.StartsWith(mRoot.name + "/")) rest = rest.Substring(mRoot.name.Length + 1);
				Transform tr = rest == "" ? mRoot.transform : mRoot.transform.Find(rest);
				if (tr == null) { Debug.LogWarning("Prefab " + mRoot.name + ": no object at " + path); return null; }
				return t == typeof(GameObject) ? tr.gameObject : tr.GetComponent(t);
			}
		}
	}
}
