using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static GameStart;

/// <summary>The logo, a replay ghost, the debug tools and the load-time test scenes, each from the start.</summary>
public class MiscTests
{
	/// <summary>A fresh game each test: the managers and singletons are static, so they are dropped for the core to make anew.</summary>
	public MiscTests() { Reset(); }

	static StringWriter sLog;

	/// <summary>Runs the game with the console captured; returns what it printed.</summary>
	static string Logged(Action run)
	{
		sLog = new StringWriter();
		TextWriter old = Console.Out;
		Console.SetOut(sLog);
		try { run(); }
		finally { Console.SetOut(old); }
		return sLog.ToString();
	}

	static UiPage Visible(string name)
	{
		return Program.VisiblePages().FirstOrDefault(p => p.GetType().Name == name);
	}

	[Fact]
	public void LogoFadesInThenHandsOverToTheMainMenu()
	{
		Program.Start(NewDataDir());
		Program.Frames(40);
		UiPage logo = Visible("UipLogoCGame");
		Assert.InRange(logo.GetAlpha(), 0.5f, 0.9f);
		Assert.Contains(EngineHost.Drawn, d => d.texture == "LogoCGame");
		Program.Frames(130);
		Assert.False(logo);
		Assert.IsType<GCStandaloneMain>(G.GameCtrlMgr.GetCurGameCtrl());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void StoredReplayRacesAsAGhostToItsEnd(bool stored)
	{
		string data = Save(Pref("PlayerInfoManager_IsFirstInGame", 0, "i"), Pref("GarageManager_Buy_Car_List", 12001), Pref("GarageManager_Own_Car_Count", 1, "i"));
		// Rep1: type, id, sample count, then per sample time, event, position, velocity, rotation.
		BinaryFileWriter rep = new BinaryFileWriter();
		rep.Open(Path.Combine(data, stored ? "Rep1" : "NotARep"));
		rep.WriteInt((int)ERepType.Race);
		rep.WriteInt(1);
		rep.WriteInt(2);
		foreach (float t in new[] { 0f, 2f })
		{
			rep.WriteSingle(t);
			rep.WriteInt((int)RepEventType.Motion);
			rep.WriteVector3(new Vector3(0, 0, 20 * t));
			rep.WriteVector3(new Vector3(0, 0, 20));
			rep.WriteQuaternion(Quaternion.identity);
		}
		rep.Close();
		Program.Start(data);
		ToTitle();
		Press("UipFirstMain.mBtn");
		Press("UipSignIn.mSkip", 60);
		Press("UipNewYearGiftBag.mCancelBtn");
		Press("UipDefaultBackGround.mQuickPlayBtn");
		Program.Press("UipQuickMatch.mBtnChanllenge");
		// The ghost is the one car made from a low prefab; it starts at the start signal.
		GameObject ghost = null;
		Until(() => ghost = GameObject.Find("Car12001_Low(Clone)"));
		Assert.IsType<GCNormalSpeed>(G.GameCtrlMgr.GetCurGameCtrl());
		Assert.Equal(stored, (bool)ghost);
		if (!stored) return;
		Program.Frames(50);
		Assert.Equal(20f, ghost.transform.position.z, 1f);
		Program.Frames(100);
		Assert.Equal(new Vector3(0, 0, 40), ghost.transform.position);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void FpsDisplayFollowsTheCoreSetting(bool show)
	{
		Scenes.CoreSettings["ShowFPS"] = show;
		try { Program.Start(NewDataDir()); Program.Frames(110); }
		finally { Scenes.CoreSettings.Remove("ShowFPS"); }
		Assert.Equal(show, EngineHost.Drawn.Any(d => d.text != null && d.text.StartsWith("50.00 | ")));
	}

	[Fact]
	public void StalledMainThreadIsReported()
	{
		Scenes.CoreSettings["MainThreadMonitor"] = true;
		string log = Logged(() =>
		{
			try { Program.Start(NewDataDir()); Program.Frames(60); }
			finally { Scenes.CoreSettings.Remove("MainThreadMonitor"); }
			// No frame runs now, so no heartbeat: the watchdog's limit is 10 s, checked every 5 s.
			Stopwatch clock = Stopwatch.StartNew();
			for (bool seen = false; !seen && clock.ElapsedMilliseconds < 20000; Thread.Sleep(100))
				lock (Console.Out) seen = sLog.ToString().Contains("Thread Name:Main thread");
			Application.Quit();
		});
		Assert.Contains("Thread Name:Main thread", log);
	}

	[Fact]
	public void EachTestSceneLogsItsLoadTimeAndReturns()
	{
		string log = Logged(() =>
		{
			Program.Start(NewDataDir());
			EngineHost.Reset();
			EngineHost.LoadFirstScene("TestMainMenu");
			Program.Frames(2);
			for (int i = 0; i < 8; i++)
			{
				Program.Click(100 + i % 2 * 100, 75 + i / 2 * 60);
				Assert.Contains(EngineHost.Drawn, d => d.text == "return");
				Program.Click(150, 150);
				Assert.Contains(EngineHost.Drawn, d => d.text == "Uipage 1");
			}
		});
		// Uipage 1 and 2 both log "Load 1"; each scene loads in one frame.
		string[] lines = log.Split('\n').Where(l => l.Contains(": 0.0")).Select(l => l.Substring(0, l.IndexOf(':'))).ToArray();
		Assert.Equal(new[] { "Load 1", "Load 1", "BoyCarftPet 1", "BoyCarftPet 2", "Sound 1", "Sound 2", "CommonEffect 1", "CommonEffect 2" }, lines);
	}
}
