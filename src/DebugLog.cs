using UnityEngine;
using System;

/// <summary>
/// Log helpers over UnityEngine.Debug; the Type overloads prefix the message with the class name.
/// </summary>
public static class DebugLog
{
	public static void Log(object msg) { Debug.Log(msg); }
	public static void Warning(object msg) { Debug.LogWarning(msg); }
	public static void Warning(Type type, object msg) { Debug.LogWarning("[" + type.Name + "] " + msg); }
	public static void Error(object msg) { Debug.LogError(msg); }
	public static void Error(Type type, object msg) { Debug.LogError("[" + type.Name + "] " + msg); }
}
