/*
 * Draws a progress bar. It draws a background box, then a fill texture clipped to the fraction of
 * the current value between min and max, growing in one of four directions. A splash box is then
 * placed horizontally by the clip width and pulsed in alpha. Values are stored as ints but exposed
 * as uint, and the getters use checked casts. Drawing happens only during repaint events.
 */
using System;
using UnityEngine;


[Serializable]
public class UiProcessBar : UiControl
{
	public UiProcessBarType _processBarType;
	public UiBox _backgroundTexture;
	public UiBox _fillTexture;
	public UiBox _Splash;
	public UiProcessBarFillSetting _fillSetting;
	public int _curValue;
	public int _minValue;
	public int _maxValue;

	public UiProcessBar()
	{
		_processBarType = UiProcessBarType.Horizontal_LeftToRight;
		_backgroundTexture = null;
		_fillTexture = null;
		_fillSetting = null;
		_curValue = 0;
		_minValue = 0;
		_maxValue = 100;
	}


	/// <summary>
	/// Deep copy: each box and the fill setting is rebuilt from the other's through its own copy
	/// constructor.
	/// </summary>
	public UiProcessBar(UiProcessBar other)
		: base(other)
	{
		_processBarType = other._processBarType;
		_backgroundTexture = new UiBox(other._backgroundTexture);
		_fillTexture = new UiBox(other._fillTexture);
		_fillSetting = new UiProcessBarFillSetting(other._fillSetting);
		_Splash = new UiBox(other._Splash);
		_curValue = other._curValue;
		_minValue = other._minValue;
		_maxValue = other._maxValue;
	}


	public virtual void SetMinMaxValue(uint min, uint max)
	{
		_minValue = (int)min;
		_maxValue = (int)max;
	}


	public virtual void SetMinValue(uint min)
	{
		_minValue = (int)min;
	}


	public virtual void SetMaxValue(uint max)
	{
		_maxValue = (int)max;
	}


	public virtual void SetCurValue(uint value)
	{
		_curValue = (int)value;
	}


	public virtual uint GetMinValue()
	{
		// A negative stored value makes this checked cast throw an OverflowException.
		return checked((uint)_minValue);
	}


	public virtual uint GetMaxValue()
	{
		return checked((uint)_maxValue);
	}


	public virtual uint GetCurValue()
	{
		return checked((uint)_curValue);
	}


	public virtual void SetProcessBarType(UiProcessBarType type)
	{
		_processBarType = type;
	}


	public virtual UiBox GetBackgrounBox()
	{
		return _backgroundTexture;
	}


	public virtual UiBox GetFillBox()
	{
		return _fillTexture;
	}


	protected override void Draw(UiRenderState renderState)
	{
		// Layout and input passes return here, so drawing runs once per repaint.
		if (Event.current.type != EventType.Repaint)
		{
			return;
		}
		if (_backgroundTexture == null && _fillTexture == null)
		{
			return;
		}
		GUI.BeginGroup(GetRect());
		_backgroundTexture.Render(renderState);
		// Unity's bool conversion tests that the texture exists. A current value of zero draws no
		// fill.
		if ((bool)_fillTexture.GetTexture() && _curValue != 0)
		{
			// Values at or above max draw the full bar. Values at or below min draw nothing.
			if (_curValue >= _maxValue)
			{
				DrawFill((float)1, renderState);
			}
			else if (_curValue > _minValue)
			{
				float cur1 = _curValue;
				// This branch runs only when min < cur < max, so the divisor is positive. With min
				// 20, max 120 and cur 70, the fraction is (70-20)/100 = 0.5.
				float range1 = (cur1 - (float)_minValue) / (float)checked(_maxValue - _minValue);
				if (range1 > (float)0)
				{
					DrawFill(range1, renderState);
				}
			}
		}
		GUI.EndGroup();
	}


