using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The objects each scene holds. No scene file exists, so these are read off the code: the boot scene's
/// SL_SysPreLoad, MainMenu's core object and loader, the level scenes' camera and ground.
/// </summary>
public static class Scenes
{
	/// <summary>Field values of the core object (HotBloodRacing), set by the start's options.</summary>
	public static Dictionary<string, object> CoreSettings = new Dictionary<string, object>();

	/// <summary>A value for a field of the core object, from its text.</summary>
	public static object CoreValue(string field, string text)
	{
		Type t = typeof(HotBloodRacing).GetField(field).FieldType;
		return t.IsEnum ? Enum.Parse(t, text) : Convert.ChangeType(text, t);
	}

	static readonly string[] TestScenes = { "Uipage1", "Uipage2", "BoyCarftPet1", "BoyCarftPet2", "Sound1", "Sound2", "CommonEffect1", "CommonEffect2" };

	/// <summary>The level scenes are the third column of config/level.csv.</summary>
	static HashSet<string> LevelScenes()
	{
		HashSet<string> names = new HashSet<string>();
		string path = Path.Combine(EngineHost.ResourcesPath, "config/level.csv");
		if (File.Exists(path))
			foreach (string line in File.ReadAllLines(path))
			{
				string[] cells = line.Split(',');
				if (cells.Length > 2) names.Add(cells[2].Trim());
			}
		return names;
	}

	public static bool Known(string name)
	{
		return name == "Boot" || name == "MainMenu" || name == "StandaloneMain" || name == "Empty" || name == "TestMainMenu"
			|| Array.IndexOf(TestScenes, name) >= 0 || LevelScenes().Contains(name);
	}

	public static bool Build(string name)
	{
		if (!Known(name)) return false;
		switch (name)
		{
			case "Boot":
				Make("SL_SysPreLoad", typeof(SL_SysPreLoad));
				break;
			case "MainMenu":
				MainCamera();
				GameObject core = Make("HotBloodRacing", typeof(HotBloodRacing), false);
				HotBloodRacing hbr = core.GetComponent<HotBloodRacing>();
				foreach (KeyValuePair<string, object> kv in CoreSettings)
					typeof(HotBloodRacing).GetField(kv.Key).SetValue(hbr, kv.Value);
				Make(AndroidDevice.MessageTarget, typeof(StandaloneLoader), typeof(UiCommunicator));
				core.active = true;
				break;
			case "StandaloneMain":
				MainCamera();
				Make("StandaloneMainLoader", typeof(StandaloneMainLoader));
				break;
			case "Empty":
				MainCamera();
				break;
			case "TestMainMenu":
				MainCamera();
				Make("TestMainMenu", typeof(TestMainMenu));
				break;
			default:
				MainCamera();
				if (Array.IndexOf(TestScenes, name) >= 0)
				{
					// Uipage1/2 have no class of their own: LoadTime times them.
					Make(name, Type.GetType(name + ", Game") ?? typeof(LoadTime), typeof(Return));
					break;
				}
				// A level: a flat box on the ground-pick layer stands in for the track.
				GameObject ground = Make("Ground", typeof(BoxCollider));
				ground.layer = Layer.PhsPick;
				ground.transform.position = new Vector3(0, -0.5f, 0);
				ground.GetComponent<BoxCollider>().size = new Vector3(4000, 1, 4000);
				GameObject section = Make("Section", typeof(MeshCollider));
				section.tag = "TSectionVision";
				break;
		}
		return true;
	}

	static void MainCamera()
	{
		GameObject cam = Make("Main Camera", typeof(Camera), typeof(AudioListener));
		cam.tag = "MainCamera";
	}

	/// <summary>Makes a root object with the given components; an object left inactive is woken by its caller.</summary>
	static GameObject Make(string name, params Type[] components)
	{
		return Make(name, components, true);
	}

	static GameObject Make(string name, Type component, bool active)
	{
		return Make(name, new Type[] { component }, active);
	}

	static GameObject Make(string name, Type[] components, bool active)
	{
		GameObject go = new GameObject(name);
		go.active = false;
		foreach (Type t in components) go.AddComponent(t);
		go.active = active;
		return go;
	}
}
