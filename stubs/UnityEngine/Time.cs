// Stands in for the Unity engine: Time, one fixed step per frame so that runs repeat exactly.
namespace UnityEngine
{
	public static class Time
	{
		internal static float sTime, sRealtime;
		internal static int sFrameCount;
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float deltaTime { get { return fixedDeltaTime * timeScale; } }
		public static float time { get { return sTime; } }
		public static float realtimeSinceStartup { get { return sRealtime; } }
		public static int frameCount { get { return sFrameCount; } }
		internal static void Reset() { sTime = sRealtime = 0f; sFrameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
	}
}
