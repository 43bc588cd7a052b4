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

	/// <summary>Forgets the game's singletons and managers of an earlier start in this process, then starts.</summary>
	public static string Boot(string data, int frames)
	{
		foreach (Type t in typeof(G).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly && !t.ContainsGenericParameters && (t == typeof(G) ? !f.FieldType.IsValueType : f.FieldType == t))
					f.SetValue(null, null);
		typeof(Singleton<CheckInManager>).GetField("mInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		Program.Start(data);
		Program.Frames(frames);
		return data;
	}
}
