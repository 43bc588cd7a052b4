/*
 * Serializable per-control settings: alignment and sizing modes for resolution changes, plus flags
 * for passing mouse events through and for capturing input.
 */
using System;
using UnityEngine;
[System.Serializable]
public class UiCtrlResolution
{
	/// <summary>
	/// Defaults anchor the control to the top-left, with no size adjustment on either axis.
	/// </summary>
	public UiCtrlResolution()
	{
		_AlignHorizontal = UiCtrlAlign_Horizontal.Left;
		_AlignVertical = UiCtrlAlign_Vertical.Top;
		_SizeHorizontal = UiCtrlSize_Horizontal.None;
		_SizeVertical = UiCtrlSize_Vertical.None;
	}
	public UiCtrlResolution(UiCtrlResolution other)
	{
		_AlignHorizontal = other._AlignHorizontal;
		_AlignVertical = other._AlignVertical;
		_SizeHorizontal = other._SizeHorizontal;
		_SizeVertical = other._SizeVertical;
	}
	public UiCtrlAlign_Horizontal _AlignHorizontal;
	public UiCtrlAlign_Vertical _AlignVertical;
	public UiCtrlSize_Horizontal _SizeHorizontal;
	public UiCtrlSize_Vertical _SizeVertical;
}

[System.Serializable]
public class UiCtrlProperty
{
	public bool _PenetrateMouse; ///< 是否穿透鼠标事件
	public bool _CaptureMouse = true; /// 捕获鼠标滚轮和键盘事件
	public UiCtrlResolution _ResolutionSetting;
	public UiCtrlProperty() 
	{
	}
	public UiCtrlProperty(UiCtrlProperty other) 
	{
		_PenetrateMouse = other._PenetrateMouse;
		_CaptureMouse = other._CaptureMouse;
		// The resolution setting is copied as a reference, so both properties share one
		// UiCtrlResolution instance.
		_ResolutionSetting = other._ResolutionSetting;
	}
}
/// END OF FILE
