// Stands in for the Unity engine: Application (scene loading, quitting, platform, data path).
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>
		/// Always true, unlike Unity, which gives false in the editor outside Play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		/// <summary>
		/// Always Android, unlike Unity, which reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static string persistentDataPath { get { Directory.CreateDirectory(EngineHost.PersistentDataPath); return EngineHost.PersistentDataPath; } }

		public static bool CanStreamedLevelBeLoaded(string levelName) { return EngineHost.SceneKnown != null && EngineHost.SceneKnown(levelName); }
		public static void LoadLevel(string name) { EngineHost.sPendingLevel = name; }
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			var op = new AsyncOperation();
			EngineHost.sPendingLevel = levelName;
			EngineHost.sPendingOps.Add(op);
			return op;
		}
		public static void Quit() { EngineHost.Quit(); }
	}
}
