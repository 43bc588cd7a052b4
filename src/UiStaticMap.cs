/*
 * Defines the enums for UI layout and drawing: page and control sizing, alignment and docking,
 * process-bar and scroll directions, sliders, texture shaders, mouse buttons, toasts, dialogs and
 * message items. Several enums repeat the same members but remain distinct types, so moving a
 * value between them needs an explicit cast.
 */
using UnityEngine;

public enum UiPageSizeType {
	Normal,
	FullScreenWidth,
	FullScreenHeight,
	FullScreenBoth,
}

public enum UiPageSize_Horizontal {
	None,
	Full,
}

public enum UiPageSize_Vertical {
	None,
	Full,
}

public enum UiPageAlign_Horizontal {
	Left,
	Right,
}

public enum UiPageAlign_Vertical {
	Top,
	Bottom,
}

public enum UiPageDockType {
	/// <summary>
	/// Values are sequential, not bit flags, so corners cannot be built by OR: Top | Left is 3,
	/// which is Left, not TopLeft at 5.
	/// </summary>
	None = 0,
	Top = 1,
	Bottom = 2,
	Left = 3,
	Right = 4,
	TopLeft = 5,
	TopRight = 6,
	BottomLeft = 7,
	BottomRight = 8,
	VerticalCenter = 9,
	LeftVerticalCenter = 10,
	RightVerticalCenter = 11,
	HorizontalCenter = 12,
	TopHorizontalCenter = 13,
	BottomHorizontalCenter = 14,
	CenterBoth = 15,
}

public enum UiCtrlSize_Horizontal {
	None,
	Full,
}

public enum UiCtrlSize_Vertical {
	None,
	Full,
}

public enum UiCtrlAlign_Horizontal {
	Left,
	Right,
	Center,
}

public enum UiCtrlAlign_Vertical {
	Top,
	Bottom,
	Center,
}

public enum UiPageGameKeyState {
	Down,
	Up,
}

public enum UiProcessBarType {
	Horizontal_LeftToRight,
	Horizontal_RightToLeft,
	Vertical_BottomToTop,
	Vertical_TopToBottom,
}

public enum UiScrollType {
	None,
	Vertical,
	Horizontal,
	Both,
}

public enum UiSliderDir {
	Horizontal,
	Vertical,
}

public enum UnityQuadAlign_Horizontal {
	Left,
	Right,
}

public enum UnityQuadAlign_Vertical {
	Top,
	Bottom,
}

public enum UnityQuadSize_Horizontal {
	None,
	Full,
}

public enum UnityQuadSize_Vertical {
	None,
	Full,
}

public enum TexDrawType {
	Normal,
	Stretch,
}

public enum TASKSELECTION_STYLE {
	Vertical,
	Horizontal,
}

public enum EUM_BtnClickType {
	LeftClick,
	RightClick,
	LeftDoubleClick,
}

public enum EUM_MouseButton {
	Left,
	Right,
	Middle,
}

public enum EUnityMouseBtn {
	/// <summary>
	/// Same members in the same order as EUM_MouseButton, so a cast between the two keeps Left,
	/// Right and Middle matched.
	/// </summary>
	Left,
	Right,
	Middle,
}

public enum EUnityTexShader {
	Normal,
	AlphaBlend,
	AlphaBlend_VertexAlpha,
	AlphaBlend_VertexColor,
	Additive,
	/// <summary>
	/// Max is 5, the number of shader kinds before it.
	/// </summary>
	Max,
}

public enum EToastType {
	Top = 1,
	Mid = 2,
	Bot = 3,
}

public enum SystemDialogType {
	OKCANCEL,
	OK,
}

public enum MSG_ITEM_TYPE {
	None,
	Sys,
	Friend,
}
