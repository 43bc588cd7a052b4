using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: plays the engine player's part. Boots the first scene, then runs frames and feeds input as
/// the commands of a script file (--script FILE) or of standard input say; prints the game's log as it goes.
///   frames N | key K down|up | tap K | click X Y | touch X Y down|up (a held finger) | tilt X Y Z | press Page.control
///   back | android Method [arg] | seed N (reseeds Random, which the game seeded from the clock) | screen | drawn | quit
/// X and Y are in the 800x480 layout, from the top left.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		TextReader input = Console.In;
		string data = Path.Combine(Directory.GetCurrentDirectory(), "host-data"), scene = "Boot";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--script") input = new StreamReader(args[++i]);
			else if (args[i] == "--data") data = args[++i];
			else if (args[i] == "--scene") scene = args[++i];
			else if (args[i] == "--set")
			{
				string[] kv = args[++i].Split('=', 2);
				Scenes.CoreSettings[kv[0]] = Scenes.CoreValue(kv[0], kv[1]);
				// The SelfTest platform answers its own orders as paid, so no start of ours picks it.
				if (HotBloodRacing.EPLATFORM_TYPE.SelfTest.Equals(Scenes.CoreSettings[kv[0]])) { Console.WriteLine("--set: the SelfTest platform is not for the start"); return 2; }
			}
		}
		Start(data, scene);
		string line;
		while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
		{
			if (!Run(line)) break;
		}
		return 0;
	}

	/// <summary>Starts on the boot scene, or on another the host knows (TestMainMenu, which nothing in the game loads).</summary>
	public static void Start(string dataPath, string scene = "Boot")
	{
		EngineHost.Reset();
		Directory.CreateDirectory(dataPath);
		EngineHost.PersistentDataPath = dataPath;
		EngineHost.SceneBuilder = Scenes.Build;
		EngineHost.SceneKnown = Scenes.Known;
		EngineHost.LoadFirstScene(scene);
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n && !EngineHost.QuitRequested; i++) EngineHost.Frame();
	}

	/// <summary>Runs one command line; false on quit.</summary>
	public static bool Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return true;
		Console.WriteLine("> " + line.Trim());
		switch (w[0])
		{
			case "frames": Frames(int.Parse(w[1])); break;
			case "key": Input.SetKey(Key(w[1]), w[2] == "down"); Frames(1); break;
			case "tap": Input.SetKey(Key(w[1]), true); Frames(1); Input.SetKey(Key(w[1]), false); Frames(1); break;
			case "click": Click(float.Parse(w[1]), float.Parse(w[2])); break;
			case "touch": Hold(float.Parse(w[1]), float.Parse(w[2]), w[3] == "down"); break;
			case "seed": UnityEngine.Random.seed = int.Parse(w[1]); break;
			case "tilt": Input.SetAcceleration(new Vector3(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3]))); Frames(1); break;
			case "press": Press(w[1]); break;
			case "back": AndroidDevice.Answer("OnSystemKeyPress", "BACK"); Frames(1); break;
			// Only the device stand-in answers an order (unpaid), so no script can make one paid.
			case "android" when w[1] == "OnBillingFinish": Console.WriteLine("android: OnBillingFinish is the billing's own answer, not a script's"); break;
			case "android": AndroidDevice.Answer(w[1], w.Length > 2 ? string.Join(" ", w, 2, w.Length - 2) : ""); Frames(1); break;
			case "screen": Console.Write(ScreenText()); break;
			case "drawn":
				foreach (DrawRecord d in EngineHost.Drawn) Console.WriteLine("  " + d.rect + " " + (d.text ?? d.texture));
				break;
			case "quit": return false;
			default: Console.WriteLine("unknown command: " + w[0]); break;
		}
		return true;
	}

	static KeyCode Key(string name)
	{
		return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
	}

	static Vector3 ToScreen(float x, float y)
	{
		return new Vector3(x * Screen.width / 800f, Screen.height - y * Screen.height / 480f, 0);
	}

	/// <summary>A tap: a touch and the mouse together, as a device's touch screen gives both.</summary>
	public static void Click(float x, float y)
	{
		Vector3 p = ToScreen(x, y);
		Input.SetTouches(new UnityEngine.Touch(0, p, TouchPhase.Began));
		Input.SetMouse(p, true);
		Frames(1);
		Input.SetTouches(new UnityEngine.Touch(0, p, TouchPhase.Ended));
		Input.SetMouse(p, false);
		Frames(1);
		Input.SetTouches();
		Frames(1);
	}

	/// <summary>Puts a finger down (held until it is lifted) or lifts it.</summary>
	public static void Hold(float x, float y, bool down)
	{
		Vector3 p = ToScreen(x, y);
		Input.SetTouches(new UnityEngine.Touch(0, p, down ? TouchPhase.Began : TouchPhase.Ended));
		Input.SetMouse(p, down);
		Frames(1);
		if (!down) Input.SetTouches();
	}

	/// <summary>Clicks the centre of a visible page's control, named as Page.field.</summary>
	public static void Press(string name)
	{
		string[] parts = name.Split('.', 2);
		foreach (UiPage page in VisiblePages())
		{
			if (page.GetType().Name != parts[0] && page._Name != parts[0]) continue;
			foreach (KeyValuePair<string, UiControl> c in Controls(page))
			{
				if (c.Key != parts[1]) continue;
				Rect r = c.Value.GetGlobalRect();
				Click(r.x + r.width / 2, r.y + r.height / 2);
				return;
			}
		}
		Console.WriteLine("no visible control " + name);
	}

	public static List<UiPage> VisiblePages()
	{
		List<UiPage> pages = new List<UiPage>();
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(UiPage)))
		{
			UiPage page = (UiPage)o;
			if (page.IsVisible()) pages.Add(page);
		}
		pages.Sort((a, b) => a._ZOrder.CompareTo(b._ZOrder));
		return pages;
	}

	/// <summary>A page's controls are its serialized UiControl fields (lists and arrays included).</summary>
	public static List<KeyValuePair<string, UiControl>> Controls(UiPage page)
	{
		List<KeyValuePair<string, UiControl>> list = new List<KeyValuePair<string, UiControl>>();
		for (Type t = page.GetType(); t != typeof(UiPage); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				object v = f.GetValue(page);
				if (v is UiControl) list.Add(new KeyValuePair<string, UiControl>(f.Name, (UiControl)v));
				else if (v is IList && !(v is string))
				{
					int i = 0;
					foreach (object e in (IList)v)
					{
						if (e is UiControl) list.Add(new KeyValuePair<string, UiControl>(f.Name + "[" + i + "]", (UiControl)e));
						i++;
					}
				}
			}
		return list;
	}

	/// <summary>The visible pages and their visible controls: name, rect and text (a number field's value).</summary>
	public static string ScreenText()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		foreach (UiPage page in VisiblePages())
		{
			sb.AppendLine("page " + page.GetType().Name);
			foreach (KeyValuePair<string, UiControl> c in Controls(page))
			{
				if (!c.Value.mIsVisible) continue;
				Rect r = c.Value.GetGlobalRect();
				MethodInfo getText = c.Value.GetType().GetMethod("GetText", Type.EmptyTypes);
				string text = c.Value is UiNumber number ? number.GetCurValue().ToString() : getText != null ? getText.Invoke(c.Value, null) as string : null;
				sb.AppendLine(string.Format("  {0} [{1},{2},{3},{4}]{5}", c.Key, r.x, r.y, r.width, r.height, string.IsNullOrEmpty(text) ? "" : " \"" + text + "\""));
			}
		}
		return sb.ToString();
	}
}
