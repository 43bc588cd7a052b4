/*
 * The pre-race countdown overlay. BeginCountDown shows the page, and Tick then counts 3, 2, 1 and
 * a start image, playing a sound on each change. Tick sets the current number and an alpha that
 * restarts every second, and DrawPage draws the matching box's texture at that alpha. At three
 * seconds the notify target is called once, and at four seconds the page hides itself. The target
 * is cleared after it fires and on hide, so it has to be set again before each countdown.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UipGameCountDown : UiPage
{
	//count down
	public UiBox mCDNumber1;
	public UiBox mCDNumber2;
	public UiBox mCDNumber3;
	public UiBox mCDStart;
	public UiBox mCountDownBg;
	
	/// <summary>
	/// The values 3, 2 and 1 select a number box, and 0 selects the start box.
	/// </summary>
	private int mCurNum;
	private float mTickTime;
	private bool mBeginCount;
	/// <summary>
	/// mCurVal is the alpha used when drawing, and mProcessVal is the fraction of the current
	/// second that it is computed from.
	/// </summary>
	private float mCurVal;
	private float mProcessVal;
	private Vector2 mScale = new Vector2(1, 1);
	private Vector2 mOrigScale = new Vector2(1, 1);
	
	//valtelin callback
	private INotifyMatchBeginCountDown mNotify;
	
	public void SetNotifyMatchBeginCountDown(INotifyMatchBeginCountDown notify)
	{
		mNotify = notify;
	}
	
	public override void CreateChild()
	{
		AddControl(mCountDownBg);
		AddControl(mCDNumber1);
		AddControl(mCDNumber2);
		AddControl(mCDNumber3);
		AddControl(mCDStart);
	}
	
	public override void Init()
	{
		mScale = new Vector2(1, 1);
		mCurNum = 0;
		mTickTime = 0;
		mBeginCount = false;
		mCurVal = 0;
		mProcessVal = 0;
	}
	
	public override void OnShow()
	{
		mScale = new Vector2(1, 1);
	}
	
	public override void OnHide()
	{
		mNotify = null;
	}
	
	protected override void DrawPage(UiRenderState renderState)
	{
		base.DrawPage(renderState);
		Vector2 pivotPoint;
		if (Event.current.type == EventType.Repaint)
		{
			// This reduces to the start box's centre: X plus half its width, and Y plus half its
			// height.
			pivotPoint = new Vector2(Screen.width - (Screen.width - mCDStart.GetX()) + (mCDStart.GetWidth() / 2), Screen.height - (Screen.height - mCDStart.GetY()) + mCDStart.GetHeight() / 2);
			if (mCurNum == 0)
			{
				// The start box is also drawn under mScale, which Tick grows during the final
				// second.
				GUIUtility.ScaleAroundPivot(mScale, pivotPoint);
				mCDStart.Render(renderState);
				GUIUtility.ScaleAroundPivot(mOrigScale, pivotPoint);
			}			
		}
		UiBox box = null;
		
		switch (mCurNum)
		{
			case 0:
				box = mCDStart;
				break;
			case 1:
				box = mCDNumber1;
				break;
			case 2:
				box = mCDNumber2;
				break;
			case 3:
				box = mCDNumber3;
				break;
			default:
				break;
		}
		if (box != null)
		{
			// GUI.color alpha is swapped to mCurVal for this one texture draw and then put back,
			// so other GUI drawing keeps its alpha.
			float origAlpha = GUI.color.a;
			Color color = GUI.color;
			color.a = mCurVal;
			GUI.color = color;
			GUI.DrawTexture(new Rect(box.GetX(), box.GetY(), box.GetTexture().width, box.GetTexture().height), box.GetTexture());
			color = GUI.color;
			color.a = origAlpha;
			GUI.color = color;
		}		
	}
	
	public override void Tick(float deltaTime)
	{	
		if (mBeginCount == false)
			return;
		
		mTickTime += deltaTime;
		mProcessVal += deltaTime;
		// This wraps every second so each number fades on its own, for example 1.25 s becomes
		// 0.25.
		if (mProcessVal > 1.0f)
			mProcessVal--;
		mProcessVal = Mathf.Clamp01(mProcessVal);
		mCurVal = MathExf.EaseInExpo(1.0f, 0, mProcessVal);
		int nowNum = mCurNum;
		if (mTickTime < 3)
		{
			// CeilToInt turns elapsed time into the digit: 0.4 s gives 3, 1.2 s gives 2 and 2.7 s
			// gives 1. The ding plays only when the digit changes.
			mCurNum = Mathf.CeilToInt(3 - mTickTime);
			if (nowNum != mCurNum)
				G.SoundMgr.PlaySound(ESndGameSound.BeginCountDown_Ding);
		}
		else if (mTickTime >= 4)
		{
			// The count stops, the page hides, and alpha goes back to 1, undoing the fading from
			// the final second.
			mBeginCount = false;
			Hide();
			SetAlpha(1.0f);
		}
		else if (mTickTime >= 3.0f && mTickTime < 4.0f)
		{
			mCurNum = 0;
			if (mScale.x <= 3 && deltaTime != 0)
			{
				mScale += new Vector2(0.1f, 0.1f);
				float alp = GetAlpha();
				alp = (alp - 0.5f <= 0) ? 0.5f : alp;
				SetAlpha(GetAlpha() - 0.5f);
			}
			EndCountDown();
			if (nowNum != mCurNum)
				G.SoundMgr.PlaySound(ESndGameSound.BeginCountDown_Over);
		}
	}
	
	public void BeginCountDown()
	{
		Start();
		// The count starts at 3 and the first ding plays here, because Tick only plays a sound
		// when the number changes.
		mCurNum = 3;
		mTickTime = 0;
		mBeginCount = true;
		
		mCurVal = 1.0f;
		mProcessVal = 0;
		
		Show();
		
		G.SoundMgr.PlaySound(ESndGameSound.BeginCountDown_Ding);
	}
	
	public bool IsBegin()
	{
		return mBeginCount;
	}

	public void EndCountDown()
	{
		if (mNotify != null)
		{
			mNotify.OnMatchBeginCountDown();
			mNotify = null;
		}
	}
}
//End of class UipGameCountDown
