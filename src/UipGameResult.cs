/*
 * Race result page. ShowTutorialResult, ShowQuickResult and the six-argument ShowResult each fill
 * in the title, rank, stars, badge texture, times and chest widgets, record the win and the mode,
 * and then show the page. OnShow chooses the lose tip and the layout of the chest and purchase
 * buttons, and registers the page for ranker notifications, which OnHide removes. When the "Show"
 * animation finishes, AnimCallBack starts the money counter that Tick animates from 0 to the
 * awarded amount. Clicks go through DoButtonAction to restart, next race, main menu, chest or
 * purchase, and the next and menu actions pick the career or quick-match managers according to
 * mStroyMode.
 */
using System;
using Boo.Lang.Runtime;
[Serializable()]
public class UipGameResult : UiPage, IRanker
{
    public UiBox mBackGroundImage;
    public UiBox mItemBg;
    public UiBox mWinTitle;
    public UiBox mLostTitle;
    public UiTimeCount mResultTime;
    public UiBox mNotFinish;
    public UiNumber mRank;
    public UiTimeCount mBestTime;
    public UiNumber mGetMoney;
    public UiAnimLabel mLoseTips;
    public UiButton mBtnRestart;
    public UiButton mBtnNext;
    public UiButton mBtnMainMenu;
    public UiBox[] mStarList;
    public UiBox[] mGetStarList;
    public UiBox mChestBox;
    public UiAnimLabel mChestLabel;
    public UiBox mAmazingBox;
    public UiBox mDoubleBox;
    public UiToggleBox mBtnOpenChest;
    public UiToggleBox mBtnPurchase;
    public UnityEngine.Texture2D[] mAmazingTexture;
    /// <summary>
    /// Set true by the six-argument ShowResult and false by ShowTutorialResult. It chooses between
    /// the career and quick-match managers in DoNext, DoBackToMainMenu and ShowToast, and it gates
    /// the lose tip in RemindLoseTip.
    /// </summary>
    private bool mStroyMode;
    private bool mIsWin;
    /// <summary>
    /// Seconds the money count-up takes; the constructor sets it to 1.
    /// </summary>
    private float mTotalTime;
    /// <summary>
    /// Seconds accumulated by Tick since the count-up started.
    /// </summary>
    private float mTimePass;
    /// <summary>
    /// Set when the "Show" animation completes; from then on Tick drives the money display.
    /// </summary>
    private bool mPlay;
    /// <summary>
    /// Awarded money. The checked cast from int throws OverflowException when getMoney is negative.
    /// </summary>
    private uint mGetMoneyCount;
    public UipGameResult ()
    {
        mTotalTime = 1;
    }

    /// <summary>
    /// Registers every serialized child with the page, including both star arrays.
    /// </summary>
    public override void CreateChild ()
    {
        AddControl(mBackGroundImage);
        AddControl(mItemBg);
        AddControl(mWinTitle);
        AddControl(mLostTitle);
        AddControl(mResultTime);
        AddControl(mBtnRestart);
        AddControl(mBtnNext);
        AddControl(mBtnMainMenu);
        AddControl(mRank);
        AddControl(mNotFinish);
        AddControl(mBestTime);
        AddControl(mGetMoney);
        AddControl(mStarList);
        AddControl(mGetStarList);
        AddControl(mLoseTips);
        AddControl(mChestBox);
        AddControl(mChestLabel);
        AddControl(mAmazingBox);
        AddControl(mDoubleBox);
        AddControl(mBtnOpenChest);
        AddControl(mBtnPurchase);
    }

    /// <summary>
    /// Hides both titles; each Show method then turns on the one that applies.
    /// </summary>
    public override void Init ()
    {
        mWinTitle.Hide();
        mLostTitle.Hide();
    }

