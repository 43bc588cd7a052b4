/*
 * Animates a value from start to end with an exponential ease-out. StartScroll sets the range and
 * duration. Each Tick advances progress by deltaTime divided by the duration, and GetCurValue
 * reads the eased value. A duration that is not positive jumps straight to the end without
 * scrolling.
 */
using System;
using UnityEngine;


[Serializable]
public class UiScrollAnim
{
	private bool mIsScrolling = false;
	private float mCurValue = 0;
	private float mStartValue = 0;
	private float mEndValue = 0;
	private float mProcessValue = 0;
	private float mUseTime = (float)1;

	public UiScrollAnim()
	{
		mUseTime = (float)1;
	}


	public virtual bool IsScrolling()
	{
		return mIsScrolling;
	}


	public virtual void StartScroll(float start, float end, float finishTime)
	{
		if (finishTime > (float)0)
		{
			mIsScrolling = true;
			mStartValue = start;
			mCurValue = start;
			mEndValue = end;
			// Stores the reciprocal of the duration: 0.5 s gives 2, so progress reaches 1 after
			// 0.5 s of ticks.
			mUseTime = (float)1 / finishTime;
			mProcessValue = (float)0;
		}
		else
		{
			mIsScrolling = false;
			mCurValue = end;
		}
	}


	public virtual float GetCurValue()
	{
		return mCurValue;
	}


	public virtual void StopScroll()
	{
		mIsScrolling = false;
	}


	public virtual void Tick(float deltaTime)
	{
		if (mIsScrolling)
		{
			mProcessValue += deltaTime * mUseTime;
			mCurValue = MathExf.EaseOutExpo(mStartValue, mEndValue, mProcessValue);
			// Scrolling stops once progress reaches or passes 1.
			if (!(mProcessValue < (float)1))
			{
				mIsScrolling = false;
			}
		}
	}


	public virtual void Main()
	{
	}

}
