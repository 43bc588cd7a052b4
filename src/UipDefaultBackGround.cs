/*
 * The main menu frame. It shows the player's money and car count, and a bottom bar of buttons that
 * switch which single sub-page is visible. OnShow looks the sub-pages up from the UI manager and
 * subscribes to wallet and garage notifications, which OnHide removes. It then opens the page
 * index stored in PlayerInfoManager and may start the main-menu tutorial. OnChangeWallet only
 * records a start and a target for the money display, and Tick counts the display toward the
 * target. Clicks can be blocked with SetCanClick, and with SetDelayCtrl(true) Tick enables them
 * again after mWaitTime seconds.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UipDefaultBackGround : UiPageValteLin, IWallet, IOwnCar
{
	public UiBox mTopBg;
	public UiBox mBotBg;
	public UiBox mGarageBtnBg;
	public UiBox mShopBtnBg;
	public UiBox mStroyBtnBg;
	public UiBox mRankBtnBg;
	public UiBox mQuickPlayBtnBg;
	public UiBox mSettingBtnBg;
	
	public UiNumber mUserMoney;
	public UiNumber mUserCarCount;
	public UiButton mAddMoneyBtn;
	public UiButton mGarageBtn;
	public UiButton mStroyBtn;
	public UiButton mQuickPlayBtn;
	public UiButton mRankBtn;
	public UiButton mShopBtn;
	public UiButton mSettingBtn;

	
	private int mMotionTime = 20;
	private int mMoneyStep = 1;
	/// <summary>
	/// These are the start and target of the money count-up, and Tick lerps between them.
	/// </summary>
	private int mMoneyDestValue;
	private int mMoneyOrigValue;
	/// <summary>
	/// Seconds into the current money count-up, used directly as the lerp fraction. It is reset to
	/// 0 once the display matches the target.
	/// </summary>
	private float mFlashTime = 0;	
	
	private UipGarage mUipGarage;
	private UipShop mUipShop;
	private UipStroy mUipStroy;
	private UipQuickMatch mUipQuickMatch;
	private UipCareer mUipCareer;
	private UipRankMatch mUipRankMatch;
	private UipRankList mUipRankList;
	private UipSystem mUipSystem;
	/// <summary>
	/// While this is false, OnButtonClick ignores every bar button, including the add-money button.
	/// </summary>
	private bool mCanClick = true;
	/// <summary>
	/// When mDelayCtrl is set, Tick adds time to mTimePass until it reaches mWaitTime, then enables
	/// clicks and clears the delay.
	/// </summary>
	public float mWaitTime = 1;
	public bool mDelayCtrl;
	private float mTimePass;
	
	public void SetCanClick(bool b)
	{
		mCanClick = b;
	}
	
	public void SetDelayCtrl(bool b)
	{
		mDelayCtrl = b;
	}
	
	public override void CreateChild()
	{
		AddControl(mTopBg);
		AddControl(mBotBg);
		AddControl(mGarageBtnBg);
		AddControl(mShopBtnBg);
		AddControl(mStroyBtnBg);
		AddControl(mRankBtnBg);
		AddControl(mQuickPlayBtnBg);
		AddControl(mSettingBtnBg);
		
		AddControl(mUserMoney);
		AddControl(mUserCarCount);
		AddControl(mAddMoneyBtn);
		AddControl(mGarageBtn);
		AddControl(mStroyBtn);
		AddControl(mQuickPlayBtn);
		AddControl(mRankBtn);
		AddControl(mShopBtn);
		AddControl(mSettingBtn);
	}
	
	public override void Init()
	{
	}
	
	public void OnChangeWallet(int curValue)
	{
		// Negative values are ignored, and the current count-up stays as it is.
		if (curValue >= 0)
		{
			// Integer math: a change from 200 to 1200 gives 1000 / 20 = 50.
			mMoneyStep = Mathf.RoundToInt(Mathf.Abs(curValue - mUserMoney.GetCurValue()) / mMotionTime);
			mMoneyOrigValue = mUserMoney.GetCurValue();
			mMoneyDestValue = curValue;
		}
	}
	
	public void OnChangeCarCount(int curValue)
	{
		mUserCarCount.SetCurValue(curValue);
	}
	
	public override void OnButtonClick(UiButton button, int type)
	{
		if (type == 0)
		{
			//do button action
			if (mCanClick == false)return;
			DoButtonAction(button);
		}
	}
	
	public override void OnShow()
	{
		// The display jumps straight to the current money, and the target is set to the same
		// value, so Tick has nothing to count.
		mUserMoney.SetCurValue((int)WalletManager.Instance().GetCurrMoney());
		mMoneyDestValue = (int)WalletManager.Instance().GetCurrMoney();
		mUserCarCount.SetCurValue(GarageManager.Instance().GetOwnCarCount());
		// These registrations pair with the removals in OnHide, so notifications arrive only while
		// this page is shown.
		WalletManager.Instance().RegisterNotify(this);
		GarageManager.Instance().RegisterNotify(this);
		// Sub-pages must be loaded before the switch below, because every Show method hides them
		// through HideAllPage.
		LoadPage();
		
		// Index 0 and unknown values open the garage. The Show methods store their own index back,
		// and the garage stores 2.
		int select = PlayerInfoManager.Instance().GetSelectedPage();
		switch (select)
		{
			case 0:
				ShowGarage();
				break;
			case 1:
				ShowStroy();
				break;
			case 2:
				ShowGarage();
				break;
			case 3:
				ShowQuickPlay();
				break;
			case 4:
				ShowRank();
				break;
			case 5:
				ShowShop();
				break;
			case 6:
				ShowSetting();
				break;	
			default:
				ShowGarage();
				break;
		}

		if (CareerManager.Instance().IsNeedRemindFinish())
			CareerManager.Instance().RemindFirstFinish();
		
		// The first entry grants the starting gift and starts the main-menu tutorial. Later
		// entries start the tutorial again only while PlayerInfoManager still reports a first
		// game.
		if (PlayerInfoManager.Instance().IsPresentInitGift() == false)
		{	
			PlayerInfoManager.Instance().PresentInitGift();
			TutorialMaskManager.Instance().GoOnTutorial(StageType.MainMenu);
		}
		else if(PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			TutorialMaskManager.Instance().GoOnTutorial(StageType.MainMenu);
		}
	}
	
	public override void OnHide()
	{
		WalletManager.Instance().UnRegisterNotify(this);
		GarageManager.Instance().UnRegisterNotify(this);
	}
	
	public override void Tick(float deltaTime)
	{	
		int t = mUserMoney.GetCurValue();
		if (t != mMoneyDestValue)
		{
			mFlashTime += deltaTime;
			// With a start of 200 and a target of 1200, the label shows 700 after 0.5 s. Lerp
			// clamps at 1, so after one second it shows 1200 and the else branch resets the timer.
			mUserMoney.SetCurValue((int)Mathf.Lerp(mMoneyOrigValue, mMoneyDestValue, mFlashTime));
		}
		else
		{
			mFlashTime = 0;
		}
		if (mDelayCtrl)
		{
			mTimePass += deltaTime;
			if (mTimePass >= mWaitTime)
			{
				// Resetting the counter lets a later delay wait the full mWaitTime again.
				mTimePass = 0;
				mDelayCtrl = false;
				mCanClick = true;
			}
		}
	}
	
	private void LoadPage()
	{
		// Each page is fetched by type and cast. HideAllPage calls Hide on each one directly, so
		// each lookup is expected to return a page.
		mUipGarage = (UipGarage)G.UiMgr.GetUiPage(typeof(UipGarage));
		mUipShop = (UipShop)G.UiMgr.GetUiPage(typeof(UipShop));
		mUipStroy = (UipStroy)G.UiMgr.GetUiPage(typeof(UipStroy));
		mUipQuickMatch = (UipQuickMatch)G.UiMgr.GetUiPage(typeof(UipQuickMatch));
		mUipCareer = (UipCareer)G.UiMgr.GetUiPage(typeof(UipCareer));
		mUipRankMatch = (UipRankMatch)G.UiMgr.GetUiPage(typeof(UipRankMatch));
		mUipRankList = (UipRankList)G.UiMgr.GetUiPage(typeof(UipRankList));
		mUipSystem = (UipSystem)G.UiMgr.GetUiPage(typeof(UipSystem));
	}
	
	private void DoButtonAction(UiButton button)
	{
		// The click sound plays for any button that reaches this method, even one that matches no
		// branch.
		G.SoundMgr.PlayGuiSound(ESndUiSound.ButtonClick);
		if (button == mGarageBtn)
		{
			ShowGarage();
		}
		else if (button == mStroyBtn)
		{
			ShowStroy();
		}		
		else if (button == mQuickPlayBtn)
		{
			ShowQuickPlay();
		}
		else if (button == mRankBtn)
		{
			ShowRank();
		}	
		else if (button == mShopBtn)
		{
			ShowShop();
		}
		else if (button == mSettingBtn)
		{
			ShowSetting();
		}
		else if (button == mAddMoneyBtn )
		{
			WalletManager.Instance().PurchaseMoney();
		}
	}
	
	public void ShowGarage()
	{
		ShowGarage(null);
	}
	
	/// <summary>
	/// The optional message appears as a toast after the garage opens. A null or empty message
	/// shows no toast.
	/// </summary>
	public void ShowGarage(string msg)
	{
		if (mUipGarage)
		{
			PlayerInfoManager.Instance().SetSelectedPage(2);
			HideAllBotButton();
			// The selected tab is marked by copying its pressed texture into the normal slot.
			// HideAllBotButton has just cleared the normal textures of the bar buttons.
			mGarageBtn.SetTextureNormal(mGarageBtn.GetTexturePressed());
			HideAllPage(mUipGarage);
			mUipGarage.Show();
			
			if (!string.IsNullOrEmpty(msg) && !string.IsNullOrEmpty(msg))
				SystemCaller.Instance().CreateToast(msg);
		}
	}
	
	public void ShowStroy()
	{
		if (mUipStroy)
		{
			PlayerInfoManager.Instance().SetSelectedPage(1);
			HideAllBotButton();
			mStroyBtn.SetTextureNormal(mStroyBtn.GetTexturePressed());
			HideAllPage(mUipStroy);
			mUipStroy.Show();
		}
	}
	
	/// <summary>
	/// Marks quick play as the selected tab (index 3) without touching any page.
	/// </summary>
	public void ShowQuickPlayButton()
	{
		PlayerInfoManager.Instance().SetSelectedPage(3);
		HideAllBotButton();
		mQuickPlayBtn.SetTextureNormal(mQuickPlayBtn.GetTexturePressed());
	}
	
	public void ShowQuickPlay()
	{
		if (mUipQuickMatch)
		{
			ShowQuickPlayButton();
			HideAllPage(mUipQuickMatch);
			// Unlike the other tabs, quick match is shown only if it is not already visible, so
			// selecting it again does not call Show again.
			if (mUipQuickMatch.IsVisible() == false)	
				mUipQuickMatch.Show();
		}
	}
	
	public void ShowRank()
	{
		if (mUipRankMatch)
		{
			PlayerInfoManager.Instance().SetSelectedPage(4);
			HideAllBotButton();
			mRankBtn.SetTextureNormal(mRankBtn.GetTexturePressed());
			HideAllPage(mUipRankMatch);
			mUipRankMatch.Show();
		}
	}
	
	public void ShowShop()
	{
		if (mUipShop)
		{
			PlayerInfoManager.Instance().SetSelectedPage(5);
			HideAllBotButton();
			mShopBtn.SetTextureNormal(mShopBtn.GetTexturePressed());
			HideAllPage(mUipShop);
			mUipShop.Show();
		}
	}
	
	private void ShowSetting()
	{
		if (mUipSystem)
		{
			PlayerInfoManager.Instance().SetSelectedPage(6);
			HideAllBotButton();
			mSettingBtn.SetTextureNormal(mSettingBtn.GetTexturePressed());
			HideAllPage(mUipSystem);
			mUipSystem.Show();
		}
	}
	
	/// <summary>
	/// Clearing each normal texture removes the previous tab's selected look before one tab is
	/// marked again.
	/// </summary>
	private void HideAllBotButton()
	{
		if (mGarageBtn != null)
			mGarageBtn.SetTextureNormal(null);
		if (mStroyBtn != null)
			mStroyBtn.SetTextureNormal(null);
		if (mQuickPlayBtn != null)
			mQuickPlayBtn.SetTextureNormal(null);
		if (mRankBtn != null)
			mRankBtn.SetTextureNormal(null);
		if (mShopBtn != null)
			mShopBtn.SetTextureNormal(null);
		if (mSettingBtn != null)
			mSettingBtn.SetTextureNormal(null);
	}
	
	/// <summary>
	/// Hides every sub-page except the one passed in. The rank list has no tab of its own, so it is
	/// hidden whenever any tab is chosen.
	/// </summary>
	private void HideAllPage(UiPage page)
	{
		if (mUipGarage != page)
			mUipGarage.Hide();
		if (mUipStroy != page)
			mUipStroy.Hide();
		if (mUipQuickMatch != page)
			mUipQuickMatch.Hide();
		if (mUipShop != page)
			mUipShop.Hide();
		if (mUipRankMatch != page)
			mUipRankMatch.Hide();
		if (mUipRankList != page)
			mUipRankList.Hide();
		if (mUipSystem != page)
			mUipSystem.Hide();
	}
}
//End of class
