/*
 * Runs the timer page for an elimination race. SetTotalTime loads the remaining seconds and shows
 * the page, StartCountDown lets Tick subtract frame time, and reaching zero stops the count and
 * calls CountEnd on the registered ICountDown. StarWarmup and EndWarmup swap the warmup and
 * last-warning labels, and the ten-second countdown text can appear only after EndWarmup. Hiding
 * the page drops the listener and halts the count.
 */
using UnityEngine;

[System.Serializable]
public class UipEliminate : UiPage
{
	public UiAnimLabel mWarningText;
	public UiAnimLabel mLastWarning;
	public UiAnimLabel mWarmup;
	public UiAnimLabel mCountDownText;
	public UiAnimLabel mFinishText;
	
	public UiTimeCount mTimeCountDown;

	/// <summary>
	/// Set by EndWarmup; Tick shows the countdown text only while this is true.
	/// </summary>
	bool mBegin;
	ICountDown mInterface;
	float mTotalTime;
	bool mStart=false;
	
	public override void CreateChild()
	{
		AddControl(mWarningText);
		AddControl(mLastWarning);
		AddControl(mWarmup);
		AddControl(mCountDownText);
		AddControl(mFinishText);
		AddControl(mTimeCountDown);

	}

	public void StarWarmup()
	{
		mWarmup.Show();
		mLastWarning.Hide();
	}

	public void EndWarmup()
	{
		mBegin = true;
		mWarmup.Hide();
		mLastWarning.Show();
		mTimeCountDown.Show();
	}
	
	public void Register(ICountDown obj) { mInterface = obj; }
	
	public override void OnHide()
	{
		UnRegister();
		mStart=false;
	}
	
	public void UnRegister() { mInterface = null; }

	public void ShowEliminate(int index)
	{
		mWarningText.ResetToShow();
		// Restarts the warning animation, then fills message 1105 with the index.
		mWarningText.SetText(StringEx.ComposeString(GameMessageManager.Instance().GetString(1105), new int[]{index}));
	}

	public void StartCountDown() { mStart = true; }
	
	public void StopCountDown() { mStart = false; }
	
	public void SetTotalTime(float totalTime)
	{
		mTotalTime = totalTime;
		mTimeCountDown.SetTime(mTotalTime);
		Show();
	}
	
	public override void Tick(float deltaTime)
	{
		if(!mStart) return;

		mTotalTime -= deltaTime;

		if(mBegin)
		{
			// Example: with 7.6 seconds left the text shows 7; at 10.0 or more it is hidden.
			if(mTotalTime >= 0 && mTotalTime < 10)
			{
				mCountDownText.Show();
				mCountDownText.SetText(StringEx.ComposeString(GameMessageManager.Instance().GetString(1106), new int[]{Mathf.FloorToInt(mTotalTime)}));
			}
			else
			{
				mCountDownText.Hide();
			}
		}
		else
		{
			mCountDownText.Hide();
		}

		if(mTotalTime <= 0)
		{
			// Clamped so the display never shows a negative time; mStart is now false, so CountEnd
			// fires only once.
			mTotalTime = 0;
			StopCountDown();
			NotifyCountDownEnd();
		}
		
		mTimeCountDown.SetTime(mTotalTime);
	}
	
	void NotifyCountDownEnd() { if(mInterface != null) mInterface.CountEnd(); }
	
	public override void Main(){}
}
