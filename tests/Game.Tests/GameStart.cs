using System;
using System.IO;
using UnityEngine;

/// <summary>Starts the game through the host, afresh, with its own save folder.</summary>
public static class GameStart
{
	public static string Boot(int frames = 30)
	{
		string data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Program.Start(data);
		Program.Frames(frames);
		return data;
	}
}
