/*
 * Draws a render texture inside the control's rect, optionally through a clip window, either at
 * the texture's pixel size or stretched to the rect. Alpha blending comes from a forced setting
 * or, failing that, is on when GuiCtrl.HasAlpha reports alpha for the texture. That state is
 * recomputed before each draw and on each query.
 */
using System;
using UnityEngine;


[Serializable]
public class UiRenderBox : UiControl
{
	public RenderTexture _texture;
	public UiRect _clipRect;
	public TexDrawType _drawType;
	public ForceAlphaBlend _alphablendSetting;
	private bool _alphablendState;

	public UiRenderBox()
	{
		_texture = null;
		_clipRect = null;
		_drawType = TexDrawType.Normal;
		_alphablendSetting = new ForceAlphaBlend();
	}


	public UiRenderBox(UiRenderBox other)
		: base(other)
	{
		_texture = other._texture;
		_clipRect = new UiRect(other._clipRect);
		_drawType = other._drawType;
		_alphablendSetting = new ForceAlphaBlend(other._alphablendSetting);
		_alphablendState = other._alphablendState;
	}


	public virtual void SetTexture(RenderTexture tex)
	{
		_texture = tex;
	}


	public virtual RenderTexture GetTexture()
	{
		return _texture;
	}


	public virtual bool GetAlphablendState()
	{
		UpdateAlphaBlendState();
		return _alphablendState;
	}


	public virtual TexDrawType GetDrawType()
	{
		return _drawType;
	}


	protected override void Draw(UiRenderState renderState)
	{
		if (Event.current.type != EventType.Repaint)
		{
			return;
		}
		if (!(bool)_texture)
		{
			return;
		}
		// Clipping applies only when a clip rect exists and both its width and height are
		// positive.
		bool clipEnable = _clipRect != null && _clipRect.width > 0;
		if (clipEnable)
		{
			clipEnable = _clipRect.height > 0;
		}
		bool enableClip = clipEnable;
		int offX = 0;
		int offY = 0;
		UpdateAlphaBlendState();
		Rect rect = GetRect();
		GUI.BeginGroup(rect);
		if (enableClip)
		{
			GUI.BeginGroup(_clipRect.ToRect());
			// The texture is drawn at minus the clip origin, so it stays aligned with the control
			// rect while only the clip window shows.
			offX = checked(offX - _clipRect.x);
			offY = checked(offY - _clipRect.y);
		}
		if (_drawType == TexDrawType.Normal)
		{
			GUI.DrawTexture(new Rect((float)offX, (float)offY, (float)_texture.width, (float)_texture.height), _texture, ScaleMode.StretchToFill, _alphablendState);
		}
		else
		{
			// Draw types other than Normal stretch the texture to the control rect instead of
			// using its pixel size.
			GUI.DrawTexture(new Rect((float)offX, (float)offY, rect.width, rect.height), _texture, ScaleMode.StretchToFill, _alphablendState);
		}
		if (enableClip)
		{
			GUI.EndGroup();
		}
		GUI.EndGroup();
	}


	private void UpdateAlphaBlendState()
	{
		// A forced setting overrides whatever the texture holds.
		if (_alphablendSetting._isForce)
		{
			_alphablendState = _alphablendSetting._alphablend;
		}
		else
		{
			if (GuiCtrl.HasAlpha(_texture))
			{
				_alphablendState = true;
			}
			else
			{
				_alphablendState = false;
			}
		}
	}


	public override void Main()
	{
	}

}
