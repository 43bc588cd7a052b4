// Stands in for the Unity engine: immediate-mode GUI, GL and Graphics draw nothing; each draw is recorded into
// EngineHost.Drawn in screen pixels (groups and GUI.matrix applied), and GUI controls answer the current Event.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Event {
	static Event sCurrent = new Event { type = EventType.Repaint };
	/// <summary>Set by the engine before each OnGUI pass, which starts the GUI state afresh (as Unity does for each OnGUI).</summary>
	public static Event current { get => sCurrent; set { sCurrent = value; GUI.ResetState(); } }
	public EventType type { get; set; }
	public int button { get; set; }
	public Vector2 mousePosition { get; set; }
	public void Use() { type = EventType.Used; }
}

public class GUIContent {
	public string text;
	public GUIContent(string text) { this.text = text; }
}

[Serializable]
public class GUIStyleState {
	public Texture2D background;
	public Color textColor = Color.black;
	internal GUIStyleState Copy() => (GUIStyleState)MemberwiseClone();
}

[Serializable]
public class GUIStyle {
	public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
	public GUIStyleState onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onActive = new GUIStyleState();
	public RectOffset border = new RectOffset(), padding = new RectOffset();
	public Font font;
	public int fontSize;
	public FontStyle fontStyle;
	public TextAnchor alignment;
	public bool wordWrap;
	public float fixedWidth, fixedHeight;
	public GUIStyle() { }
	public GUIStyle(GUIStyle other) {
		normal = other.normal.Copy(); hover = other.hover.Copy(); active = other.active.Copy();
		onNormal = other.onNormal.Copy(); onHover = other.onHover.Copy(); onActive = other.onActive.Copy();
		border = other.border.Copy(); padding = other.padding.Copy(); font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle;
		alignment = other.alignment; wordWrap = other.wordWrap; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
	}
	/// <summary>Text metrics of the stand-in font: each character is half the font size wide, a line is the font size high.</summary>
	public float lineHeight => fontSize > 0 ? fontSize : 16;
	public Vector2 CalcSize(GUIContent content) {
		float w = 0; int lines = 0;
		foreach (string l in (content.text ?? "").Split('\n')) { w = Math.Max(w, l.Length * lineHeight * 0.5f); lines++; }
		return new Vector2(fixedWidth > 0 ? fixedWidth : w + padding.horizontal, fixedHeight > 0 ? fixedHeight : lines * lineHeight + padding.vertical);
	}
	public float CalcHeight(GUIContent content, float width) {
		if (fixedHeight > 0) return fixedHeight;
		float inner = width - padding.horizontal; int lines = 0;
		foreach (string l in (content.text ?? "").Split('\n'))
			lines += wordWrap && inner > 0 ? Math.Max(1, (int)Math.Ceiling(l.Length * lineHeight * 0.5f / inner)) : 1;
		return lines * lineHeight + padding.vertical;
	}
	/// <summary>
	/// Only normal.background is recorded, and the hover, active, on and focus flags are ignored,
	/// whereas Unity picks the style state from them.
	/// </summary>
	public void Draw(Rect position, string text, bool isHover, bool isActive, bool on, bool hasKeyboardFocus) => GUI.Record(position, text, normal.background);
}

public class GUISkin : Object {
	public Font font;
}

public class Font : Object {
	public Material material;
}

/// <summary>Screen text; in OnGUI it records its text at its viewport position plus pixelOffset.</summary>
public class GUIText : Behaviour {
	public string text;
	public Vector2 pixelOffset;
	void OnGUI() {
		Vector3 p = transform.position;
		EngineHost.Drawn.Add(new DrawRecord { rect = new Rect(p.x * Screen.width + pixelOffset.x, (1 - p.y) * Screen.height - pixelOffset.y, 0, 0), text = text });
	}
}

public static class GUI {
	public static Color color { get; set; } = Color.white;
	public static Color backgroundColor { get; set; } = Color.white;
	public static Color contentColor { get; set; } = Color.white;
	public static int depth { get; set; }
	public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
	public static GUISkin skin { get; set; } = new GUISkin { name = "GameSkin" };
	static readonly Stack<(Vector2, Rect)> sGroups = new Stack<(Vector2, Rect)>();
	internal static Vector2 sOffset;
	/// <summary>A group clips what is drawn in it; on the screen's coordinates.</summary>
	static Rect sClip = NoClip;
	static readonly Rect NoClip = new Rect(-1e6f, -1e6f, 2e6f, 2e6f);
	internal static void ResetState() { sGroups.Clear(); sOffset = Vector2.zero; sClip = NoClip; matrix = Matrix4x4.identity; color = backgroundColor = contentColor = Color.white; }

