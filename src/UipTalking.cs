/*
 * Shows a story dialog for a fleet: a character picture and typed text over a black backdrop.
 * Setup loads the story text and RemindFinishLevel the end text. Both pause the typing and start a
 * fade-in, and AnimCallBack allows clicks and starts the typing once the Show animation ends.
 * While the page is visible, clicks on the background page are turned off. The first click on the
 * invisible button stops the typing; the next one closes the dialog and, for a story text, opens
 * the career page for the same id.
 */
using System;
using UnityEngine;

[Serializable]
public class UipTalking : UiPage
{
	public UiBox mBg;
	public UiBox mTalkBg;
	public UiBox mCharactor;
	public UiBox mSkipBox;
	public UiTypingLabel mText;
	public UiButton mInvisibleBtn;
	
	/// <summary>
	/// Rest y of the skip marker; Setup and RemindFinishLevel reset the marker to it, and Tick uses
	/// it as the bounce origin.
	/// </summary>
	public int mSkipOrginY;
	
    /// <summary>
    /// Stays false until the Show animation ends and again after OnHide, so clicks outside that
    /// window are ignored.
    /// </summary>
    private bool mCanClick = false;
    private StroyData mStroyData;
	/// <summary>
	/// True when the end text is shown; DoButtonAction then closes the dialog without opening the
	/// career page.
	/// </summary>
	private bool mFinish = false;
	//-------------------------------------------------------------------------------
	public override void CreateChild ()
	{
		AddControl(mBg);
		AddControl(mTalkBg);
		AddControl(mCharactor);
		AddControl(mSkipBox);
		AddControl(mText);
		AddControl(mInvisibleBtn);
		
		mBg.SetTexture(G.UiMgr.GetBlackTexture());
	}
	//-------------------------------------------------------------------------------
	public override void OnHide ()
	{
		mStroyData = null;
		mCanClick = false;
		UnlockBg();
	}
	//-------------------------------------------------------------------------------
	public void Setup(int levelId)
	{
		StroyData data = StroyDataManager.Instance().GetStroyDate(levelId);
		// An id with no story data returns here without showing anything.
		if(data == null)
			return;
		mFinish = false;
		mStroyData = data;
		mSkipBox.SetY(mSkipOrginY);
		mCharactor.SetTexture(ObjectLoader.LoadTexture2D(data.mCharactorPath));
		mText.SetTotalStr(data.mStroyText);
		// Typing stays paused until AnimCallBack plays it after the fade-in.
		mText.Pause();
		Show();
		G.UipAnimMgr.AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		G.UipAnimMgr.AnimPagePopupOut(this, String.Empty);
	}
	//-------------------------------------------------------------------------------
	public override void OnShow ()
	{
		LockBg();
	}
	//-------------------------------------------------------------------------------
	public void RemindFinishLevel(int levelId)
	{
		StroyData data = StroyDataManager.Instance().GetStroyDate(levelId);
		if(data == null)
			return;
		mFinish = true;
		mStroyData = data;
		mSkipBox.SetY(mSkipOrginY);
		mCharactor.SetTexture(ObjectLoader.LoadTexture2D(data.mCharactorPath));
		mText.SetTotalStr(data.mEndText);
		mText.Pause();
		Show();
		G.UipAnimMgr.AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		G.UipAnimMgr.AnimPagePopupOut(this, String.Empty);
	}
	//-------------------------------------------------------------------------------
	public override void Tick (float deltaTime)
	{
		if(IsVisible() && mCanClick)
		{
            mSkipBox._PosY = (int)(mSkipOrginY + Mathf.Sin(Time.time) * 3);
			// PingPong over 0.5, scaled by 40, moves the marker up to 20 pixels above mSkipOrginY
			// and back.
			int skipPos = (int)(mSkipOrginY - 40 * Mathf.PingPong(Time.time, 0.5f));
			mSkipBox._PosY = skipPos;
		}	
	}
	//-------------------------------------------------------------------------------
	public override void AnimCallBack (UiPageAnimationManager.AnimInfo animInfo)
	{
		if(animInfo.mAnimName == "Show")
		{
			mCanClick = true;
			mText.Play();
			SetAlpha(1.0f);
		}
	}
	//-------------------------------------------------------------------------------
	public override void OnButtonClick (UiButton button, int type)
	{
		if(type==0)
			DoButtonAction(button);
	}
	//-------------------------------------------------------------------------------
	//private
	private void LockBg()
	{
		UipDefaultBackGround bgPage = (UipDefaultBackGround)G.UiMgr.GetUiPage(typeof(UipDefaultBackGround));
		if(bgPage && bgPage.IsVisible())
			bgPage.SetCanClick(false);
	}
	//-------------------------------------------------------------------------------
	private void UnlockBg()
	{
		UipDefaultBackGround bgPage = (UipDefaultBackGround)G.UiMgr.GetUiPage(typeof(UipDefaultBackGround));
		if(bgPage && bgPage.IsVisible())
			bgPage.SetDelayCtrl(true);
	}
	private void DoButtonAction(UiButton button)
	{
		if(button == mInvisibleBtn && mCanClick)
		{
			// A click while the text is typing stops it; a later click closes the dialog.
			if(mText.IsPlaying())
				mText.Stop();
			else
			{
				UipCareer uipCareer = (UipCareer)G.UiMgr.GetUiPage(typeof(UipCareer));
				// A level id of 0, or an id with no career, leaves the dialog open.
				if(uipCareer && mStroyData.mLevelId != 0)
				{
					CareerData careerData = CareerManager.Instance().GetCareer(mStroyData.mLevelId);
					if(careerData != null)
					{
						Hide();
						if(!mFinish)
							uipCareer.SetupPage(careerData);
					}
				}
			}
		}
	}
}
