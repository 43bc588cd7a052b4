/*
 * Result page after a ranked match. ShowResult stores the best score, the current score and the
 * money earned, zeroes the displays and shows the page. When the "Show" animation ends,
 * AnimCallBack sets mPlay, and Tick then counts the three numbers up from zero over mTotalTime
 * seconds. Menu and continue abort or restart at once unless the new score beats the stored best,
 * in which case a warning dialog asks first. Upload needs a nonzero score and is confirmed through
 * a dialog, while the chest and purchase buttons hand off to ChestManager and PurchaseManager.
 */
using System;
using UnityEngine;

[Serializable]
public class UipRankResult : UiPage, IRanker
{
	public UiBox mWinTitle;

	public UiBox mItemBg;

	public UiNumber mBestScore;

	public UiNumber mCurrentScore;

	public UiTimeCount mUseTime;

	public UiNumber mGetMoney;

	public UiBox[] mStarList;

	public UiButton mBtnMenu;

	public UiButton mBtnUpLoad;

	public UiButton mContinue;

	public UiBox mAmazingBox;

	public UiBox mDoubleBox;

	public UiToggleBox mBtnOpenChest;

	public UiToggleBox mBtnPurchase;

	/// <summary>
	/// Set by ShowResult; the menu, continue and upload actions also compare mCurScore with the
	/// stored best score.
	/// </summary>
	private uint mCurScore;

	private uint mBstScore;

	/// <summary>
	/// Length of the count-up in seconds; with 1, the numbers reach their final values after about
	/// one second of ticks.
	/// </summary>
	private float mTotalTime = 1f;

	private float mTimePass;

	private bool mPlay;

	private uint mGetMoneyCount;

	public override void CreateChild()
	{
		((UiPage)this).AddControl((UiControl)(object)mWinTitle);
		((UiPage)this).AddControl((UiControl)(object)mItemBg);
		((UiPage)this).AddControl((UiControl)(object)mBestScore);
		((UiPage)this).AddControl((UiControl)(object)mCurrentScore);
		((UiPage)this).AddControl((UiControl)(object)mUseTime);
		((UiPage)this).AddControl((UiControl)(object)mGetMoney);
		((UiPage)this).AddControl((UiControl[])mStarList);
		((UiPage)this).AddControl((UiControl)(object)mBtnUpLoad);
		((UiPage)this).AddControl((UiControl)(object)mBtnMenu);
		((UiPage)this).AddControl((UiControl)(object)mContinue);
		((UiPage)this).AddControl((UiControl)(object)mAmazingBox);
		((UiPage)this).AddControl((UiControl)(object)mDoubleBox);
		((UiPage)this).AddControl((UiControl)(object)mBtnOpenChest);
		((UiPage)this).AddControl((UiControl)(object)mBtnPurchase);
	}

	public override void OnShow()
	{
		G.UipAnimMgr.AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		G.UipAnimMgr.AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
		((UiControl)mBtnOpenChest).SetVisible(true);
		((UiControl)mBtnPurchase).SetVisible(WalletManager.Instance().CanFristPurchase());
		((UiControl)mDoubleBox).SetVisible(!WalletManager.Instance().CanFristPurchase());
		// flag is true when only the chest button is visible, flag2 when only the purchase button
		// is; since the chest button was just made visible, flag holds whenever first purchase is
		// unavailable.
		bool flag = ((UiControl)mBtnOpenChest).IsVisible() && !((UiControl)mBtnPurchase).IsVisible();
		checked
		{
			bool flag2 = !((UiControl)mBtnOpenChest).IsVisible() && ((UiControl)mBtnPurchase).IsVisible();
			if (flag || flag2)
			{
				UiControl uiControl = ((!((UiControl)mBtnOpenChest).IsVisible()) ? ((UiControl)mBtnPurchase) : ((UiControl)mBtnOpenChest));
				if (uiControl != null)
				{
					// Centers the single visible button: a screen 1280 wide and a button 200 wide
					// give x = (1280 - 200) / 2 = 540.
					int num = (Screen.width - uiControl.GetWidth()) / 2;
					uiControl.SetX(num);
				}
			}
			PlayerRankerManager.Instance().RegisterNotify(this);
		}
	}

