// Stands in for the Unity engine: Input as the host feeds it (keys, mouse, touches, acceleration), with Touch and KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Touch(int fingerId, Vector2 position, TouchPhase phase) { this.fingerId = fingerId; this.position = position; this.phase = phase; deltaPosition = Vector2.zero; deltaTime = 0f; }
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public float deltaTime { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> sHeld = new HashSet<KeyCode>(), sDown = new HashSet<KeyCode>(), sUp = new HashSet<KeyCode>();
		static bool sMouseDown;
		static Touch[] sTouches = new Touch[0];
		internal static List<(EventType, Vector2)> sGuiEvents = new List<(EventType, Vector2)>();

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; private set; }
		public static Touch[] touches { get { return (Touch[])sTouches.Clone(); } }
		public static int touchCount { get { return sTouches.Length; } }
		public static Touch GetTouch(int index) { return sTouches[index]; }
		public static bool GetKey(KeyCode key) { return sHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return sDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return sUp.Contains(key); }
		/// <summary>
		/// Only the left button is tracked, so any other button index gives false, unlike Unity.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && sMouseDown; }
		/// <summary>
		/// This returns a fixed 0 for every axis, unlike Unity, which reads the axis from its input
		/// settings.
		/// </summary>
		public static float GetAxis(string axisName) { return 0f; }
		/// <summary>
		/// Held keys stay held here, so GetKey keeps answering true, while Unity's ResetInputAxes
		/// also reports every button as released for one frame.
		/// </summary>
		public static void ResetInputAxes() { sDown.Clear(); sUp.Clear(); }

		// Driving calls for the host (not in Unity).
		public static void SetKey(KeyCode key, bool down)
		{
			if (down && sHeld.Add(key)) sDown.Add(key);
			if (!down && sHeld.Remove(key)) sUp.Add(key);
		}
		public static void SetMouse(Vector3 pos, bool down)
		{
			bool moved = pos != mousePosition;
			mousePosition = pos;
			if (down != sMouseDown) sGuiEvents.Add((down ? EventType.MouseDown : EventType.MouseUp, GuiMouse()));
			else if (down && moved) sGuiEvents.Add((EventType.MouseDrag, GuiMouse()));
			sMouseDown = down;
		}
		public static void SetTouches(params Touch[] touches)
		{
			for (int i = 0; i < touches.Length; i++)
				foreach (Touch old in sTouches)
					if (old.fingerId == touches[i].fingerId && touches[i].phase != TouchPhase.Began)
					{
						touches[i].deltaPosition = new Vector2(touches[i].position.x - old.position.x, touches[i].position.y - old.position.y);
						touches[i].deltaTime = Time.fixedDeltaTime;
					}
			sTouches = touches;
		}
		public static void SetAcceleration(Vector3 a) { acceleration = a; }

		internal static Vector2 GuiMouse() { return new Vector2(mousePosition.x, Screen.height - mousePosition.y); }
		internal static void EndFrame()
		{
			sDown.Clear(); sUp.Clear();
			var left = new List<Touch>();
			foreach (Touch t in sTouches)
			{
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
				Touch n = t;
				n.phase = TouchPhase.Stationary; n.deltaPosition = Vector2.zero;
				left.Add(n);
			}
			sTouches = left.ToArray();
		}
		internal static void Reset()
		{
			sHeld.Clear(); sDown.Clear(); sUp.Clear(); sGuiEvents.Clear();
			sMouseDown = false; sTouches = new Touch[0];
			mousePosition = acceleration = Vector3.zero;
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Quote = 39, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Semicolon = 59, Equals = 61, LeftBracket = 91, Backslash = 92, RightBracket = 93, BackQuote = 96,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadPeriod = 266,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308
	}
}
