// Stands in for the Unity engine: SystemInfo, fixed values so that runs repeat; Handheld, whose vibration is printed.
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static string deviceModel { get { return "StandIn Device"; } }
		public static string deviceName { get { return "standin"; } }
		public static string deviceUniqueIdentifier { get { return "0123456789abcdef0123456789abcdef"; } }
		public static int processorCount { get { return 2; } }
	}

	public static class Handheld
	{
		public static void Vibrate() { System.Console.WriteLine("[Device] Vibrate"); }
	}
}
