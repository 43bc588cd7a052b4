using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>Starts the game through the host, afresh, with its own save folder.</summary>
public static class GameStart
{
	public static string Boot(int frames = 30)
	{
		return Boot(NewDataDir(), frames);
	}

	public static string NewDataDir()
	{
		string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		return data;
	}

	/// <summary>Starts afresh on a save folder.</summary>
	public static string Boot(string data, int frames)
	{
		Reset();
		Program.Start(data);
		ToTitle();
		Program.Frames(frames);
		return data;
	}

	/// <summary>Runs frames until the logo has handed over to the title page.</summary>
	public static void ToTitle()
	{
		for (int i = 0; i < 1000 && !Program.VisiblePages().Exists(p => p is UipFirstMain); i++) Program.Frames(1);
	}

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