    public override void OnShow ()
    {
        // Both animations use the name "Show", which AnimCallBack checks for to detect that the
        // page has finished appearing.
        G.UipAnimMgr.AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
        G.UipAnimMgr.AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2F, 0.2F);
        // On a loss in story mode, RemindLoseTip may replace the tip text, but only for one
        // particular career race. Otherwise the tip comes from HelpTipsManager.
        if (!mIsWin)
        {
            if (mStroyMode)
                RemindLoseTip();
            else
                mLoseTips.SetText(HelpTipsManager.Instance().GetLoseTips());
            mLoseTips.Show();
        }
        else
            mLoseTips.Hide();
        // The chest button appears only after a win. The purchase button appears while the first
        // purchase is available, and the double box takes its place otherwise.
        mBtnOpenChest.SetVisible(mIsWin);
        mBtnPurchase.SetVisible(WalletManager.Instance().CanFristPurchase());
        mDoubleBox.SetVisible(!WalletManager.Instance().CanFristPurchase());
        // When exactly one of the two buttons is visible, it is centred horizontally; for example,
        // a 1280-wide screen and a 200-wide button give x = 540. When both or neither are visible,
        // the positions are left unchanged.
        if ((!mBtnOpenChest.IsVisible() && mBtnPurchase.IsVisible()) || (mBtnOpenChest.IsVisible() && !mBtnPurchase.IsVisible()))
        {
            UiControl tmpCtrl = !mBtnOpenChest.IsVisible() ? (UiControl)mBtnPurchase : (UiControl)mBtnOpenChest;
            if (tmpCtrl != null)
                tmpCtrl.SetX(checked(UnityEngine.Screen.width - tmpCtrl.GetWidth()) / 2);
        }
        // While registered, the ranker manager can call back into this page, for example through
        // GetIMSI; OnHide unregisters the page.
        PlayerRankerManager.Instance().RegisterNotify(this);
    }

    public override void OnHide ()
    {
        PlayerRankerManager.Instance().UnRegisterNotify(this);
    }

    public void ShowContinueButton ()
    {
    }

    public override void AnimCallBack (UiPageAnimationManager.AnimInfo animInfo)
    {
        // Only the completion of the "Show" animation starts the money count-up and the star and
        // badge animations, and a chest pops only after a win.
        if (animInfo.mAnimName == "Show")
        {
            mPlay = true;
            // The scale animation plays on every entry of mGetStarList, including the stars that
            // the Show methods hid.
            for (int i = 0; i < ((Array)mGetStarList).Length; i = checked(i + 1))
            {
                mGetStarList[i].PlayScaleAnim();
            }
            mAmazingBox.PlayScaleAnim();
            mAmazingBox.PlayFadeAnim();
            mDoubleBox.PlayScaleAnim();
            mDoubleBox.PlayFadeAnim();
            if (mIsWin)
                ChestManager.Instance().PopChest();
        }
    }

    public override void Tick (float deltaTime)
    {
        if (mPlay)
        {
            mTimePass += deltaTime;
            // Lerp clamps its fraction to 0..1, so the display stops at the awarded amount. For
            // example, an award of 500 with mTotalTime 1 and 0.3 s elapsed shows 150.
            int curMoney = checked((int)UnityEngine.Mathf.Lerp(0, unchecked((int)mGetMoneyCount), mTimePass / mTotalTime));
            mGetMoney.SetCurValue(curMoney);
        }
    }

    /// <summary>
    /// A tutorial race always counts as a win with all three stars and the first badge texture,
    /// whatever rank is passed in.
    /// </summary>
    public void ShowTutorialResult (float time, int rank, int getMoney, float bestTime)
    {
        mIsWin = true;
        mGetMoneyCount = checked((uint)getMoney);
        // Each win adds one chest through PlayerInfoManager.
        PlayerInfoManager.Instance().ChestAddition(1);
        mChestBox.Show();
        mChestLabel.Show();
        mStroyMode = false;
        mWinTitle.Show();
        mLostTitle.Hide();
        mNotFinish.Hide();
        mRank.Show();
        int starNum = 3;
        mAmazingBox.SetTexture(mAmazingTexture[0]);
        for (int i = 1; i <= 3; i = checked(i + 1))
        {
            if (i <= starNum)
                mGetStarList[checked(i - 1)].Show();
            else
                mGetStarList[checked(i - 1)].Hide();
        }
        mRank.SetCurValue(rank);
        mBestTime.SetTime(bestTime);
        // The money starts at 0 and counts up in Tick only after the show animation ends.
        mGetMoney.SetCurValue(0);
        mResultTime.Show();
        mResultTime.SetTime(time);
        Show();
    }

    public void ShowQuickResult (bool isWin, bool newRecord, float time, int rank, int getMoney, float bestTime)
    {
        mIsWin = isWin;
        mGetMoneyCount = checked((uint)getMoney);
        if (isWin)
        {
            mWinTitle.Show();
            mLostTitle.Hide();
            PlayerInfoManager.Instance().ChestAddition(1);
            mChestBox.Show();
            mChestLabel.Show();
            mNotFinish.Hide();
            mRank.Show();
        }
        else
        {
            mLostTitle.Show();
            mWinTitle.Hide();
            mChestBox.Hide();
            mChestLabel.Hide();
            mNotFinish.Show();
            mRank.Hide();
        }
        mRank.SetCurValue(rank);
        // Stars depend on rank only for a win: rank 1 gives 3 stars, rank 2 gives 2, rank 3 gives
        // 1, and a lower rank or any loss gives 0.
        int starNum = 0;
        if (rank <= 3)
            starNum = !isWin ? 0 : checked(3 - rank + 1);
        // A win uses badge texture index rank - 1 (rank 1 gives index 0), and a loss always uses
        // index 3.
        mAmazingBox.SetTexture(mAmazingTexture[!isWin ? 3 : checked(rank - 1)]);
        int i = 1;
        // Shows the first starNum entries of mGetStarList and hides the rest; the loop indexes
        // entries 0 to 2.
        for (; i <= 3; i = checked(i + 1))
        {
            if (i <= starNum)
                mGetStarList[checked(i - 1)].Show();
            else
                mGetStarList[checked(i - 1)].Hide();
        }
        CareerChildData childData = QuickMatchManager.Instance().GetLastCareerChildData();
        // A first place shows the toast unless the last quick-match entry has child id 9.
        if (childData != null && 1 == rank && childData.mChildId != 9)
            ShowToast();
        mRank.SetCurValue(rank);
        mBestTime.SetTime(bestTime);
        mGetMoney.SetCurValue(0);
        mResultTime.Show();
        mResultTime.SetTime(time);
        Show();
        // Runs after Show, with the same childData that was read above, which may be null.
        QuickMatchManager.Instance().CheckCarBag(childData, mIsWin);
    }

    /// <summary>
    /// Career (story) result. It matches ShowQuickResult but also sets story mode, records a first
    /// loss at career level 1, and manages test drives.
    /// </summary>
    public void ShowResult (bool isWin, bool newRecord, float time, int rank, int getMoney, float bestTime)
    {
        mStroyMode = true;
        mIsWin = isWin;
        mGetMoneyCount = checked((uint)getMoney);
        if (isWin)
        {
            mWinTitle.Show();
            mLostTitle.Hide();
            PlayerInfoManager.Instance().ChestAddition(1);
            mChestBox.Show();
            mChestLabel.Show();
            mNotFinish.Hide();
            mRank.Show();
        }
        else
        {
            mLostTitle.Show();
            mWinTitle.Hide();
            mChestBox.Hide();
            mChestLabel.Hide();
            mNotFinish.Show();
            mRank.Hide();
        }
        mRank.SetCurValue(rank);
        int starNum = 0;
        if (rank <= 3)
            starNum = !isWin ? 0 : checked(3 - rank + 1);
        mAmazingBox.SetTexture(mAmazingTexture[!isWin ? 3 : checked(rank - 1)]);
        int i = 1;
        for (; i <= 3; i = checked(i + 1))
        {
            if (i <= starNum)
                mGetStarList[checked(i - 1)].Show();
            else
                mGetStarList[checked(i - 1)].Hide();
        }
        CareerChildData childData = CareerManager.Instance().GetLastCareerChildData();
        // Losing at career level 1 is reported to CareerManager together with the race's child id.
        if (childData != null && 1 == childData.mCareerLevel && !isWin)
            CareerManager.Instance().UpdateLoseFirstGame(childData.mChildId);
        if (1 == rank)
        {
            // First place shows the toast except for the race with career level 4 and match type
            // 4.
            if (!(childData.mCareerLevel == 4 && childData.mMatchType == 4))
                ShowToast();
        }
        mRank.SetCurValue(rank);
        mBestTime.SetTime(bestTime);
        mGetMoney.SetCurValue(0);
        mResultTime.Show();
        mResultTime.SetTime(time);
        Show();
        CareerManager.Instance().CheckCarBag(childData, mIsWin);
        // A loss starts test-drive detection for this race; ResetTestDrive then runs after every
        // career result, win or loss.
        if (!isWin)
            TestDriveManager.Instance().BeginDetect(childData);
        TestDriveManager.Instance().ResetTestDrive();
    }

    /// <summary>
    /// Sets only the title and hides the result time; rank, stars, money and mode keep whatever
    /// earlier calls left.
    /// </summary>
    public void ShowResult (bool isWin)
    {
        if (isWin)
        {
            mWinTitle.Show();
            mLostTitle.Hide();
        }
        else
        {
            mLostTitle.Show();
            mWinTitle.Hide();
        }
        mResultTime.Hide();
        Show();
    }

    private void RemindLoseTip ()
    {
        // Only the career race at level 1 with child id 2 replaces the tip, with message 1108; in
        // every other case the text set earlier stays.
        if (mStroyMode && !mIsWin)
        {
            CareerChildData careerData = CareerManager.Instance().GetLastCareerChildData();
            if (careerData != null && 1 == careerData.mCareerLevel && 2 == careerData.mChildId)
                mLoseTips.SetText(GameMessageManager.Instance().GetString(1108));
        }
    }

    /// <summary>
    /// Compares the clicked control against each button through Boo's runtime equality. The return
    /// value is always false, and OnButtonClick ignores it.
    /// </summary>
    private bool DoButtonAction (UiControl button)
    {
        if (RuntimeServices.EqualityOperator(button, mBtnRestart))
            DoRestart();
        else if (RuntimeServices.EqualityOperator(button, mBtnNext))
            DoNext();
        else if (RuntimeServices.EqualityOperator(button, mBtnMainMenu))
            DoBackToMainMenu();
        else if (RuntimeServices.EqualityOperator(button, mBtnOpenChest))
            DoOpenChest();
        else if (RuntimeServices.EqualityOperator(button, mBtnPurchase))
            DoPurchase();
        return false;
    }

    private void DoOpenChest ()
    {
        ChestManager.Instance().ShowChestPage();
    }

    private void DoPurchase ()
    {
        PurchaseManager.Instance().ShowPrivilege();
    }

    private void DoRestart ()
    {
        // During the tutorial a restart is refused and a toast with message 1109 is shown instead.
        if (EGameCtrlMode.Tutorial == G.GameCtrlMgr.GetCurMode())
            RemindTutorial(GameMessageManager.Instance().GetString(1109));
        else
            G.GameCtrlMgr.RestartMatch();
    }

    private void RemindTutorial (string str)
    {
        SystemCaller.Instance().CreateToast(str);
    }

    /// <summary>
    /// Tutorial mode simply aborts the match. Otherwise the next entry in the current mode is
    /// looked up. If it exists and its level data loads, an unlocked entry starts at once, while a
    /// locked one aborts the match and reminds the player to unlock it. A missing level returns
    /// with nothing done, and a null last entry also does nothing. With no next entry, story mode
    /// handles the end of its chain before aborting, and quick mode just aborts.
    /// </summary>
    private void DoNext ()
    {
        if (EGameCtrlMode.Tutorial == G.GameCtrlMgr.GetCurMode())
            G.GameCtrlMgr.AbortMatch();
        else
        {
            CareerChildData lastChildData = null;
            CareerChildData nextChildData = null;
            LevelData nextLevelData = null;
            if (mStroyMode)
            {
                lastChildData = CareerManager.Instance().GetLastCareerChildData();
                if (lastChildData != null)
                {
                    nextChildData = CareerManager.Instance().GetNextChildData(lastChildData);
                    if (nextChildData != null)
                    {
                        nextLevelData = G.LevelDataMgr.GetData(nextChildData.mMapId);
                        if (nextLevelData == null)
                            return;
                        if (!CareerManager.Instance().GetCareerChildIsLock(nextChildData.mCareerLevel, nextChildData.mChildId))
                            CareerManager.Instance().CareerChanllenge(nextChildData.mMatchType, nextChildData, nextLevelData);
                        else
                        {
                            G.GameCtrlMgr.AbortMatch();
                            CareerManager.Instance().RemindUnlock();
                        }
                    }
                    else
                    {
                        if (mIsWin)
                        {
                            // Selects the following career level, capped at 4: level 2 becomes 3,
                            // and level 4 stays 4. It also makes the main menu open the story page
                            // after the abort.
                            PlayerInfoManager.Instance().SetSelectedFeet(checked(lastChildData.mCareerLevel + 1) <= 4 ? checked(lastChildData.mCareerLevel + 1) : 4);
                            G.GameCtrlMgr.GetDataMainMenu().SetOpenPage(typeof(UipStroy));
                        }
                        G.GameCtrlMgr.AbortMatch();
                    }
                }
            }
            else
            {
                lastChildData = QuickMatchManager.Instance().GetLastCareerChildData();
                if (lastChildData != null)
                {
                    nextChildData = QuickMatchManager.Instance().GetNextChildData(lastChildData);
                    if (nextChildData != null)
                    {
                        nextLevelData = G.LevelDataMgr.GetData(nextChildData.mMapId);
                        if (nextLevelData == null)
                            return;
                        if (!QuickMatchManager.Instance().GetCareerChildIsLock(nextChildData.mCareerLevel, nextChildData.mChildId))
                            QuickMatchManager.Instance().QuickChanllenge(nextChildData.mMatchType, nextChildData, nextLevelData);
                        else
                        {
                            G.GameCtrlMgr.AbortMatch();
                            QuickMatchManager.Instance().RemindUnlock();
                        }
                    }
                    else
                        G.GameCtrlMgr.AbortMatch();
                }
            }
        }
    }

    /// <summary>
    /// Outside story mode this always aborts the match. In story mode it mirrors the end-of-chain
    /// handling in DoNext, so a win on the last race still moves the story selection forward. A
    /// null last entry leaves the page as it is.
    /// </summary>
    private void DoBackToMainMenu ()
    {
        CareerChildData lastChildData = null;
        CareerChildData nextChildData = null;
        if (mStroyMode)
        {
            lastChildData = CareerManager.Instance().GetLastCareerChildData();
            if (lastChildData != null)
            {
                nextChildData = CareerManager.Instance().GetNextChildData(lastChildData);
                if (nextChildData != null)
                    G.GameCtrlMgr.AbortMatch();
                else
                {
                    if (mIsWin)
                    {
                        PlayerInfoManager.Instance().SetSelectedFeet(checked(lastChildData.mCareerLevel + 1) <= 4 ? checked(lastChildData.mCareerLevel + 1) : 4);
                        G.GameCtrlMgr.GetDataMainMenu().SetOpenPage(typeof(UipStroy));
                    }
                    G.GameCtrlMgr.AbortMatch();
                }
            }
        }
        else
            G.GameCtrlMgr.AbortMatch();
    }

    private void ShowToast ()
    {
        // Collects the toast text by Boo string concatenation. Message 1110 is added when the next
        // entry is locked, and in story mode a newline and message 1126 follow when a test drive
        // is available. The toast is then requested with whatever was gathered, which may be
        // empty.
        string str = string.Empty;
        CareerChildData lastChildData = null;
        CareerChildData nextChildData = null;
        if (mStroyMode)
        {
            lastChildData = CareerManager.Instance().GetLastCareerChildData();
            if (lastChildData != null)
            {
                nextChildData = CareerManager.Instance().GetNextChildData(lastChildData);
                if (nextChildData != null && CareerManager.Instance().GetCareerChildIsLock(nextChildData.mCareerLevel, nextChildData.mChildId))
                    str = RuntimeServices.op_Addition(str, GameMessageManager.Instance().GetString(1110));
            }
            if (TestDriveManager.Instance().GetCurrentCanTestDrive())
                str = RuntimeServices.op_Addition(str, RuntimeServices.op_Addition("\n", GameMessageManager.Instance().GetString(1126)));
        }
        else
        {
            lastChildData = QuickMatchManager.Instance().GetLastCareerChildData();
            if (lastChildData != null)
            {
                nextChildData = QuickMatchManager.Instance().GetNextChildData(lastChildData);
                if (nextChildData != null && QuickMatchManager.Instance().GetCareerChildIsLock(nextChildData.mCareerLevel, nextChildData.mChildId))
                    str = RuntimeServices.op_Addition(str, GameMessageManager.Instance().GetString(1110));
            }
        }
        SystemCaller.Instance().CreateToast(str, 2, 1000);
    }

    public override void OnButtonClick (UiButton button, int type)
    {
        // Only click type 0 triggers a button action.
        if (type == 0)
            DoButtonAction(button);
    }

    public void UpdateRanker (G2C_TopList lisr)
    {
    }

    /// <summary>
    /// Opens the chest page only when the ranker manager reports that a code was received.
    /// </summary>
    public void GetIMSI (string str)
    {
        if (PlayerRankerManager.Instance().IsGetCode())
            ChestManager.Instance().ShowChestPage();
    }

    public void UpdateRankerText (G2C_RequestRankInfo info)
    {
    }

    public override void Main ()
    {
    }
}
