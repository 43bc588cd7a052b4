/*
 * Animates a label's text color from mStartColor to mEndColor over mTimeInterval seconds,
 * advancing only while the label is visible, and by default fades the text, edge and shadow alpha
 * from 1 to 0 along the way. When the interval is passed, the label either hides or restarts
 * through Reset, which restores full alpha and the start color.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class UiAnimLabel : UiLabel
{
	public Color mStartColor;

	public Color mEndColor;

	public float mTimeInterval;

	public bool mIsLoop;

	public bool mAnimFadeOut;

	private float mTimePass;

	public UiAnimLabel()
	{
		mTimeInterval = 1f;
		mAnimFadeOut = true;
	}

	public override void Tick(float deltaTime)
	{
		base.Tick(deltaTime);
		if (IsVisible())
		{
			mTimePass += deltaTime;
			// A time exactly equal to the interval still lerps, so the final frame reaches
			// mEndColor. Only the next tick hides or restarts.
			if (!(mTimePass > mTimeInterval))
			{
				// The fraction runs from 0 to 1. With the default interval of 1 and 0.25 s
				// elapsed, the color is a quarter of the way to mEndColor and the alpha is 0.75.
				_textColor = Color.Lerp(mStartColor, mEndColor, mTimePass / mTimeInterval);
				if (mAnimFadeOut)
				{
					_textColor.a = Mathf.Lerp(1f, 0f, mTimePass / mTimeInterval);
					_edgeSetting._edgeColor.a = Mathf.Lerp(1f, 0f, mTimePass / mTimeInterval);
					_shadowSetting._shadowColor.a = Mathf.Lerp(1f, 0f, mTimePass / mTimeInterval);
				}
			}
			else if (!mIsLoop)
			{
				Hide();
			}
			else
			{
				Reset();
			}
		}
	}

	public virtual void ResetToShow()
	{
		Reset();
		Show();
	}

	public virtual void Reset()
	{
		mTimePass = 0f;
		_Alpha = 1f;
		_textColor = mStartColor;
		_edgeSetting._edgeColor.a = 1f;
		_shadowSetting._shadowColor.a = 1f;
	}

	public override void Main()
	{
	}
}
