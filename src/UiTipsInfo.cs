/*
 * Serializable tooltip settings (enable flag, text, colour and display delay), plus a copy
 * constructor that copies all four fields.
 */
using UnityEngine;
using System;

[ System.Serializable ]
public class UiTipsInfo
{
	public bool	_EnableTips;
	public string _Contain;
	public Color _ContainColor = Color.black;	
	public float _Delay = 0.5f;
	
	public UiTipsInfo()
	{
	}
	
	public UiTipsInfo( UiTipsInfo other )
	{
		_EnableTips = other._EnableTips;
		_Contain = other._Contain;
		_ContainColor = other._ContainColor;
		_Delay = other._Delay;
	}
	
	public bool IsEnable()			{ return _EnableTips; }
	public string GetContain()		{ return _Contain; }
	public Color GetContainColor()	{ return _ContainColor; }
}
