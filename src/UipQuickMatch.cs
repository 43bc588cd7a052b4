/*
 * Quick match menu. Three side buttons pick a career (normal speed, survival or eliminate), and
 * SetupPage turns that career's child maps into map boxes carrying lock state, best time and
 * stars. Clicking a box selects it and shows its description. The challenge button checks that the
 * chosen car is bought and the map is unlocked, then starts the match through QuickMatchManager.
 * While shown, the page is registered with QuickMatchManager, and OnUnlockAllLevel rebuilds the
 * list and restores the selection.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UipQuickMatch : UiPage, IUnlockAllLevel
{
	public UiBox mBg;
	public UiBox mB1;
	public UiBox mB2;
	public UiBox mB3;

	public UiBoxButton mBtnNormalSpeed;
	public UiBoxButton mBtnEliminate;
	public UiBoxButton mBtnSurvival;

	public UiMapScrollView mMapBoxList;

	public UiLabel mRemindTips;
	public UiButton mBefore;
	public UiButton mNext;

	public UiBoxButton mBtnChanllenge;

	private CareerData mCareerData;  // current career data
	private int mSelectMatchType;   //1 NormalSpeed, 2 Survival, 3 Eliminate
	[System.Serializable]
	private enum EQUICK_MATCH_TYPE{NormalSpeed=1, Survival=2, Eliminate=3};
	
	/// <summary>
	/// Index of the selected map box; it is also used as the index into mCareerData.mChildData.
	/// </summary>
	private int mCurSelecetIndex;
	/// <summary>
	/// Saved by DoChanllenge so OnUnlockAllLevel can restore the selection after rebuilding.
	/// </summary>
	private int mLastSelectIndex;

	public override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mB1);
		AddControl(mB2);
		AddControl(mB3);
		AddControl(mMapBoxList);
		AddControl(mBtnNormalSpeed);
		AddControl(mBtnEliminate);
		AddControl(mBtnSurvival);
		AddControl(mRemindTips);
		AddControl(mBtnChanllenge);
	}
	
	public override void OnShow()
	{
		// Reopens the career of the last played map; with no history it falls back to normal
		// speed.
		CareerChildData careerChildData = QuickMatchManager.Instance().GetLastCareerChildData();
		if(careerChildData!=null)
		{
			SetupPage(QuickMatchManager.Instance().GetCareer(careerChildData.mCareerLevel));
		}
		else
		{
			UpdateSideButton(mBtnNormalSpeed);
		}
		
		
			
		QuickMatchManager.Instance().RegisterNotify(this);
		
		
		// The unlock-all purchase is offered, and Reminded is reported straight after.
		if(QuickMatchManager.Instance().IsNeedRemind())
		{
			CareerManager.Instance().PurchaseUnlockAllMap();
			QuickMatchManager.Instance().Reminded();
		}
	}
	
	public void SetupPage(CareerData careerData)
	{
		if(careerData == null)
			return;
		
		mCareerData = careerData;
		
		//set current selected icon
		if(QuickMatchManager.Instance().GetLastCareerChildData()!=null)
		{
			// Resumes on the last played map only inside its own career; any other career starts
			// at box 0.
			if(QuickMatchManager.Instance().GetLastCareerChildData().mCareerLevel!=careerData.mLevel)
				mCurSelecetIndex=0;
			else
				mCurSelecetIndex = QuickMatchManager.Instance().GetLastCareerChildData().mChildId;
		}
		else
		{
			mCurSelecetIndex=0;
		}
		
		
		List<UiMapBoxData> mBoxDatas = new List<UiMapBoxData>();
		
		//set map box list
		for(int i=0; i < mCareerData.mChildCount; i++)
		{
			// Children without level data get no box.
			LevelData  currentLevelData = G.LevelDataMgr.GetData(mCareerData.mChildData[i].mMapId);
			if(currentLevelData!=null)
			{
				UiMapBoxData currentMapData = new UiMapBoxData();
				currentMapData.mLevelData  = currentLevelData;
				currentMapData.mIsLock = QuickMatchManager.Instance().GetCareerChildIsLock(mCareerData.mLevel, i);
				currentMapData.mBestTime = QuickMatchManager.Instance().GetBestTime(mCareerData.mLevel, i);
				
				currentMapData.mStarCount = QuickMatchManager.Instance().GetStarCount(mCareerData.mLevel, i);
				currentMapData.mMapName = mCareerData.mChildData[i].mMapName;
				mBoxDatas.Add(currentMapData);
			}
		}

		mMapBoxList.SetupList(mBoxDatas.ToArray());

		// Selects the starting box through the same path as a click, which also fills the remind
		// tips.
		UiMapBox mapBox = mMapBoxList.GetControlByIndex(mCurSelecetIndex);
		CheckClickMap(mapBox);


		//show default background
		UipDefaultBackGround defaultBackGround = (UipDefaultBackGround)G.UiMgr.GetUiPage(typeof(UipDefaultBackGround));
		if(defaultBackGround && defaultBackGround.IsVisible())
		{
			defaultBackGround.ShowQuickPlayButton();
		}
		
		
		
		mBtnNormalSpeed.Enable(true);
		mBtnEliminate.Enable(true);
		mBtnSurvival.Enable(true);
		
		// The career level doubles as the match type, so levels 1 to 3 match EQUICK_MATCH_TYPE and
		// disable that mode's button.
		mSelectMatchType = mCareerData.mLevel;
		switch(mSelectMatchType)
		{
		case (int)EQUICK_MATCH_TYPE.NormalSpeed: 
			
			mBtnNormalSpeed.Enable(false);
			
			break;
		case (int)EQUICK_MATCH_TYPE.Survival: 
			mBtnSurvival.Enable(false);
			break;
		case (int)EQUICK_MATCH_TYPE.Eliminate: 
			mBtnEliminate.Enable(false);
			break;
		}
		
		// SetupPage ends by showing the page, so each Show*Map method also opens it.
		Show();
	}
	
	public override void OnHide()
	{
		QuickMatchManager.Instance().UnRegisterNotify(this);
	}
	
	public void UpdateSideButton(UiButton button)
	{
		mBtnNormalSpeed.Enable(true);
		mBtnEliminate.Enable(true);
		mBtnSurvival.Enable(true);
		
		// The disabled button marks the selected mode; the other two stay clickable.
		button.Enable(false);
		
		if (button == mBtnNormalSpeed)
		{
			ShowNormalSpeedMap();
		}
		else if (button == mBtnEliminate)
		{
			ShowEliminateMap();
		}
		else if (button == mBtnSurvival)
		{
			ShowSurvivalMap();
		}
	}
	
	public override void OnButtonClick(UiButton button, int type)
	{
		if (button == mBefore)
		{
			DoBeforPage();
		}
		else if (button == mNext)
		{
			DoNextPage();
		}
		else if(button == mBtnChanllenge)
		{
			DoChanllenge();
		}
		else if( button == mBtnNormalSpeed || button == mBtnEliminate || button == mBtnSurvival)
		{
			UpdateSideButton(button);
		}
		else if(CheckClickMap(button))
		{
			
		}
	}
	
	private bool CheckClickMap(UiButton button)
	{
		int index = mMapBoxList.GetIndexByButton(button); 
		
		// Returns false when the button is not one of the map boxes, so other clicks fall through.
		if(-1 == index)
			return false;
		
		// Re-enables every box, then disables the clicked one to mark it as selected.
		mMapBoxList.ResetEnable(true);
		button.Enable(false);
		mCurSelecetIndex = index;
		
		//set remind message
		CareerChildData currentCareerChilde = mCareerData.mChildData[mCurSelecetIndex];
		if(currentCareerChilde ==null)
		{
			return true;
		}
		
		mRemindTips.SetText(StringEx.ComposeString(GameMessageManager.Instance().GetString(1107), new string[]{currentCareerChilde.mMapDesc}));
		return true;
	}
	
	private void DoChanllenge()
	{
		// Without a bought car the page hides and the garage opens with message 1075 instead of
		// the match.
		if(!GarageManager.Instance().IsSelectedCarBuy())
		{
			UipDefaultBackGround uipdefaultbg = (UipDefaultBackGround) G.UiMgr.GetUiPage(typeof(UipDefaultBackGround));
			
			if(uipdefaultbg)
			{
				Hide();
				uipdefaultbg.ShowGarage(GameMessageManager.Instance().GetString(1075));
			}
			return;
		}
		
		// Stored before the range check so a later unlock can reselect this box.
		mLastSelectIndex = mCurSelecetIndex;
		if(mCurSelecetIndex < 0 || mCurSelecetIndex > mCareerData.mChildData.Length-1)
			return;
		
		CareerChildData careerChilde = mCareerData.mChildData[mCurSelecetIndex];
		UiMapBoxData mapBoxData = mMapBoxList.GetData(mCurSelecetIndex);
		
		if(careerChilde==null || mapBoxData == null)
			return;
		
		if(mapBoxData.mIsLock)
		{
			// A locked map leads to the unlock-all purchase instead of a match.
			CareerManager.Instance().PurchaseUnlockAllMap();
			return;
		}

		QuickMatchManager.Instance().QuickChanllenge(mCareerData.mChildData[mCurSelecetIndex].mMatchType, careerChilde, (mapBoxData.mLevelData));

		// Records this page type as the page to open in the main menu data.
		G.GameCtrlMgr.GetDataMainMenu().SetOpenPage( typeof(UipQuickMatch) );
	}
	
	private void DoBeforPage()
	{
		
	}
	
	private void DoNextPage()
	{
		
	}
	
	private void ShowNormalSpeedMap()
	{
		// SetupPage recomputes the selection from the last played map, so this 0 holds only when
		// that map is in another career, is absent, or the career is null.
		mCurSelecetIndex = 0;
		mSelectMatchType = (int)(EQUICK_MATCH_TYPE.NormalSpeed);
		
		
		CareerData careerData = QuickMatchManager.Instance().GetCareer(mSelectMatchType);
		SetupPage(careerData);
	}
	
	private void ShowEliminateMap()
	{
		mCurSelecetIndex = 0;
		mSelectMatchType = (int)(EQUICK_MATCH_TYPE.Eliminate);
		
		
		
		CareerData careerData = QuickMatchManager.Instance().GetCareer(mSelectMatchType);
		SetupPage(careerData);
	}
	
	private void ShowSurvivalMap()
	{
		mCurSelecetIndex = 0;
		mSelectMatchType = (int)(EQUICK_MATCH_TYPE.Survival);
		
		CareerData careerData = QuickMatchManager.Instance().GetCareer(mSelectMatchType);
		SetupPage(careerData);
	}
	
	public void OnUnlockAllLevel()
	{
		// SetupPage resets the selection to the last played map or 0, so the saved index is
		// applied again after the rebuild to keep the player's choice.
		SetupPage(mCareerData);
		mMapBoxList.SelectIndexButton(mLastSelectIndex);
		mCurSelecetIndex = mLastSelectIndex;
	}
	
	public override void Main(){}
}
