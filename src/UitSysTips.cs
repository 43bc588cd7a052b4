/*
 * A toast message. SetupTips lays out the text, sizes the tip to fit it, and picks a screen
 * position from the toast type. It then starts a three-phase animation driven by Tick. The tip
 * rises 10 px into place while fading in over 0.2 s, stays for mShowTime seconds, then slides back
 * down while fading out over 0.2 s and hides. All phases share mTimePass, which is reset at each
 * change of phase.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UitSysTips : UitTips
{
	public enum AnimType
	{	
		ToastShow = 0,
		ToastStay,
		ToastHide,
	}
	public UiLabel mLabel;
	public int mShowType;
	public float mShowTime = 2;
	
	//counter
	private float mTimePass;
	private bool mPlayAnim;
	/// <summary>
	/// The current phase is stored as an int of AnimType, and Tick switches on it.
	/// </summary>
	private int mPlayType = (int)AnimType.ToastShow;
	
	private Vector2 mTargetPos;
	private Vector2 mStartPos;
	
	public override void CreateChild()
	{
		AddControl(mLabel);
	}
	
	public override void Init()
	{
		_BackgroundSetting._BackgroundTexture = G.UiMgr.GetABlackTexture();
	}
	
	public void SetupTips(string str, EToastType posType, float showTime)
	{	
		mShowType = (int)posType;
		mShowTime = showTime;
		//reset pos and size
		mLabel.Hide();
		mLabel.DeleteTexutre();
		
		mLabel.SetWidth(mMaxWidth);
		// Width and height are reset before the text is set, because CalculatePos later shrinks
		// both to the measured text size.
		mLabel.SetHeight(256);
		mLabel.SetSpText(str);
		mLabel.Show();
		
		CalculatePos();
		
		mPlayAnim = true;
		mPlayType = (int)AnimType.ToastShow;
		SetupAnim();
		Show();
	}
	
	public override void OnHide()
	{
		mLabel.DeleteTexutre();
	}
	
	public override void Tick(float deltaTime)
	{	
		float deltaTimeInner = deltaTime;
		// A zero delta is replaced with Time.fixedDeltaTime, so the toast still moves when no time
		// is reported.
		if (deltaTimeInner == 0)
			deltaTimeInner = Time.fixedDeltaTime;
		mTimePass += deltaTimeInner;
		switch (mPlayType)
		{
			case (int)AnimType.ToastShow:
				DoShowToast(deltaTimeInner);
				break;
			case (int)AnimType.ToastHide:
				DoHideToast(deltaTimeInner);
				break;
			case (int)AnimType.ToastStay:
				DoStayToast(deltaTimeInner);
				break;
		}
	}

	private void DoHideToast(float deltaTime)
	{		
		// process goes from 0 to 1 over 0.2 s. At 0.1 s it is 0.5, so the tip is halfway down with
		// alpha 0.5.
		float process = mTimePass / 0.2f;
	
		Vector2 pos = Vector2.Lerp(mStartPos, mTargetPos, process);
		float alpha = Mathf.Lerp(1.0f, 0.0f, process);
		SetPos(pos);
		SetAlpha(alpha);
		mLabel.SetAlpha(alpha);
		
		if ( mTimePass >= 0.2f )
		{
			Hide();
			mTimePass = 0;
		}
	}
	
	private void DoStayToast(float deltaTime)
	{
		if (mTimePass >= mShowTime)
		{
			mPlayType = (int)AnimType.ToastHide;
			SetupAnim();
			mTimePass = 0;
		}
	}
	
	private void DoShowToast(float deltaTime)
	{
		float process = mTimePass / 0.2f;
		
		Vector2 pos = Vector2.Lerp(mStartPos, mTargetPos, process);
		float alpha = Mathf.Lerp(0.0f, 1.0f, process);
		SetPos(pos);
		SetAlpha((float)alpha);
		mLabel.SetAlpha((float)alpha);
		
		if (mTimePass >= 0.2f)
		{
			mPlayType = (int)AnimType.ToastStay;
			mTimePass = 0;
		}
	}
	
	private void SetupAnim()
	{
		Vector2 st = mStartPos;
		Vector2 ed = mTargetPos;
		mTimePass = 0;
		switch (mPlayType)
		{
			case (int)AnimType.ToastShow:
				mStartPos = st;
				mTargetPos = ed;
				SetAlpha(0.0f);
				mLabel.SetAlpha(0.0f);
				break;
			case (int)AnimType.ToastHide:
				// Swapping start and target makes the hide phase run the show slide in reverse,
				// from the resting spot back down 10 px.
				mStartPos = ed;
				mTargetPos = st ;
				break;
			// The stay phase needs no setup and leaves the position unchanged.
			default:
				return;
		}
		
		SetPos(mStartPos);
	}
	
	private void CalculatePos()
	{
		Vector2 textSize = new Vector2();
		textSize.x = mLabel.GetTextWidth();
		textSize.y = mLabel.GetTextHeight();
		SetWidth((int)textSize.x);
		SetHeight((int)textSize.y);
		mLabel.SetWidth((int)textSize.x);
		mLabel.SetHeight((int)textSize.y);
		
		switch (mShowType)
		{
			// Type 1 is centred 20 px from the top, type 2 is centred on screen, and type 3 sits
			// 20 px above the bottom; any other value keeps the old target. For example, a screen
			// 800 wide with text 200 wide gives x = 300.
			case 1:
				mTargetPos.x = (Screen.width - textSize.x) / 2;
				mTargetPos.y = 20;
				break;
			case 2:
				mTargetPos.x = (Screen.width - textSize.x) / 2;
				mTargetPos.y = (Screen.height - textSize.y) / 2;
				break;
			case 3:
				mTargetPos.x = (Screen.width - textSize.x) / 2;
				mTargetPos.y = (Screen.height - textSize.y - 20);
				break;	
		}
		//startpos
		mStartPos = mTargetPos;
		// GUI y grows downward, so the start is 10 px lower and the toast rises into place.
		mStartPos.y = mStartPos.y + 10;
	}
}
//End of class UitSysTips