	public override void OnHide()
	{
		PlayerRankerManager.Instance().UnRegisterNotify(this);
	}

	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if (animInfo.mAnimName == "Show")
		{
			// The count-up starts only after the show animation ends, so the numbers stay at zero
			// while the page pops in.
			mPlay = true;
			int num = 0;
			checked
			{
				while (num < ((Array)mStarList).Length)
				{
					((UiControl)mStarList[num]).PlayScaleAnim();
					num++;
				}
				((UiControl)mAmazingBox).PlayScaleAnim();
				((UiControl)mAmazingBox).PlayFadeAnim();
				((UiControl)mDoubleBox).PlayScaleAnim();
				((UiControl)mDoubleBox).PlayFadeAnim();
				// A chest popup is requested each time the show animation finishes.
				ChestManager.Instance().PopChest();
			}
		}
	}

	public override void Tick(float deltaTime)
	{
		if (mPlay)
		{
			mTimePass += deltaTime;
			checked
			{
				// Mathf.Lerp clamps its fraction to 0..1, so each value stops at its target once
				// mTimePass passes mTotalTime; 500 money at 0.5 seconds shows 250.
				int curValue = (int)Mathf.Lerp(0f, unchecked((int)mGetMoneyCount), mTimePass / mTotalTime);
				mGetMoney.SetCurValue(curValue);
				// The score counters use mTimePass + deltaTime, so they run one frame ahead of the
				// money counter.
				curValue = (int)Mathf.Lerp(0f, unchecked((int)mBstScore), (mTimePass + deltaTime) / mTotalTime);
				mBestScore.SetCurValue(curValue);
				curValue = (int)Mathf.Lerp(0f, unchecked((int)mCurScore), (mTimePass + deltaTime) / mTotalTime);
				mCurrentScore.SetCurValue(curValue);
			}
		}
	}

	public void ShowResult(uint bestScore, uint curScore, uint getMoney, float time)
	{
		mCurScore = curScore;
		mBstScore = bestScore;
		mGetMoneyCount = getMoney;
		// One chest addition is granted every time a result is shown, before the page appears.
		PlayerInfoManager.Instance().ChestAddition(1);
		mUseTime.SetTime(time);
		mBestScore.SetCurValue(0);
		mCurrentScore.SetCurValue(0);
		mGetMoney.SetCurValue(0);
		((UiPage)this).Show();
		PlayerRankerManager.Instance().CheckRankSum();
	}

	private void DoButtonAction(UiButton button)
	{
		UipRankResult uipRankResult = this;
		if (button == uipRankResult.mBtnMenu)
		{
			uipRankResult.DoMenu();
		}
		else if (button == uipRankResult.mBtnUpLoad)
		{
			uipRankResult.DoUpload();
		}
		else if (button == uipRankResult.mContinue)
		{
			uipRankResult.DoContinue();
		}
		else if (button == uipRankResult.mBtnOpenChest)
		{
			uipRankResult.DoOpenChest();
		}
		else if (button == uipRankResult.mBtnPurchase)
		{
			uipRankResult.DoPurchase();
		}
	}

	private void DoOpenChest()
	{
		ChestManager.Instance().ShowChestPage();
	}

	private void DoPurchase()
	{
		PurchaseManager.Instance().ShowPrivilege();
	}

	private void DoMenu()
	{
		UipRankResult uipRankResult = this;
		// A score above the stored best goes through a warning dialog whose OK aborts the match;
		// otherwise the match is aborted at once.
		if (mCurScore > PlayerRankerManager.Instance().GetBestScore())
		{
			uipRankResult.MenuWarning();
		}
		else
		{
			G.GameCtrlMgr.AbortMatch();
		}
	}

	private void DoUpload()
	{
		UipRankResult uipRankResult = this;
		// A zero score only shows a toast, and nothing is uploaded.
		if (mCurScore == 0)
		{
			SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1077));
		}
		else
		{
			uipRankResult.UploadWarning();
		}
	}

	private void DoContinue()
	{
		UipRankResult uipRankResult = this;
		if (mCurScore > PlayerRankerManager.Instance().GetBestScore())
		{
			uipRankResult.ContinueWarning();
		}
		else
		{
			G.GameCtrlMgr.RestartMatch();
		}
	}

	private void MenuWarning()
	{
		CallSysDialog callSysDialog = new CallSysDialog();
		callSysDialog.mTitle = GameMessageManager.Instance().GetString(1078);
		callSysDialog.mText = GameMessageManager.Instance().GetString(1079);
		callSysDialog.mOKText = GameMessageManager.Instance().GetString(1080);
		callSysDialog.mCancelText = GameMessageManager.Instance().GetString(1081);
		callSysDialog.mOKCallBack = BackToMenu;
		SystemCaller.Instance().CreateSysDialog(callSysDialog);
	}

	private void ContinueWarning()
	{
		CallSysDialog callSysDialog = new CallSysDialog();
		callSysDialog.mTitle = GameMessageManager.Instance().GetString(1078);
		callSysDialog.mText = GameMessageManager.Instance().GetString(1082);
		callSysDialog.mOKText = GameMessageManager.Instance().GetString(1083);
		callSysDialog.mCancelText = GameMessageManager.Instance().GetString(1081);
		callSysDialog.mOKCallBack = RestartMatch;
		SystemCaller.Instance().CreateSysDialog(callSysDialog);
	}

	private void UploadWarning()
	{
		CallSysDialog callSysDialog = new CallSysDialog();
		callSysDialog.mTitle = GameMessageManager.Instance().GetString(1078);
		// The message is composed with the current score and then the stored best score as its
		// values.
		callSysDialog.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1084), new uint[] { mCurScore, PlayerRankerManager.Instance().GetBestScore() });
		callSysDialog.mOKText = GameMessageManager.Instance().GetString(1020);
		callSysDialog.mCancelText = GameMessageManager.Instance().GetString(1066);
		callSysDialog.mOKCallBack = UploadScore;
		SystemCaller.Instance().CreateSysDialog(callSysDialog);
	}

	/// <summary>
	/// The dialog OK callbacks ignore their argument and return true after acting.
	/// </summary>
	private bool BackToMenu(object obj)
	{
		G.GameCtrlMgr.AbortMatch();
		return true;
	}

	private bool RestartMatch(object obj)
	{
		G.GameCtrlMgr.RestartMatch();
		return true;
	}

	private bool UploadScore(object obj)
	{
		PlayerRankerManager.Instance().UploadScore();
		return true;
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		UipRankResult uipRankResult = this;
		if (type == 0)
		{
			uipRankResult.DoButtonAction(button);
		}
	}

	public void UpdateRanker(G2C_TopList lisr)
	{
	}

	public void GetIMSI(string str)
	{
		// Opens the chest page once a code is held.
		if (PlayerRankerManager.Instance().IsGetCode())
		{
			ChestManager.Instance().ShowChestPage();
		}
	}

	public void UpdateRankerText(G2C_RequestRankInfo info)
	{
	}

	public override void Main()
	{
	}
}
