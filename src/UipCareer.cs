/*
 * Shows one career's maps in a scrolling list and lets the player pick a map and start its
 * challenge. SetupPage builds the list from the career's child data and from CareerManager's lock,
 * time and star values, then selects a box through CheckClickMap. CheckClickMap stores the index,
 * and UpdateUI then refreshes the mode, description and reward labels. OnShow rebuilds the page
 * only when mSetup is false, using the last played child, and registers with CareerManager and the
 * scroll view; OnHide undoes both and clears mSetup. The challenge button sends the player to the
 * garage, offers the unlock purchase for a locked map, or starts the match.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UipCareer : UiPage, IUnlockAllLevel, IMapScroll
{
	public UiBox mBg;
	public UiBox mB1;
	public UiBox mB2;
	public UiBox mB3;
	
	public UiBox mTeamLogo;
	public Texture2D[] mTeamLogoList;
	
	public UiLabel mModeLabel;
	public UiLabel mDescLabel;
	public UiLabel mRewardLabel;
	
	public UiButton mBackButton;
	
	public UiMapScrollView mMapBoxList;
	
	public UiBoxButton mBtnChanllenge;

    /// <summary>
    /// Selected index, used for both the map box list and mCareerData.mChildData; SetupPage seeds
    /// it and CheckClickMap updates it.
    /// </summary>
    private int mCurSelecetIndex;
	
	private CareerData mCareerData;
	private bool mSetup;
	
	/// <summary>
	/// Index saved when the challenge button is pressed, so OnUnlockAllLevel can restore that
	/// selection after the page is rebuilt.
	/// </summary>
	private int mLastSelectIndex;
	//-------------------------------------------------------------------------------
	public override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mB1);
		AddControl(mB2);
		AddControl(mB3);
		AddControl(mModeLabel);
		AddControl(mDescLabel);
		AddControl(mRewardLabel);
		AddControl(mBackButton);
		AddControl(mMapBoxList);
		AddControl(mTeamLogo);
		AddControl(mBtnChanllenge);
	}
	//-------------------------------------------------------------------------------
	public override void OnHide ()
	{
		// Clearing mSetup makes the next OnShow rebuild the page from the last played career child
		// instead of reusing this data.
		mCareerData = null;
		mSetup = false;
		// Detaches the scroll observer set in OnShow, so ScrollEnd no longer reaches this page
		// while it is hidden.
		mMapBoxList.SetOB(null);
		CareerManager.Instance().UnRegisterNotify(this);
	}
	//-------------------------------------------------------------------------------
	public override void OnShow ()
	{
		if(!mSetup)
		{
			CareerChildData chidData = CareerManager.Instance().GetLastCareerChildData();
			// With no played child recorded and no page set up, OnShow returns here before
			// registering any notification.
			if(chidData == null)
				return;
			SetupPage(CareerManager.Instance().GetCareer(chidData.mCareerLevel));
		}
		CareerManager.Instance().RegisterNotify(this);
		mMapBoxList.SetOB(this);
		// When CareerManager asks for a reminder, the unlock purchase is offered once and then
		// marked as reminded.
		if(CareerManager.Instance().IsNeedRemind()){
			CareerManager.Instance().PurchaseUnlockAllMap();
			CareerManager.Instance().Reminded();
		}
	}
	//-------------------------------------------------------------------------------
	public void SetupPage (CareerData careerData)
	{
		if(careerData == null)
			return;
		mCareerData = careerData;
		
		if(CareerManager.Instance().GetLastCareerChildData()!=null)
		{
			// Restores the last played child only when it belongs to this career; any other career
			// starts at its first map.
			if(CareerManager.Instance().GetLastCareerChildData().mCareerLevel != careerData.mLevel)
				mCurSelecetIndex = 0;
			else
				mCurSelecetIndex = CareerManager.Instance().GetLastCareerChildData().mChildId;
		}
		else
		{
			mCurSelecetIndex = 0;
		}
		
		// Career levels start at 1, so level 1 uses logo index 0 and level 4 uses index 3.
		mTeamLogo.SetTexture(mTeamLogoList[mCareerData.mLevel-1]);
		mTeamLogo.Show();
		
		List<UiMapBoxData> mapList = new List<UiMapBoxData>();
		for(int i=0; i<mCareerData.mChildCount; ++i)
		{
			LevelData data = G.LevelDataMgr.GetData(mCareerData.mChildData[i].mMapId);
			// Children whose map id has no level data are skipped, so the box list can be shorter
			// than mChildCount.
			if(data != null)
			{
				UiMapBoxData boxData = new UiMapBoxData();
				boxData.mLevelData = data;
				boxData.mIsLock = CareerManager.Instance().GetCareerChildIsLock(mCareerData.mLevel, i);
				boxData.mBestTime = CareerManager.Instance().GetBestTime(mCareerData.mLevel, i);
				boxData.mStarCount = CareerManager.Instance().GetStarCount(mCareerData.mLevel, i);
				boxData.mMapName = mCareerData.mChildData[i].mMapName;
				mapList.Add(boxData);
			}
		}
		mMapBoxList.SetupList(mapList.ToArray());
		UiMapBox button = mMapBoxList.GetControlByIndex(mCurSelecetIndex);
		// Selecting the restored box hides the logo, disables that box and fills the labels.
		CheckClickMap(button);
		UipDefaultBackGround uipBg = (UipDefaultBackGround)G.UiMgr.GetUiPage(typeof(UipDefaultBackGround));
		// ShowStroy is called on the background page only while that page is visible.
		if(uipBg && uipBg.IsVisible())
			uipBg.ShowStroy();
        mSetup = true;
		this.Show();
	}
	//-------------------------------------------------------------------------------
	public override void OnButtonClick (UiButton button, int type)
	{
		if(type == 0)
		DoButtonAction(button);
	}
	//-------------------------------------------------------------------------------
	public override void AnimCallBack (UiPageAnimationManager.AnimInfo animInfo)
	{
		// Runs when the fade started by FadePageOut ends; alpha is reset so the page is opaque the
		// next time it is shown.
		if(animInfo.mAnimName == "Goto")
		{
			Hide();
			SetAlpha(1.0f);
		}
	}
	//-------------------------------------------------------------------------------
	private bool CheckClickMap(UiButton button)
	{
		// Returns -1 for buttons that are not map boxes, such as the back or challenge buttons,
		// and the selection is then left unchanged.
		int index = mMapBoxList.GetIndexByButton(button);
		if(index == -1)
			return false;
		mTeamLogo.Hide();
		// All boxes are re-enabled, then only the chosen one is disabled, which marks it as the
		// current selection.
		mMapBoxList.ResetEnable(true);
		button.Enable(false);
		mCurSelecetIndex = index;
		UpdateUI();
		return true;
	}
	//-------------------------------------------------------------------------------
	private void UpdateUI()
	{
		CareerChildData childData = mCareerData.mChildData[mCurSelecetIndex];
		if(childData == null)
			return;
		int matchType = childData.mMatchType;
		mModeLabel.SetText(CareerManager.Instance().GetModeName(matchType));
		mDescLabel.SetText(childData.mMapDesc);
		string rewardStr = String.Empty;
		// Type 1 puts three reward values into message 1096; types 2 to 4 put one value into
		// message 1097; any other type leaves the reward label empty.
		switch(matchType)
		{
		case 1:
		    rewardStr = StringEx.ComposeString(GameMessageManager.Instance().GetString(1096), childData.mReward[0], childData.mReward[1], childData.mReward[2]);
			break;
		case 4:
		case 3:
		case 2:
			rewardStr = StringEx.ComposeString(GameMessageManager.Instance().GetString(1097), childData.mReward[0]);
			break;
		}
		mRewardLabel.SetText(rewardStr);
	}
	//-------------------------------------------------------------------------------
	private void DoButtonAction(UiButton button)
	{
		if(button == mBackButton)
		{
			this.Hide();
		}
		else if(button == mBtnChanllenge)
		{
			DoChanllenge();
		}
		else if(CheckClickMap(button)){
		}
	}
	//-------------------------------------------------------------------------------
	private void DoChanllenge()
	{
		// Without a bought car, the page hides and the garage opens with message 1075 instead of
		// starting a match.
		if(GarageManager.Instance().IsSelectedCarBuy() == false)
		{
			UipDefaultBackGround bgUi = (UipDefaultBackGround)G.UiMgr.GetUiPage(typeof(UipDefaultBackGround));
			if(bgUi)
			{
				Hide();
				bgUi.ShowGarage(GameMessageManager.Instance().GetString(1075));
			}
		}else{
			mLastSelectIndex = mCurSelecetIndex;
			// Bounds check on mChildData: with 5 children, only indices 0 to 4 pass.
			if(mCurSelecetIndex>=0 && mCurSelecetIndex <= mCareerData.mChildData.Length-1)
			{
				CareerChildData childData = mCareerData.mChildData[mCurSelecetIndex];
				UiMapBoxData data = mMapBoxList.GetData(mCurSelecetIndex);
				if(childData != null && data != null)
				{
					// A locked map opens the unlock-all purchase instead of a match.
					if(data.mIsLock){
						CareerManager.Instance().PurchaseUnlockAllMap();
					}else{
						CareerManager.Instance().CareerChanllenge(mCareerData.mChildData[mCurSelecetIndex].mMatchType, childData, data.mLevelData);
						// After the challenge starts, this page type is stored as the main menu's
						// open page.
						G.GameCtrlMgr.GetDataMainMenu().SetOpenPage(typeof(UipCareer));
					}
				}
			}
		}
	}
	//-------------------------------------------------------------------------------
	void FadePageOut()
	{
		// Starts a fade that AnimCallBack finishes under the name Goto, and shows UipStroy one
		// z-order below this page while it fades.
		G.UipAnimMgr.AnimPageFadeOut(this, "Goto", UiPageAnimationManager.EaseType.easeOutQuad);
		UipStroy uipStroy = (UipStroy)G.UiMgr.GetUiPage(typeof(UipStroy));
		if(uipStroy && !uipStroy.IsVisible())
		{
			uipStroy.Show();
			uipStroy.SetZOrder(this.GetZOrder()-1);
		}	
	}

    public void OnUnlockAllLevel()
    {
        // Rebuilds the boxes so their lock flags are read again; SetupPage resets the selection,
        // so the index saved in DoChanllenge is restored afterwards.
        SetupPage(mCareerData);
        mMapBoxList.SelectIndexButton(mLastSelectIndex);
        mCurSelecetIndex = mLastSelectIndex;
        UpdateUI();
    }
	public void ScrollEnd ()
	{
		// CheckClickMap hides the team logo, and the end of a scroll brings it back.
		mTeamLogo.Show();
	}
}
