/*
 * Draws a texture tinted by a colour that fades between two colours when the selection changes.
 * ChangeSelect picks the target colour and starts the fade, Tick advances it while the box is
 * visible, and Draw applies the current tint through GUI.color and then restores the previous
 * colour. Alpha blending is either forced by _alphablendSetting or follows whether the texture has
 * alpha.
 */
using UnityEngine;
using System;

[Serializable]
public class UiLevelBox : UiControl 
{
	public Texture2D _texture;
	public bool _AutoSize;
	public TexDrawType	_drawType;
	public ForceAlphaBlend	_alphablendSetting;

    /// <summary>
    /// mColor1 is the selected tint and mColor2 the unselected one, which is also the starting
    /// tint.
    /// </summary>
    public Color mColor1;
    public Color mColor2;
    public float mChangeTime = 0.5f;
    Color mColorPass;
    Color mTargetColor;
    float mTimePass;
    bool mPlay;

	private bool _alphablendState;

	public UiLevelBox() : base()
	{
		_drawType	= TexDrawType.Normal;
		_alphablendSetting	= new ForceAlphaBlend();
		
		SetPenetrateMouse(true);		
		SetCaptureMouse(false);
	}

	public UiLevelBox(UiLevelBox other) : base(other)
	{
		_texture		= other._texture;	
		_AutoSize	= other._AutoSize;
		_Alpha	= other._Alpha;

		_drawType	= other._drawType;
		_alphablendSetting	= new ForceAlphaBlend(other._alphablendSetting);

		mColor1		= other.mColor1;	
		mColor2		= other.mColor2;	
		mChangeTime		= other.mChangeTime;	

        mColorPass = mColor2;
        mTargetColor = mColor2;

		_alphablendState	= other._alphablendState;
	}

	public virtual void SetTexture(Texture2D tex)
	{
		_texture		= tex;
		
		// Auto-size resizes the control to the texture; a null texture leaves the size unchanged.
		if(_texture && _AutoSize)
		{
			SetWidth(_texture.width);
			SetHeight(_texture.height);
		}
	}

	public virtual float GetAlpha()
	{
		return _Alpha;
	}
	
	public override void SetAlpha(float alpha)
	{
		_Alpha = alpha;
	}

 	public virtual Texture2D GetTexture()
	{
		return _texture;
	}

	public virtual bool GetAlphablendState()
	{
		// Recomputed before returning, so the result follows texture or setting changes.
		UpdateAlphaBlendState();
		return _alphablendState;
	}

	public virtual TexDrawType GetDrawType()
	{
		return _drawType;
	}

	public override void Init ()
	{
		mColorPass = mColor2;
		mTargetColor = mColor2;

		if ( _AutoSize && _texture )
		{
			SetWidth(_texture.width);
			SetHeight(_texture.height);
		}
		
	}

    public virtual void ChangeSelect(bool select)
    {
        mPlay = true;
        // The fade restarts from the current tint; when the target already equals it, no fade
        // runs.
        mTimePass = 0;

        if (!select)
		{
            mTargetColor = mColor2;			
		}
		else
		{
			mTargetColor = mColor1;
		}

        if (mTargetColor == mColorPass) mPlay = false;
    }

	public override void Tick (float deltaTime)
	{
		if (this.IsVisible() && mPlay)
		{
			mTimePass += deltaTime;
			// Each step blends from the already blended colour with a growing fraction: with
			// mChangeTime 0.5 the fraction is 0.5 after 0.25 s. At or past mChangeTime the tint
			// snaps to the target and the fade stops.
			mColorPass = Color.Lerp(mColorPass, mTargetColor, mTimePass / mChangeTime);
			if (mTimePass >= mChangeTime)
			{
				mColorPass = mTargetColor;
				mPlay = false;
			}
		}
	}

	protected override void Draw (UiRenderState renderState)
	{
		if(Event.current.type != EventType.Repaint)
		{
			return;
		}

		if(!_texture)
		{
			return;
		}
		
		UpdateAlphaBlendState();		

        Rect rt = GetRect();
        Color oldColor = GUI.color;

        GUI.color = mColorPass;
		switch(_drawType)
		{
		case TexDrawType.Normal:
			// A rect matching the texture draws it directly; otherwise it is drawn at native size
			// in a group clipped to the rect, so a 64x64 texture in a 32x32 box shows only its
			// top-left quarter. Other draw types stretch it.
			if(rt.width == _texture.width && rt.height == _texture.height)
			{
				GUI.DrawTexture(rt, _texture, ScaleMode.StretchToFill,_alphablendState);
			}
			else
			{
				GUI.BeginGroup(rt);
				GUI.DrawTexture(new Rect(0 , 0 , _texture.width , _texture.height), _texture , ScaleMode.StretchToFill , _alphablendState );								
				GUI.EndGroup();
			}				
			break;
		default:
			GUI.DrawTexture( rt, _texture , ScaleMode.StretchToFill , _alphablendState );
			break;
		}
        GUI.color = oldColor;
    }

	private void UpdateAlphaBlendState()
	{
		if (_alphablendSetting._isForce)
		{
			_alphablendState = _alphablendSetting._alphablend;
		}
		else if (GuiCtrl.HasAlpha(_texture))
		{
			_alphablendState = true;
		}
		else
		{
			_alphablendState = false;
		}
	}


	public override void Main ()
	{

	}
}
