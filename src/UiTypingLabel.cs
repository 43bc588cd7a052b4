using UnityEngine;
using System;

/// <summary>
/// A label that types its text out, _CharTime seconds a character. SetTotalStr starts the typing;
/// Pause holds it, Play goes on, Stop shows the whole text at once.
/// </summary>
[Serializable]
public class UiTypingLabel : UiLabel
{
	public float _CharTime = 0.05f;

	private string mTotalStr = string.Empty;
	private int mShowCount;
	private float mTimePass;
	private bool mPlaying;

	public virtual void SetTotalStr(string str)
	{
		mTotalStr = str ?? string.Empty;
		mShowCount = 0;
		mTimePass = 0f;
		mPlaying = true;
		SetText(string.Empty);
	}

	public virtual void Play()
	{
		mPlaying = mShowCount < mTotalStr.Length;
	}

	public virtual void Pause()
	{
		mPlaying = false;
	}

	public virtual void Stop()
	{
		mPlaying = false;
		mShowCount = mTotalStr.Length;
		SetText(mTotalStr);
	}

	public virtual bool IsPlaying()
	{
		return mPlaying;
	}

	/// <summary>Types on even while the label is still empty (and so hidden).</summary>
	public override void DoUpdate(float deltaTime)
	{
		if (mPlaying)
		{
			mTimePass += deltaTime;
			int count = _CharTime > 0f ? Mathf.Min(mTotalStr.Length, (int)(mTimePass / _CharTime)) : mTotalStr.Length;
			if (count != mShowCount)
			{
				mShowCount = count;
				SetText(mTotalStr.Substring(0, count));
			}
			if (mShowCount >= mTotalStr.Length)
				mPlaying = false;
		}
		base.DoUpdate(deltaTime);
	}

	public override void Main() {}
}