	internal static Rect ToScreen(Rect r) {
		Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x + sOffset.x, r.y + sOffset.y, 0)), b = matrix.MultiplyPoint3x4(new Vector3(r.xMax + sOffset.x, r.yMax + sOffset.y, 0));
		return new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
	}
	internal static Rect Record(Rect r, string text, Texture texture) {
		Rect s = ToScreen(r);
		if (s.width > 0 && s.height > 0 && ((s = Clip(s)).width <= 0 || s.height <= 0)) return s;
		EngineHost.Drawn.Add(new DrawRecord { rect = s, text = text, texture = texture ? texture.name : null });
		return s;
	}
	/// <summary>
	/// Any left-button release inside the rect counts as a click, even when the press began
	/// elsewhere; Unity's controls react only to a release that follows a press on the same
	/// control.
	/// </summary>
	static bool Released(Rect screenRect) {
		Event e = Event.current;
		if (e == null || e.type != EventType.MouseUp || e.button != 0 || !screenRect.Contains(e.mousePosition)) return false;
		e.Use();
		return true;
	}
	static float Slide(Rect position, float value, float start, float end, bool horizontal) {
		Rect s = Record(position, null, null); Event e = Event.current;
		if (e != null && (e.type == EventType.MouseDown || e.type == EventType.MouseDrag) && e.button == 0 && s.Contains(e.mousePosition)) {
			value = Mathf.Lerp(start, end, horizontal ? (e.mousePosition.x - s.x) / s.width : (e.mousePosition.y - s.y) / s.height);
			e.Use();
		}
		return value;
	}

	public static void BeginGroup(Rect position) {
		sGroups.Push((sOffset, sClip));
		sClip = Clip(ToScreen(position));
		sOffset += new Vector2(position.x, position.y);
	}
	static Rect Clip(Rect s) {
		float x = Math.Max(s.xMin, sClip.xMin), y = Math.Max(s.yMin, sClip.yMin);
		return new Rect(x, y, Math.Max(0, Math.Min(s.xMax, sClip.xMax) - x), Math.Max(0, Math.Min(s.yMax, sClip.yMax) - y));
	}
	public static void EndGroup() { if (sGroups.Count > 0) (sOffset, sClip) = sGroups.Pop(); }
	public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) => BeginScrollView(position, scrollPosition, viewRect, false, false);
	/// <summary>
	/// No scrollbars are drawn and the scroll position comes back unchanged; the group is clipped
	/// to the view rect moved by the scroll, not to position as in Unity.
	/// </summary>
	public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) {
		BeginGroup(new Rect(position.x - scrollPosition.x, position.y - scrollPosition.y, viewRect.width, viewRect.height));
		return scrollPosition;
	}
	public static void EndScrollView() => EndGroup();
	/// <summary>
	/// The body is empty, so no name is attached to the next control, unlike Unity.
	/// </summary>
	public static void SetNextControlName(string name) { }
	public static void Label(Rect position, string text) => Record(position, text, null);
	public static void Box(Rect position, string text) => Record(position, text, null);
	public static bool Button(Rect position, string text, GUIStyle style = null) => Released(Record(position, text, style?.normal.background));
	public static bool Toggle(Rect position, bool value, string text, GUIStyle style) => Released(Record(position, text, style?.normal.background)) ? !value : value;
	public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true) => Record(position, null, image);
	public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) => Slide(position, value, leftValue, rightValue, true);
	public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb) => Slide(position, value, topValue, bottomValue, false);
	public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style) {
		int n = texts.Length, cols = Math.Max(1, xCount), rows = Math.Max(1, (n + cols - 1) / cols);
		float w = position.width / cols, h = position.height / rows;
		for (int i = 0; i < n; i++)
			if (Released(Record(new Rect(position.x + i % cols * w, position.y + i / cols * h, w, h), texts[i], style?.normal.background))) selected = i;
		return selected;
	}
}

public static class GUILayout {
	/// <summary>
	/// No layout is done: the text is recorded with an empty rect, the button never reports a click
	/// and TextField returns its input unchanged, while Unity's GUILayout places controls and
	/// returns clicks and edits.
	/// </summary>
	public static bool Button(string text) { GUI.Record(new Rect(), text, null); return false; }
	public static string TextField(string text, int maxLength) { GUI.Record(new Rect(), text, null); return text; }
}

public static class GUIUtility {
	public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => Around(pivotPoint, Quaternion.Euler(0, 0, angle), Vector3.one);
	public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) => Around(pivotPoint, Quaternion.identity, new Vector3(scale.x, scale.y, 1));
	static void Around(Vector2 pivot, Quaternion q, Vector3 s) {
		Vector3 p = pivot + GUI.sOffset;
		GUI.matrix = Matrix4x4.TRS(p, q, s) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
	}
}

/// <summary>Immediate drawing; each finished quad (in LoadOrtho's 0..1 space) is recorded with the texture of the last SetPass material.</summary>
public static class GL {
	public const int QUADS = 7;
	public static Matrix4x4 modelview { get; set; } = Matrix4x4.identity;
	internal static Material sPass;
	static int sMode;
	static readonly List<Vector3> sVerts = new List<Vector3>();
	/// <summary>
	/// The matrix stack, colour and texture coordinates are ignored here, whereas Unity's GL
	/// applies them to what it draws.
	/// </summary>
	public static void PushMatrix() { }
	public static void PopMatrix() { }
	public static void LoadIdentity() { }
	public static void LoadOrtho() { }
	public static void Begin(int mode) { sMode = mode; sVerts.Clear(); }
	public static void Color(Color c) { }
	public static void TexCoord2(float x, float y) { }
	public static void Vertex(Vector3 v) => sVerts.Add(v);
	public static void End() {
		// Only quads leave a DrawRecord; other modes record nothing.
		if (sMode != QUADS) return;
		for (int i = 0; i + 3 < sVerts.Count; i += 4) {
			float x0 = float.MaxValue, y0 = float.MaxValue, x1 = float.MinValue, y1 = float.MinValue;
			for (int k = i; k < i + 4; k++) { Vector3 v = sVerts[k]; x0 = Math.Min(x0, v.x); y0 = Math.Min(y0, v.y); x1 = Math.Max(x1, v.x); y1 = Math.Max(y1, v.y); }
			Texture t = sPass ? sPass.mainTexture : null;
			EngineHost.Drawn.Add(new DrawRecord { rect = new Rect(x0 * Screen.width, (1 - y1) * Screen.height, (x1 - x0) * Screen.width, (y1 - y0) * Screen.height), texture = t ? t.name : null });
		}
	}
}

public static class Graphics {
	public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color, Material mat) => GUI.Record(screenRect, null, texture);
}
