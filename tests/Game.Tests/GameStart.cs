using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

/// <summary>Starts the game through the host, afresh, with its own save folder; and the taps and looks the tests share.</summary>
public static class GameStart
{
	/// <summary>A player past the tutorial, the new year gift bag no longer offered.</summary>
	public static readonly string NotFirst = Pref("PlayerInfoManager_IsFirstInGame", 0, "i") + "," + Pref("Spring_Bag", 0, "i");

	/// <summary>A PlayerPrefs file entry; kind "s" string, "i" int, "f" float.</summary>
	public static string Pref(string key, object value, string kind = "s") { return "\"" + key + "\":[\"" + kind + "\",\"" + value + "\"]"; }

	public static string NewDataDir()
	{
		string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		return data;
	}

	/// <summary>A new save folder holding these PlayerPrefs entries.</summary>
	public static string Save(params string[] prefs)
	{
		string data = NewDataDir();
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"), "{" + string.Join(",", prefs) + "}");
		return data;
	}

	/// <summary>Starts afresh on a save holding these PlayerPrefs entries; runs to the title page.</summary>
	public static string Start(params string[] prefs) { return Boot(Save(prefs)); }

	/// <summary>Starts afresh on a save, then taps past the title and the sign-in.</summary>
	public static void ToHub(params string[] prefs)
	{
		Start(prefs);
		Press("UipFirstMain.mBtn");
		Press("UipSignIn.mSkip");
	}

	/// <summary>Starts afresh on a save folder; runs to the title page.</summary>
	public static string Boot(string data)
	{
		Reset();
		Program.Start(data);
		ToTitle();
		Program.Frames(60);
		return data;
	}

	/// <summary>Runs frames until the logo has handed over to the title page.</summary>
	public static void ToTitle() { Until(() => Program.VisiblePages().Exists(p => p is UipFirstMain)); }

	/// <summary>Runs frames (at most 1000, sleeping ms after each) until done holds; says whether it does.</summary>
	public static bool Until(Func<bool> done, int ms = 0)
	{
		for (int i = 0; i < 1000 && !done(); i++)
		{
			Program.Frames(1);
			Thread.Sleep(ms);
		}
		return done();
	}

	public static void Press(string control, int frames = 30)
	{
		Program.Press(control);
		Program.Frames(frames);
	}

	public static bool Shown(string page) { return Program.VisiblePages().Exists(p => p.GetType().Name == page); }
	public static T Page<T>() where T : UiPage { return (T)G.UiMgr.GetUiPage(typeof(T)); }
	public static uint Money() { return WalletManager.Instance().GetCurrMoney(); }

	/// <summary>Forgets the game's singletons and managers of an earlier start in this process.</summary>
	public static void Reset()
	{
		foreach (Type t in typeof(G).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly && !t.ContainsGenericParameters && (t == typeof(G) ? !f.FieldType.IsValueType : f.FieldType == t))
					f.SetValue(null, null);
		typeof(Singleton<CheckInManager>).GetField("mInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		NetworkManager.SetGSAddr(null);
	}
}
