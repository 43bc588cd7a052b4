/*
 * Shows the four fleets (id 1 blue, 2 purple, 3 orange, 4 green), each with a lock or progress
 * label, and focuses one at a time. Focusing a fleet shows its logo and map cover, moves the
 * floating marker to its button, fills in name, description, award and difficulty stars, and
 * stores the fleet as the player's selection through ShowFleetInfo. UpdateLogoStatus sets each
 * progress label's enabled state, and the click handler reads that state as unlocked; clicks on
 * locked fleets open the unlock-all purchase. The battle button opens the story dialog for the
 * selected fleet, or runs the tutorial match during the first game.
 */
using System;
using UnityEngine;

[Serializable]
public class UipStroy : UiPageValteLin, IUnlockAllLevel, ITutorial
{
	public UiBox mBackground;
	public UiBoxButton mBattleBtn;
	
	public UiButton mFleetBlueBtn;
	public UiButton mFleetPurpleBtn;
	public UiButton mFleetOrangeBtn;
	public UiButton mFleetGreenBtn;
	
	public UiButton mBlueProgressBtn;
	public UiButton mPurpleProgressBtn;
	public UiButton mOrangeProgressBtn;
	public UiButton mGreenProgressBtn;

	public UiLabel mBlueProgressLabel;
	public UiLabel mPurpleProgressLabel;
	public UiLabel mOrangeProgressLabel;
	public UiLabel mGreenProgressLabel;
	
	/// <summary>
	/// Tick moves mFloatBtn only while this is true; SetFloatButton turns it off during a swap and
	/// back on afterwards.
	/// </summary>
	public bool mFloatAble = true;
	public UiButton mFloatBtn;
	/// <summary>
	/// The float height in pixels is mFloatRange times the ping-pong value, which runs from 0 to
	/// mFloatSpeed.
	/// </summary>
	public int mFloatRange = 40;
	public float mFloatSpeed = 0.5f;
	
	/// <summary>
	/// Rest y of mFloatBtn, captured when the button is chosen and written back before switching to
	/// another button.
	/// </summary>
	public int mFloatOrigY;
	
	public UiBox mMapCoverBlue;
	public UiBox mMapCoverPurple;
	public UiBox mMapCoverOrange;
	public UiBox mMapCoverGreen;
	
	public UiBox mLogoBlue;
	public UiBox mLogoPurple;
	public UiBox mLogoOrange;
	public UiBox mLogoGreen;
	
	public UiBox mLockBlue;
	public UiBox mLockPurple;
	public UiBox mLockOrange;
	public UiBox mLockGreen;
	
	public UiLabel mFleetName;
	public UiLabel mFleetDesc;
	public UiLabel mPassAward;
	
	public UiBox mDifficultyBg;
	public UiBox[] mDifficultyDarkStar;
	public UiBox[] mDifficultyBrightStar;
	
