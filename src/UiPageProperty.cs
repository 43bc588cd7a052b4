/*
 * Serializable settings that UiPage reads: how a page moves and grows when the resolution changes,
 * its alpha, scale and flags, and its background. Copy constructors give the copy its own nested
 * objects, so edits to one page's settings do not reach the other.
 */
using UnityEngine;
using System;

[Serializable]
public class UiPageResolution
{
	public UiPageAlign_Horizontal _AlignHorizontal;
	public UiPageAlign_Vertical _AlignVertical;

	public UiPageSize_Horizontal _SizeHorizontal;
	public UiPageSize_Vertical _SizeVertical;

	public UiPageResolution()
	{
		// Defaults anchor the page top-left with no stretching, so UiEvent_OnResolutionChanged
		// leaves it untouched.
		_AlignHorizontal = UiPageAlign_Horizontal.Left;
		_AlignVertical = UiPageAlign_Vertical.Top;

		_SizeHorizontal = UiPageSize_Horizontal.None;
		_SizeVertical = UiPageSize_Vertical.None;
	}

	public UiPageResolution(UiPageResolution other)
	{
		_AlignHorizontal = other._AlignHorizontal;
		_AlignVertical = other._AlignVertical;

		_SizeHorizontal = other._SizeHorizontal;
		_SizeVertical = other._SizeVertical;
	}
}

[Serializable]
public class UiPageProperty
{
	public float						_Alpha;
	public UiScale						_Scale;

	public bool							_ScaleWithResolution;			
	public bool							_AutoClose;
	public bool							_IsAlwaysOnTop;
	public bool							_MainPage;
	public UiPageResolution				_ResolutionSetting;

	public UiPageProperty()
	{
		_Alpha		                = 1.0f;
        // UiPage applies _Scale only when its IsVaild check passes.
        _Scale                      = new UiScale(0 , 0);
		_ScaleWithResolution        = false;
		_AutoClose	                = false;

		_IsAlwaysOnTop              = false;
		_MainPage	                = false;

		_ResolutionSetting			= new UiPageResolution();
	}

	public UiPageProperty(UiPageProperty other)
	{
		_Alpha	                = other._Alpha;
		_Scale	                = new UiScale(other._Scale);

		_ScaleWithResolution	= other._ScaleWithResolution;
		_AutoClose	            = other._AutoClose;

		_IsAlwaysOnTop	        = other._IsAlwaysOnTop;
		_MainPage	            = other._MainPage;

		_ResolutionSetting		= new UiPageResolution(other._ResolutionSetting);
	}
}

[Serializable]
public class UiBackgroundSetting
{
    /// <summary>
    /// When both are set, UiPage.DrawBackground draws the prefab and ignores the texture.
    /// </summary>
    public UiBackgroundPrefab		_BackgroundPrefab;
    public Texture2D				_BackgroundTexture;
    public TexDrawType				_BackgroundDrawType;

    public UiBackgroundSetting()
    {
        _BackgroundPrefab			= null;
        _BackgroundTexture			= null;
        _BackgroundDrawType			= TexDrawType.Normal;
    }
}
