// Stands in for the Unity engine's Android bridge, and behind it the device's Java side: the activity prints each call,
// and answers through UnitySendMessage; the billing SDK answers unpaid unless told to pay.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class AndroidJavaObject {
	readonly string mClassName;
	public AndroidJavaObject(string className, params object[] args) { mClassName = className; }
	public void Call(string methodName, params object[] args) => AndroidDevice.Receive(mClassName, methodName, args);
	public void CallStatic(string methodName, params object[] args) => AndroidDevice.Receive(mClassName, methodName, args);
	/// <summary>UnityPlayer.currentActivity is the activity; other static fields are the type's default.</summary>
	public T GetStatic<T>(string fieldName) => fieldName == "currentActivity" && new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity") is T t ? t : default;
}

public class AndroidJavaClass : AndroidJavaObject {
	public AndroidJavaClass(string className) : base(className) { }
}

/// <summary>The device behind the bridge. Tests and the host answer dialogs with Answer; set Pays to make orders paid.</summary>
public static class AndroidDevice {
	public const string SubscriberId = "460000000000000";
	/// <summary>The GameObject that receives the device's messages (the one holding UiCommunicator).</summary>
	public static string MessageTarget = "MainMenuLoader";
	/// <summary>False (the default): every order is answered unpaid, with an all-zero trade id.</summary>
	public static bool Pays;
	static long sTradeId;
	/// <summary>Each action's order code, as SetOrderUnit told it (action, name, description, code, price).</summary>
	static readonly Dictionary<int, string> sOrderCodes = new Dictionary<int, string>();

	internal static void Receive(string className, string method, object[] args) {
		string call = method + "(" + string.Join(", ", (args ?? new object[0]).Select(Show)) + ")";
		Console.WriteLine("[Android] " + call);
		switch (method) {
			case "GetSimCardSubscriberId": Answer("SetIMSICode", SubscriberId); break;
			case "SetOrderUnit": sOrderCodes[(int)args[0]] = (string)args[3]; break;
			case "Order":
				// The billing SDK shows its own result to the player; unpaid unless a test set Pays.
				// An order by action number is answered under that action's code.
				Console.WriteLine("[Android] billing: " + (Pays ? "paid" : "not paid"));
				Answer("OnBillingFinish", (args[0] is int action && sOrderCodes.TryGetValue(action, out string code) ? code : Convert.ToString(args[0])) + "@" + (Pays ? (++sTradeId).ToString("D20") : new string('0', 20))); break;
		}
	}
	static string Show(object a) => a is IEnumerable e && !(a is string) ? "[" + string.Join(", ", e.Cast<object>()) + "]" : Convert.ToString(a);

	public static void Answer(string method, string arg) => UnitySendMessage(MessageTarget, method, arg);

	/// <summary>Like the Java side's UnityPlayer.UnitySendMessage: calls the method on the scripts of the named GameObject.</summary>
	public static void UnitySendMessage(string gameObjectName, string method, string arg) {
		GameObject go = GameObject.Find(gameObjectName);
		if (!go) { Console.WriteLine("[Android] UnitySendMessage: no GameObject " + gameObjectName); return; }
		go.SendMessage(method, arg);
	}
}