	private UipTutorial mTalkTutorial;
	//-------------------------------------------------------------------------------
	public override void CreateChild ()
	{
		AddControl(mBackground);
		AddControl(mBattleBtn);
        AddControl(mLogoBlue);
        AddControl(mLogoPurple);
        AddControl(mLogoOrange);
        AddControl(mLogoGreen);
        AddControl(mFleetName);
        AddControl(mFleetDesc);
        AddControl(mPassAward);
        AddControl(mMapCoverBlue);
        AddControl(mMapCoverPurple);
        AddControl(mMapCoverOrange);
        AddControl(mMapCoverGreen);
        AddControl(mBlueProgressBtn);
        AddControl(mPurpleProgressBtn);
        AddControl(mOrangeProgressBtn);
        AddControl(mGreenProgressBtn);
        AddControl(mBlueProgressLabel);
        AddControl(mPurpleProgressLabel);
        AddControl(mOrangeProgressLabel);
        AddControl(mGreenProgressLabel);
        AddControl(mFleetBlueBtn);
        AddControl(mFleetPurpleBtn);
        AddControl(mFleetOrangeBtn);
        AddControl(mFleetGreenBtn);
        AddControl(mLockBlue);
        AddControl(mLockPurple);
        AddControl(mLockOrange);
        AddControl(mLockGreen);
        AddControl(mDifficultyBg);
        AddControl(mDifficultyDarkStar);
        AddControl(mDifficultyBrightStar);
	}
	//-------------------------------------------------------------------------------
	public override void Init ()
	{
		// Starts with no fleet logo or map cover shown until OnShow focuses a fleet.
		HideAllLogo();
		HideAllCover();
	}
	//-------------------------------------------------------------------------------
	public override void OnShow ()
	{
		// Tutorial notifications are registered only in the first game, matching the same check in
		// OnHide.
		if(PlayerInfoManager.Instance().GetIsFirstInGame())
			TutorialMaskManager.Instance().RegisterNotify(this);
		ReflashLogoStatus();
		int selectFleet = PlayerInfoManager.Instance().GetSelectedFeet();
		// The stored fleet is focused if it is unlocked; otherwise FoucsLastFleet picks the
		// highest unlocked one.
		if(CareerManager.Instance().GetCareerIsLock(selectFleet) == false)
			FoucsFleet(selectFleet);
		else
			FoucsLastFleet();
		if(!PlayerInfoManager.Instance().IsShowSB())
			PlayerInfoManager.Instance().ShowSBInGarage();
		CareerManager.Instance().RegisterNotify(this);
	}
	//-------------------------------------------------------------------------------
	public override void OnHide ()
	{
		if(PlayerInfoManager.Instance().GetIsFirstInGame())
			TutorialMaskManager.Instance().UnRegisterNotify(this);
		CareerManager.Instance().UnRegisterNotify(this);
		UiPage uipCareer = G.UiMgr.GetUiPage(typeof(UipCareer));
		// Hiding this page also hides an open career page.
		if(uipCareer && uipCareer.IsVisible())
			uipCareer.Hide();
	}
	//-------------------------------------------------------------------------------
	protected override void DrawPage (UiRenderState renderState)
	{
		base.DrawPage (renderState);
	}
	public override void Tick (float deltaTime)
	{
		if(mFloatAble && mFloatBtn != null && mFloatBtn.IsVisible())
		{
			// With range 40 and speed 0.5, PingPong runs between 0 and 0.5, so y moves between
			// mFloatOrigY and mFloatOrigY - 20, truncated to an integer.
			int yOffset = (int)(mFloatOrigY - mFloatRange * Mathf.PingPong(Time.time, mFloatSpeed));
			mFloatBtn._showRect.y = yOffset;
		}
	}
	//-------------------------------------------------------------------------------
	//ITutorial
	public void OnTutorialAction (int step)
	{
		// Steps are handled only during the first game: step 6 shows talk text 1098 and hands on
		// step 7, and step 7 highlights the Battle control.
		if(PlayerInfoManager.Instance().GetIsFirstInGame())
			if(step == 6)
			{
				mTalkTutorial = (UipTutorial)G.UiMgr.GetUiPage(typeof(UipTutorial));
				string word = GameMessageManager.Instance().GetString(1098);
				mTalkTutorial.SetupPage(word, 7);			
			}
			else if(step == 7)
			{
				// The mask is given the Battle control and an arrow pointing at it, then refreshed
				// before it is shown.
				TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(this.GetControl("Battle"));
				TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(this.GetControl("Battle"));
				TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
				TutorialMaskManager.Instance().GetUipTutorialMask().Show();
			}	
	}
	//-------------------------------------------------------------------------------
	private void FoucsFleet(int fleetId)
	{
		HideAllCover();
		HideAllLogo();
		// Any id other than 2, 3 or 4, including 0, falls back to the blue fleet 1.
		switch(fleetId)
		{
		case 4:
			mLogoGreen.Show();
			mMapCoverGreen.Show();
			SetFloatButton(mFleetGreenBtn);
			ShowFleetInfo(4);
			SetDifficulty(4);
			break;
		case 3:
			mLogoOrange.Show();
			mMapCoverOrange.Show();
			SetFloatButton(mFleetOrangeBtn);
			ShowFleetInfo(3);
			SetDifficulty(3);
			break;
		case 2:
			mLogoPurple.Show();
			mMapCoverPurple.Show();
			SetFloatButton(mFleetPurpleBtn);
			ShowFleetInfo(2);
			SetDifficulty(2);
			break;
		default:
			mLogoBlue.Show();
			mMapCoverBlue.Show();
			SetFloatButton(mFleetBlueBtn);
			ShowFleetInfo(1);
			SetDifficulty(1);
			break;
		}
	}
	//-------------------------------------------------------------------------------
	private void FoucsLastFleet()
	{
		// Checks fleets from 4 down to 2 and focuses the first unlocked one; fleet 1 is used when
		// 2 to 4 are all locked.
		if(CareerManager.Instance().GetCareerIsLock(4) == false)
		{
			HideAllCover();
			HideAllLogo();
			mLogoGreen.Show();
			mMapCoverGreen.Show();
			SetFloatButton(mFleetGreenBtn);
			ShowFleetInfo(4);
			SetDifficulty(4);
		}
		else if(CareerManager.Instance().GetCareerIsLock(3) == false)
		{
			HideAllCover();
			HideAllLogo();
			mLogoOrange.Show();
			mMapCoverOrange.Show();
			SetFloatButton(mFleetOrangeBtn);
			ShowFleetInfo(3);
			SetDifficulty(3);
		}
		else if(CareerManager.Instance().GetCareerIsLock(2) == false)
		{
			HideAllCover();
			HideAllLogo();
			mLogoPurple.Show();
			mMapCoverPurple.Show();
			SetFloatButton(mFleetPurpleBtn);
			ShowFleetInfo(2);
			SetDifficulty(2);
		}
		else
		{
			HideAllCover();
			HideAllLogo();
			mLogoBlue.Show();
			mMapCoverBlue.Show();
			SetFloatButton(mFleetBlueBtn);
			ShowFleetInfo(1);
			SetDifficulty(1);
		}
	}
	//-------------------------------------------------------------------------------
	private void SetDifficulty(int fleetId)
	{
		// Stars below the fleet id are lit: with four stars, fleet 3 shows indices 0 to 2 and
		// hides index 3. Only the bright stars are toggled.
		int count = mDifficultyBrightStar.Length;
		for(int i=0; i<count; ++i)
			if(fleetId > i)
			mDifficultyBrightStar[i].Show();
			else
			mDifficultyBrightStar[i].Hide();
	}
	//-------------------------------------------------------------------------------
	private void ReflashLogoStatus()
	{
		// Fleet ids 1 to 4 pair with blue, purple, orange and green, in the same order that
		// FoucsFleet uses.
		UpdateLogoStatus(mFleetBlueBtn, mBlueProgressLabel, mLockBlue, 1);
		UpdateLogoStatus(mFleetPurpleBtn, mPurpleProgressLabel, mLockPurple, 2);
		UpdateLogoStatus(mFleetOrangeBtn, mOrangeProgressLabel, mLockOrange, 3);
		UpdateLogoStatus(mFleetGreenBtn, mGreenProgressLabel, mLockGreen, 4);
	}
	//-------------------------------------------------------------------------------
	private void UpdateLogoStatus(UiButton logo, UiLabel label, UiBox @lock, int fleetId)
	{
		// Locked fleets show the disabled texture, a lock icon and message 1099; the label's
		// enabled flag becomes the unlock state that DoButtonAction reads.
		if(CareerManager.Instance().GetCareerIsLock(fleetId))
		{
			logo.SetTextureNormal(logo.GetTextureDisable());
			label.Enable(false);
			@lock.Show();
			label.SetText(GameMessageManager.Instance().GetString(1099));
		}
		else
		{
			// Unlocked fleets use the hover texture as their normal look and show the passed count
			// over the child count.
			logo.SetTextureNormal(logo.GetTextureHover());
			label.Enable(true);
			@lock.Hide();
			CareerData data = CareerManager.Instance().GetCareer(fleetId);
			int childCount = data.mChildCount;
			int finishCount = CareerManager.Instance().GetCareerChildPassCount(fleetId);
			// When all children are passed, for example 6 of 6, message 1101 is used and message
			// 1100 is appended only if IsFinishCareer is true; 3 of 6 uses message 1102.
			if(childCount == finishCount)
			{
				string finish = CareerManager.Instance().IsFinishCareer(fleetId) ? GameMessageManager.Instance().GetString(1100) : String.Empty;
				label.SetText(StringEx.ComposeString(GameMessageManager.Instance().GetString(1101), finishCount,childCount, finish));
			}
			else
				label.SetText(StringEx.ComposeString(GameMessageManager.Instance().GetString(1102), finishCount, childCount));
		}
	}
	//-------------------------------------------------------------------------------
	private void SetFloatButton(UiButton btn)
	{
		// Reselecting the current button is ignored, so a y taken mid-float is never captured as
		// the rest position.
		if(btn != null && btn != mFloatBtn)
		{
			mFloatAble = false;
			if(mFloatBtn != null)
				mFloatBtn._showRect.y = mFloatOrigY;
			mFloatBtn = btn;
			mFloatOrigY = (int)btn._showRect.y;
			// Floating is switched on for the new button even if it was off before.
			mFloatAble = true;
		}
	}
	//-------------------------------------------------------------------------------
	private bool DoButtonAction(UiControl button)
	{
		if(button == mFleetBlueBtn || button == mBlueProgressBtn)
		{
			// The progress label's enabled state stands for the fleet being unlocked; a click on a
			// locked fleet opens the unlock-all purchase.
			if(mBlueProgressLabel.IsEnable())
			{
				HideAllCover();
				HideAllLogo();
				mLogoBlue.Show();
				mMapCoverBlue.Show();
				SetFloatButton(mFleetBlueBtn);
				ShowFleetInfo(1);
				SetDifficulty(1);
			}else{
				CareerManager.Instance().PurchaseUnlockAllMap();
			}
		}
		else if(button == mFleetPurpleBtn || button == mPurpleProgressBtn)
		{
			// Same handling for the purple fleet 2.
			if(mPurpleProgressLabel.IsEnable())
			{
				HideAllCover();
				HideAllLogo();
				mLogoPurple.Show();
				mMapCoverPurple.Show();
				SetFloatButton(mFleetPurpleBtn);
				ShowFleetInfo(2);
				SetDifficulty(2);
			}else{
				CareerManager.Instance().PurchaseUnlockAllMap();
			}
		}
		else if(button == mFleetOrangeBtn || button == mOrangeProgressBtn)
		{
			// Same handling for the orange fleet 3.
			if(mOrangeProgressLabel.IsEnable())
			{
				HideAllCover();
				HideAllLogo();
				mLogoOrange.Show();
				mMapCoverOrange.Show();
				SetFloatButton(mFleetOrangeBtn);
				ShowFleetInfo(3);
				SetDifficulty(3);
			}else{
				CareerManager.Instance().PurchaseUnlockAllMap();
			}
		}
		else if(button == mFleetGreenBtn || button == mGreenProgressBtn)
		{
			// Same handling for the green fleet 4.
			if(mGreenProgressLabel.IsEnable())
			{
				HideAllCover();
				HideAllLogo();
				mLogoGreen.Show();
				mMapCoverGreen.Show();
				SetFloatButton(mFleetGreenBtn);
				ShowFleetInfo(4);
				SetDifficulty(4);
			}else{
				CareerManager.Instance().PurchaseUnlockAllMap();
			}
		}
		else if(button == mBattleBtn)
		{
			// Outside the first game, the story dialog opens for the selected fleet; nothing
			// happens when the selected fleet is 0.
			if(!PlayerInfoManager.Instance().GetIsFirstInGame())
			{
				UipTalking talking = (UipTalking)G.UiMgr.GetUiPage(typeof(UipTalking));
				if(talking && PlayerInfoManager.Instance().GetSelectedFeet() != 0)
					talking.Setup(PlayerInfoManager.Instance().GetSelectedFeet());
			}
			else if(PlayerInfoManager.Instance().GetIsFirstInGame())
			{
				// In the first game, the tutorial mask is cleared and hidden before either the
				// garage or the tutorial match opens.
				TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
				TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
				if(!GarageManager.Instance().IsSelectedCarBuy())
				{
					UipDefaultBackGround bgUi = (UipDefaultBackGround)G.UiMgr.GetUiPage(typeof(UipDefaultBackGround));
					if(bgUi)
					{
						Hide();
						bgUi.ShowGarage(GameMessageManager.Instance().GetString(1075));
					}
				}else{
					// Starts the tutorial match on level data 150 at normal speed and marks this
					// page to reopen; a failed start is only logged.
					G.GameCtrlMgr.GetDataMainMenu().SetMode(EGameCtrlMode.Tutorial);
					GameCtrlData gameCtrlData = new GameCtrlData();
					gameCtrlData.SetObject ("NormalSpeed", new NormalSpeedGameData ());
					if(!G.GameCtrlMgr.BeginNewMatch(G.LevelDataMgr.GetData(150),gameCtrlData))
					{
						Debug.Log("Cant start Match-150");
					}
					G.GameCtrlMgr.GetDataMainMenu().SetOpenPage(typeof(UipStroy));
				}
			}
		}
		return false;
	}
	//-------------------------------------------------------------------------------
	private void ShowFleetInfo(int fleetId)
	{
		FleetDataParam dataParam = StroyManager.Instance().GetFleetDataParam(fleetId);
		if(dataParam != null)
		{
			// Focusing a fleet also stores it as the player's selected fleet; when the fleet has
			// no parameters, the selection becomes 0 and the texts are cleared.
			PlayerInfoManager.Instance().SetSelectedFeet(fleetId);
			mFleetName.SetText(dataParam.mFleetName);
			mFleetDesc.SetText(dataParam.mFleetDesc);
			// Before the fleet's first finish, message 1103 follows the pass award; after it, the
			// pass reward text follows instead.
			if(!CareerManager.Instance().IsFirsitFinish(fleetId))
				mPassAward.SetText(dataParam.mPassAward + GameMessageManager.Instance().GetString(1103));
			else
				mPassAward.SetText(dataParam.mPassAward+dataParam.mPassReward);
		}else{
			PlayerInfoManager.Instance().SetSelectedFeet(0);
			mFleetName.SetText(String.Empty);
			mFleetDesc.SetText(String.Empty);
			mPassAward.SetText(String.Empty);
		}
	}
	//-------------------------------------------------------------------------------
	private void ClearFleetInfo()
	{
		mFleetName.SetText(String.Empty);
		mFleetDesc.SetText(String.Empty);
		mPassAward.SetText(String.Empty);
	}
	//-------------------------------------------------------------------------------
	private void HideAllCover()
	{
		mMapCoverBlue.Hide();
		mMapCoverPurple.Hide();
		mMapCoverOrange.Hide();
		mMapCoverGreen.Hide();
	}
	//-------------------------------------------------------------------------------
	private void HideAllLogo()
	{
		mLogoBlue.Hide();
		mLogoPurple.Hide();
		mLogoOrange.Hide();
		mLogoGreen.Hide();
	}
	//-------------------------------------------------------------------------------
	public override void OnButtonClick (UiButton button, int type)
	{
		if(type==0)
			DoButtonAction(button);
	}
	//-------------------------------------------------------------------------------
	public void OnUnlockAllLevel ()
	{
		// Only the lock and progress states are refreshed after unlocking; the focused fleet stays
		// as it was.
		ReflashLogoStatus();
	}
}
