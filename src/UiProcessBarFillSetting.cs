/*
 * An optional fill clip rectangle for a progress bar. When the flag is false, the bar clips
 * against the whole fill box instead.
 */
using System;
using UnityEngine;


[Serializable]
public class UiProcessBarFillSetting
{
	public bool _setFillClipRect;
	public Rect _fillRect;

	public UiProcessBarFillSetting()
	{
		_setFillClipRect = false;
		_fillRect = new Rect((float)0, (float)0, (float)0, (float)0);
	}


	public UiProcessBarFillSetting(UiProcessBarFillSetting other)
	{
		_setFillClipRect = other._setFillClipRect;
		_fillRect = other._fillRect;
	}

}