	/// <summary>
	/// Clips either the configured fill rect or the whole fill box to the fraction radio, anchored
	/// to the side the bar grows from. It then draws the texture offset by the clip origin, so the
	/// texture's pixels stay in place while the visible window grows.
	/// </summary>
	private void DrawFill(float radio, UiRenderState renderState)
	{
		Rect itRect = _fillTexture.GetRect();
		GUI.BeginGroup(itRect);
		Rect clipRect = default(Rect);
		if (_fillSetting._setFillClipRect)
		{
			clipRect = _fillSetting._fillRect;
			switch (_processBarType)
			{
			case UiProcessBarType.Horizontal_LeftToRight:
			{
				clipRect.width = Mathf.Round(_fillSetting._fillRect.width * radio);
				break;
			}
			case UiProcessBarType.Horizontal_RightToLeft:
			{
				clipRect.width = Mathf.Round(_fillSetting._fillRect.width * radio);
				// The right edge stays fixed. For example, a fill width of 200 at ratio 0.25 gives
				// width 50, and x moves by 150.
				clipRect.x += _fillSetting._fillRect.width - clipRect.width;
				break;
			}
			case UiProcessBarType.Vertical_BottomToTop:
			{
				clipRect.height = Mathf.Round(_fillSetting._fillRect.height * radio);
				// The bottom edge stays fixed, so the fill rises as the ratio grows.
				clipRect.y += _fillSetting._fillRect.height - clipRect.height;
				break;
			}
			case UiProcessBarType.Vertical_TopToBottom:
			{
				clipRect.height = Mathf.Round(_fillSetting._fillRect.height * radio);
				break;
			}
			}
		}
		else
		{
			clipRect = new Rect((float)0, (float)0, itRect.width, itRect.height);
			switch (_processBarType)
			{
			case UiProcessBarType.Horizontal_LeftToRight:
			{
				clipRect.width = Mathf.Round(itRect.width * radio);
				break;
			}
			case UiProcessBarType.Horizontal_RightToLeft:
			{
				clipRect.width = Mathf.Round(itRect.width * radio);
				clipRect.x = itRect.width - clipRect.width;
				break;
			}
			case UiProcessBarType.Vertical_BottomToTop:
			{
				clipRect.height = Mathf.Round(itRect.height * radio);
				clipRect.y = itRect.height - clipRect.height;
				break;
			}
			case UiProcessBarType.Vertical_TopToBottom:
			{
				clipRect.height = Mathf.Round(itRect.height * radio);
				break;
			}
			}
		}
		GUI.BeginGroup(clipRect);
		Texture2D fillTex = _fillTexture.GetTexture();
		if (_fillTexture.GetDrawType() == TexDrawType.Normal)
		{
			// Normal draws at the texture's own pixel size, and other draw types stretch it to the
			// fill box. The negative clip origin keeps the texture aligned with the fill box
			// rather than with the clip window.
			GUI.DrawTexture(new Rect(-clipRect.x, -clipRect.y, (float)fillTex.width, (float)fillTex.height), fillTex, ScaleMode.StretchToFill, _fillTexture.GetAlphablendState());
		}
		else
		{
			GUI.DrawTexture(new Rect(-clipRect.x, -clipRect.y, itRect.width, itRect.height), fillTex, ScaleMode.StretchToFill, _fillTexture.GetAlphablendState());
		}
		GUI.EndGroup();
		GUI.EndGroup();
		// Both inner groups are closed, so the splash lies in the bar's group. Its X is the clip
		// width minus half its own width: clip width 100 and splash width 20 give 90.
		_Splash.SetX(checked((int)(clipRect.width - (float)_Splash.GetWidth() / 2)));
		// PingPong over Time.time sweeps alpha from 0 to 1 and back every two seconds.
		_Splash.SetAlpha(Mathf.PingPong(Time.time, (float)1));
		_Splash.Render(renderState);
	}


	public override void Main()
	{
	}

}
