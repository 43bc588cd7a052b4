/*
 * Survival countdown page. SetTotalTime loads and shows the time, StartCountDown lets Tick
 * subtract frame time, and during the last ten seconds a whole-second countdown label appears. At
 * zero the time is clamped, the count stops and the registered ICountDown gets CountEnd. Hiding
 * drops the listener and stops counting.
 */
using UnityEngine;

[System.Serializable]
public class UipSurvival : UiPage
{
	public UiTimeCount mResultTime;
	public UiAnimLabel mCountDownText;
	private float mTotalTime;
	private bool mStart;
	
	ICountDown mInterface;
	
	public override void CreateChild()
	{
		AddControl(mResultTime);
		AddControl(mCountDownText);
	}
	
	public void Register(ICountDown obj) { mInterface = obj; }
	
	public override void OnHide()
	{
		UnRegister();
		mStart = false;
	}
	
	public void UnRegister() { mInterface = null; }
	
	public void StartCountDown() { mStart = true; }
	
	public void StopCountDown() { mStart = false; }
	
	public void SetTotalTime(float totalTime)
	{
		mTotalTime = totalTime;
		mResultTime.SetTime(mTotalTime);
		Show();
	}
	
	public override void Tick(float deltaTime)
	{
		if(!mStart) return;
		
		mTotalTime -= deltaTime;
		// Example: with 3.9 seconds left the label shows 3.
		if(mTotalTime >= 0 && mTotalTime < 10)
		{
			mCountDownText.Show();
			mCountDownText.SetText(StringEx.ComposeString(GameMessageManager.Instance().GetString(1106), new int[]{Mathf.FloorToInt(mTotalTime)}));
		}
		else
		{
			mCountDownText.Hide();
		}
			
		if(mTotalTime <= 0)
		{
			mTotalTime = 0;
			StopCountDown();
			NotifyCountDownEnd();
		}
		
		mResultTime.SetTime(mTotalTime);
	}
	
	void NotifyCountDownEnd() { if(mInterface != null) mInterface.CountEnd(); }
	
	public override void Main(){}}
