/*
 * Runs one single-player normal speed race from level load to the results screen, as a GameCtrl
 * that also listens for the countdown, race events and its own wait timers. OnGameLoaded builds
 * the level, the host craft, the AI crafts and the UI, then starts a timer whose integer code
 * steps OnRaceWaitTimer through the fade-in and the countdown; OnMatchBeginCountDown then releases
 * the cars and enters Playing. When the host finishes, MatchOver stops the race and shows success
 * or failure, and a further timer code leads to MatchResult, which awards stars and money and
 * records the outcome. The private EState value gates the steps: MatchOver acts only from Playing,
 * MatchResult only from MatchOver, and OnUpdate stops ticking the race while in MatchOver.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Registers itself as the listener for the countdown page, the race handler manager and both wait
/// timers, so most of its flow arrives as callbacks rather than through direct calls.
/// </summary>
[Serializable]
public class GCNormalSpeed : GameCtrl, // Inherit from GameCtrl
                             INotifyMatchBeginCountDown,
                             INotifyRaceHander,
                             INotifyRaceWaitTimer
{
    /// <summary>
    /// Phases of one match, in the order the code moves through them; SkipLoading is never set in
    /// this class.
    /// </summary>
    [Serializable]
    public enum EState
    {
        None,
        PreCreateEffect,
        SkipLoading,
        WaitCountDown,
        Playing,
        MatchOver,
        Finish,
        FinishEnd,
    }
    
    /// <summary>
    /// The ordinals of these values, 0 to 5, match the literal codes passed to RaceWaitTimer.Begin
    /// and tested in OnRaceWaitTimer, for example 5 for the wait after the host finishes.
    /// </summary>
    [Serializable]
    public enum ETimerType
    {
        PreCreateEffect,
        BeginWait,
        ResultWait,
        MatchTimeOut,
        DeleteEffect,
        WaitForEndRace,
    }

    private readonly float RESULT_WAIT_TO_CONTINUE = 3.0f;


    private RaceWaitTimer mRaceWaitTimer;
    private UipGameCountDown mUipGameCountDown;
    private ResetCraftBehave mResetCraftBehave;
    private LapTips mLapTips;
    /// <summary>
    /// Ticked in OnUpdate and stopped in OnAbortMatch alongside mRaceWaitTimer, but kept as a
    /// separate timer so that a running effect wait and a race wait do not share one schedule.
    /// </summary>
    private RaceWaitTimer mEffectTimer;
    private uint mFinishEffectId;
    /// <summary>
    /// Read through GetState by every phase check; SetState is the only writer besides this
    /// initializer.
    /// </summary>
    private EState mMatchState = EState.None;
    private WindLineGenerator mWindLineGenerator;
    private NormalSpeedGameData mGCData;
    private UipInGame mUipInGame;
    private UipGameResult mGameResult;
    private UipMatchResult mMatchResult;
    /// <summary>
    /// Stays null unless a stored replay loads at the start signal; OnUpdate ticks it only when
    /// set.
    /// </summary>
    private RepPlayer mRepPlayer;

    public GCNormalSpeed()
    {
        SetMode(EGameCtrlMode.NormalSpeed);
    }

    void SetState(EState state)
    {
        mMatchState = state;
    }

    EState GetState()
    {
        return mMatchState;
    }

    /// <summary>
    /// Only in FinishEnd, the state reached after results are shown, does any touch end the match
    /// through the manager's abort path.
    /// </summary>
    void FinishCheck()
    {
        if (GetState() != EState.FinishEnd)
        {
            return;
        }
        if (InputManager.Instance().IsAnyTouch())
        {
            G.GameCtrlMgr.AbortMatch();
        }
    }

    /// <summary>
    /// Builds the whole race: timers and countdown page first, then the mode data stored under
    /// "NormalSpeed", level, host craft, AI crafts, cameras, HUD settings and UI pages. A missing
    /// game data object, too few start points or a missing AI car parameter returns early and
    /// leaves the race half built.
    /// </summary>
    public override void OnGameLoaded()
    {
        mRaceWaitTimer = new RaceWaitTimer(this);
        mUipGameCountDown = (UipGameCountDown)G.UiMgr.GetUiPage(typeof(UipGameCountDown));
        mUipGameCountDown.SetNotifyMatchBeginCountDown(this);
        mLapTips = new LapTips();
        mLapTips.PreCreated();
        mEffectTimer = new RaceWaitTimer(this);

        GameCtrlManager.NormalSpeedModeData normalSpeedModeData = G.GameCtrlMgr.GetDataNormalSpeedMode();
        GameCtrlData gameCtrlData = G.GameCtrlMgr.GetCurGameCtrlData();
        mGCData = gameCtrlData.GetObject("NormalSpeed") as NormalSpeedGameData;
        LevelData levelData = normalSpeedModeData.mLevelData;
        if (mGCData == null)
        {
            Debug.LogError("Missing GameData");
            return;
        }

        // A per-race lap count of zero means use the mode default, for example mTotalLap 0 with
        // mTotalRound 3 gives three laps.
        int lapCount = mGCData.mTotalLap != 0 ? mGCData.mTotalLap : normalSpeedModeData.mTotalRound;
        int aiCount = mGCData.mAiCount;

        G.LevelMgr.LoadLevel(levelData.GetLevelID());

        G.AIMgr.OnChangeLevel();
        G.RaceMgr.ReadyNewRace(lapCount);
        IndicatorManager.Instance().LoadIndicator(levelData.mSettingName);
        RandomSceneItemManager.Instance().LoadItems(levelData.GetLevelID(), false);
        Player hostPlayer = G.PlayerMgr.CreateHostPlayer();
        if (hostPlayer == null)
        {
            Debug.LogError("Can't create host player");
        }

        // The garage car is replaced by the test-drive car only in story mode and only when the
        // test id is nonzero.
        int carid = GarageManager.Instance().GetSelectedCarId();
        int num2 = TestDriveManager.Instance().GetTestCarId(mGCData.mCCD);
        if (num2 != 0 && mGCData.mIsStoryMode)
        {
            carid = num2;
        }
        TraceHostPlayerPlayerCraft traceHostPlayerPlayerCraft = TraceHostPlayerPlayerCraft.CreateObj(carid, false);
        traceHostPlayerPlayerCraft.SetCraftSound(true);
        hostPlayer.SetPlayerCraft(traceHostPlayerPlayerCraft);
        traceHostPlayerPlayerCraft.CreateShadow("Prefabs/CraftShadow");

        CarParam carData = CarDataManager.Instance().GetCarData(carid, GarageManager.Instance().GetCurrCarLevel(carid));
        if (carData == null)
        {
            Debug.Log("Missing CarParam");
        }
        else
        {
            traceHostPlayerPlayerCraft.GetCarAi().SetCarParam(carData);
            TraceHostPlayerController traceHostPlayerController = traceHostPlayerPlayerCraft.GetController() as TraceHostPlayerController;
            if (traceHostPlayerController != null)
            {
                traceHostPlayerController.mBanlanceSpeedPercent = carData.MAX_SPEED;
            }

            StartPoint[] startpointList = G.LevelMgr.GetCurrentLevel().GetStartpointList();

            // The host takes the start point right after the AI slots, so the list needs more
            // entries than aiCount: with five AI cars, indexes 0 to 4 go to the AI and index 5 to
            // the host, so six points are needed.
            if (startpointList.Length <= aiCount)
            {
                Debug.LogError("sp List overflow!");
                return;
            }

            StartPoint startPoint = startpointList[aiCount];
            if (startPoint != null)
            {
                traceHostPlayerPlayerCraft.SetPosition(startPoint.GetPoint());
                traceHostPlayerPlayerCraft.ResetDirection(startPoint.GetRotation());
                traceHostPlayerPlayerCraft.CalculateTrace(true, startPoint, lapCount);
            }

            traceHostPlayerPlayerCraft.SetWaitForStart(true);

            // The AI count, car ids, behind percentages and balance speeds are read in parallel by
            // index j, so mAiCarList, mAiParam and mAiParam2 must each hold at least mAiCount
            // entries.
            for (int j = 0; j < mGCData.mAiCount; j++)
            {
                AiPlayer player = G.PlayerMgr.CreateAiPlayer();
                TraceAIPlayerCraft traceAIPlayerCraft = TraceAIPlayerCraft.CreateObj(mGCData.mAiCarList[j], false);
                traceAIPlayerCraft.SetCraftSound(false);
                player.SetPlayerCraft(traceAIPlayerCraft);
                CarParam carData2 = CarDataManager.Instance().GetCarData(mGCData.mAiCarList[j], 1);

                if (carData2 == null)
                {
                    Debug.Log("Missing CarParam-" + mGCData.mAiCarList[j] + " " + 1);
                    return;
                }

                traceAIPlayerCraft.GetCarAi().SetCarParam(carData2);
                TraceAIController traceAIController = traceAIPlayerCraft.GetController() as TraceAIController;

                if (traceAIController != null)
                {
                    traceAIController.SetBehindPercent(mGCData.mAiParam2[j]);
                    traceAIController.mBanlanceSpeedPercent = mGCData.mAiParam[j];
                }

                startPoint = startpointList[j];
                
                if (startPoint != null)
                {
                    traceAIPlayerCraft.SetPosition(startPoint.GetPoint());
                    traceAIPlayerCraft.ResetDirection(startPoint.GetRotation());
                    traceAIPlayerCraft.CalculateTrace(false, startPoint, lapCount);
                }

                traceAIPlayerCraft.SetWaitForStart(true);
            }

            G.CameraMgr.BeginPlayerCamera(traceHostPlayerPlayerCraft.GetCarBodyNode());
            G.CameraMgr.BeginSmallMapCamera(traceHostPlayerPlayerCraft.GetNative());
            G.ScreenEffectMgr.AddScreenCamera(Camera.main);
            mWindLineGenerator = new WindLineGenerator();
            mWindLineGenerator.BeginShow(traceHostPlayerPlayerCraft);
            G.PlayerMgr.ReadyNewRace();
            G.PlayerRankMgr.ReadyNewRace();
            G.RaceHandlerMgr.ReadyNewRace(this);
            G.RaceHandlerMgr.InitAllPlayerRace();
            G.GameCtrlMgr.OnLapChange();
            G.GameCtrlMgr.OnTotalLapChange();
            // Code 0 brings OnRaceWaitTimer to the post-load step one second from now; all cars
            // stay held by SetWaitForStart(true) until the countdown signals the start.
            SetState(EState.PreCreateEffect);
            mRaceWaitTimer.Begin(1f, 0);
            mSetting.mCanPause = true;
            mSetting.mShowSpeed = true;
            mSetting.mShowRank = true;
            mSetting.mShowSmallMap = true;
            mSetting.mShowEnemyPos = true;
            mSetting.mShowMatchTime = true;
            mSetting.mShowLap = true;
            mSetting.mShowItemColumn = true;
            mSetting.mShowN2OPower = true;
            mSetting.mEnableReset = true;
            // Touch screen steering is offered only when gravity (tilt) control is off.
            mSetting.mEnableScreenCtrl = !GravityManager.Instance().GetGravity();
            ApplySetting();
            CarEffectManager.Instance().InitEffects();
            mGameResult = (UipGameResult)G.UiMgr.GetUiPage(typeof(UipGameResult));
            mUipInGame = G.UiMgr.GetUiPage("UipInGame") as UipInGame;
            if (mUipInGame)
            {
                mUipInGame.Show();
            }
            mMatchResult = (UipMatchResult)G.UiMgr.GetUiPage(typeof(UipMatchResult));
            G.PlayerRankMgr.UpdateUIShow();            
        }
    }
    /// <summary>
    /// Turns off the screen controls, small map, ranking and car effects, then ends the race in the
    /// handler manager and in the race manager; MatchOver and OnAbortMatch both call it.
    /// </summary>
    public virtual void EndRace()
    {
        ScreenControlManager.Instance().SetActivity(false);
        G.SmallMapMgr.SetActivity(false);
        G.PlayerRankMgr.SetActivity(false);
        CarEffectManager.Instance().Clear();
        if (mWindLineGenerator != null)
        {
            mWindLineGenerator.EndShow();
        }
        if (G.RaceHandlerMgr != null)
        {
            G.RaceHandlerMgr.EndRace();
        }
        if (G.RaceMgr != null)
        {
            G.RaceMgr.EndRace();
        }
    }

    /// <summary>
    /// Ignored unless the state is Playing, which keeps a second call, such as from the host finish
    /// and the countdown callback together, from showing the result page twice.
    /// </summary>
    void MatchOver()
    {
        if (GetState() != EState.Playing)
        {
            Debug.LogError("Match mot playing!! Cur State: " + GetState());
            return;
        }
        if (mUipInGame && mUipInGame.IsVisible())
        {
            mUipInGame.Hide();
        }
        Player hostPlayer = G.PlayerMgr.GetHostPlayer();
        if (hostPlayer != null)
        {
            hostPlayer.GetPlayerCraft().SetCraftSound(false);
            // In ordinary races the top three count as success; in match type 4 only first place
            // does.
            bool flag = G.PlayerRankMgr.GetHostPlayerRank() <= 3;
            if (4 == mGCData.mCCD.mMatchType)
            {
                flag = G.PlayerRankMgr.GetHostPlayerRank() == 1;
            }
            mMatchResult.Show();
            if (flag) mMatchResult.ShowSuccess();
            else mMatchResult.ShowFailed();
        }

        CarEffectManager.Instance().Clear();
        EndRace();
        SetState(EState.MatchOver);
    }

    /// <summary>
    /// Needs the MatchOver state set by MatchOver. Success means the host finished with rank three
    /// or better; the outcome is saved to the career records in story mode or to the quick match
    /// records otherwise, and the total money is added to the wallet.
    /// </summary>
    void MatchResult()
    {
        int hostPlayerRank = 0;
        if (GetState() != EState.MatchOver) Debug.LogError("EState mot MatchOver!! Cur State: " + GetState());
        else
        {
            bool flag = false;
            Player hostPlayer = G.PlayerMgr.GetHostPlayer();
            // A host that has not finished keeps rank 0, so it gets no success flag and no stars.
            if (hostPlayer != null && hostPlayer.GetRaceInfo().IsFinish())
            {
                hostPlayerRank = G.PlayerRankMgr.GetHostPlayerRank();
                if (hostPlayerRank <= 0)
                {
                    Debug.LogError("Can't get host player rank!");
                }
                if (hostPlayerRank <= 3)
                {
                    flag = true;
                }
            }
            if (mUipInGame)
            {
                if (mUipInGame.IsVisible())
                {
                    mUipInGame.Hide();
                }
                mUipInGame.ClearUi();
            }
            if (flag) G.SoundMgr.PlaySound(ESndGameSound.Finish);
            else G.SoundMgr.PlaySound(ESndGameSound.NotFinish);
            int num = hostPlayer.GetMoney();
            if (mGCData.mIsStoryMode)
            {
                if (mGameResult != null)
                {
                    // Match type 4 pays only the winner: first place saves 3 stars and reward
                    // index 0, any other rank saves 0 stars and is shown as rank 7.
                    if (4 == mGCData.mCCD.mMatchType)
                    {
                        int num2 = 0;
                        if (hostPlayerRank == 1)
                        {
                            num2 = 3;
                        }
                        CareerManager.Instance().SaveCareer(mGCData.mCCD, hostPlayer.GetRaceInfo().GetTotalFinishTime(), num2);
                        if (hostPlayerRank == 1)
                        {
                            num += mGCData.mCCD.mReward[hostPlayerRank - 1];
                        }
                        mGameResult.ShowResult(hostPlayerRank == 1, false,
                            hostPlayer.GetRaceInfo().GetTotalFinishTime(), 
                            hostPlayerRank == 1 ? 1 : 7, 
                            num, 
                            CareerManager.Instance().GetBestTime(mGCData.mCCD.mCareerLevel, mGCData.mCCD.mChildId));
                        if (hostPlayerRank == 1)
                        {
                            CareerManager.Instance().RemindFinish(mGCData.mCCD.mCareerLevel);
                        }
                    }
                    else
                    {
                        // Stars are 4 minus rank within the podium: rank 1 gives 3, rank 2 gives
                        // 2, rank 3 gives 1, and any other rank, including 0, gives 0.
                        int num3 = (hostPlayerRank >= 1 && hostPlayerRank <= 3) ? (3 - hostPlayerRank + 1) : 0;
                        CareerManager.Instance().SaveCareer(mGCData.mCCD, hostPlayer.GetRaceInfo().GetTotalFinishTime(), num3);
                        if (flag)
                        {
                            // The reward table is indexed by rank minus one, so rank 2 takes
                            // mReward[1].
                            num += mGCData.mCCD.mReward[hostPlayerRank - 1];
                        }
                        mGameResult.ShowResult(flag, false,
                            hostPlayer.GetRaceInfo().GetTotalFinishTime(), 
                            hostPlayerRank, 
                            num, 
                            CareerManager.Instance().GetBestTime(mGCData.mCCD.mCareerLevel, mGCData.mCCD.mChildId));
                    }
                }
                // Only a win unlocks the next map, in either mode.
                if (1 == hostPlayerRank)
                {
                    CareerManager.Instance().UnlockNextMap(mGCData.mCCD);
                }
            }
            else
            {
                QuickMatchManager.Instance().SaveCareer(mGCData.mCCD, hostPlayer.GetRaceInfo().GetTotalFinishTime(), (hostPlayerRank >= 1 && hostPlayerRank <= 3) ? (3 - hostPlayerRank + 1) : 0);
                if (mGameResult != null)
                {
                    mGameResult.ShowQuickResult(flag, false,
                        hostPlayer.GetRaceInfo().GetTotalFinishTime(), 
                        hostPlayerRank, 
                        num, 
                        QuickMatchManager.Instance().GetBestTime(mGCData.mCCD.mCareerLevel, mGCData.mCCD.mChildId));
                }
                if (1 == hostPlayerRank)
                {
                    QuickMatchManager.Instance().UnlockNextMap(mGCData.mCCD);
                }
            }
            // num starts from the host player's own money and includes the reward only on success,
            // so the wallet receives both.
            WalletManager.Instance().MoneyAddition(num);
            SetState(EState.Finish);
            // Calls the timer handler directly with code 2 to move to FinishEnd at once, with no
            // wait.
            OnRaceWaitTimer(2);
        }
    }

    

    /// <summary>
    /// Shows the result banner right away, then code 5 after two seconds freezes the AI and opens
    /// the full results; going back is blocked meanwhile.
    /// </summary>
    void MatchFinish()
    {
        MatchOver();
        mRaceWaitTimer.Begin(2f, 5);
        G.GameCtrlMgr.SetCanBack(false);
    }

    /// <summary>
    /// Unloads loaded objects and scene items and saves the gravity setting; OnAbortMatch repeats
    /// these steps before its own teardown.
    /// </summary>
    public override void OnGameDestroy()
    {
        ObjectLoader.UnLoad();
        RandomSceneItemManager.Instance().OnGameDestroy();
        GravityManager.Instance().SaveGravity();
    }

    /// <summary>
    /// Timers tick first, so a phase change they cause applies to the same frame's race update; the
    /// race and race handler are frozen in MatchOver, and the rank UI refreshes only while Playing.
    /// </summary>
    public override void OnUpdate(float deltaTime)
    {
        if (mRaceWaitTimer != null)
        {
            mRaceWaitTimer.Update(deltaTime);
        }
        if (mEffectTimer != null)
        {
            mEffectTimer.Update(deltaTime);
        }
        if (G.RaceMgr != null && GetState() != EState.MatchOver)
        {
            G.RaceMgr.Update(deltaTime);
        }
        if (G.PlayerMgr != null)
        {
            G.PlayerMgr.Update(deltaTime);
        }
        if (mRepPlayer != null)
        {
            mRepPlayer.Update(deltaTime);
        }
        if (G.RaceHandlerMgr != null && GetState() != EState.MatchOver)
        {
            G.RaceHandlerMgr.Update(deltaTime);
        }
        if (mWindLineGenerator != null)
        {
            mWindLineGenerator.Update();
        }
        if (GetState() == EState.Playing)
        {
            G.PlayerRankMgr.UpdateRankUI();
        }
    }

    /// <summary>
    /// The camera updates after all cars have moved in OnUpdate, so it follows their positions for
    /// this frame.
    /// </summary>
    public override void OnLateUpdate(float deltaTime)
    {
        if (G.CameraMgr != null)
        {
            G.CameraMgr.Update(deltaTime);
        }
    }

    /// <summary>
    /// Starts a fresh match with the same level and the same game data object under "NormalSpeed",
    /// the key OnGameLoaded reads back.
    /// </summary>
    public override void OnRestartMatch()
    {
        GameCtrlManager.NormalSpeedModeData normalSpeedModeData = G.GameCtrlMgr.GetDataNormalSpeedMode();
        GameCtrlData gameCtrlData = new GameCtrlData();
        gameCtrlData.SetObject("NormalSpeed", mGCData);
        if (!G.GameCtrlMgr.BeginNewMatch(normalSpeedModeData.mLevelData, gameCtrlData))
        {
            Debug.LogError("can not restart");
        }
    }

    /// <summary>
    /// Resets the state to None first, then clears the UI, ends the race, stops any running timers
    /// and countdown, and finally deletes every player and unloads the level.
    /// </summary>
    public override void OnAbortMatch()
    {
        SetState(EState.None);
        ObjectLoader.UnLoad();
        RandomSceneItemManager.Instance().OnGameDestroy();
        GravityManager.Instance().SaveGravity();
        if (mUipInGame)
        {
            if (mUipInGame.IsVisible())
            {
                mUipInGame.Hide();
            }
            mUipInGame.ClearUi();
        }
        EndRace();
        if (mGameResult && mGameResult.IsVisible())
        {
            mGameResult.Hide();
        }
        if (mRaceWaitTimer != null && mRaceWaitTimer.IsBegin())
        {
            mRaceWaitTimer.End();
        }
        if (mUipGameCountDown && mUipGameCountDown.IsBegin())
        {
            mUipGameCountDown.EndCountDown();
        }
        if (mEffectTimer != null && mEffectTimer.IsBegin())
        {
            mEffectTimer.End();
        }
        mLapTips.Deactivate();
        G.CameraMgr.EndPlayerCamera();
        G.CameraMgr.EndSmallMapCamera();
        G.SmallMapMgr.SetActivity(false);
        G.PlayerMgr.DeleteAllPlayer();
        G.LevelMgr.UnLoadLevel();
    }

    /// <summary>
    /// Only the host's laps update the lap display; the lap tip is skipped once the host has
    /// finished.
    /// </summary>
    public virtual void OnRaceNewLap(Player player)
    {
        if (player == G.PlayerMgr.GetHostPlayer())
        {
            G.GameCtrlMgr.OnLapChange();
            if (!player.GetRaceInfo().IsFinish())
            {
                mLapTips.Activate(player.GetRaceInfo().GetCurLap(), G.RaceMgr.GetRace().GetTotalLap());
            }
        }
    }

    /// <summary>
    /// Every finisher is recorded for ranking, but only the host's finish ends the match.
    /// </summary>
    public virtual void OnRaceFinish(Player player)
    {
        G.PlayerRankMgr.AddFinishPlayer(player);
        if (player.IsHost())
        {
            MatchFinish();
        }
    }

    public virtual void OnRaceShowReverseTip(Player player)
    {
    }

    public virtual void OnRaceHideReverseTip(Player player)
    {
    }

    /// <summary>
    /// Resets only the host's craft, and only when a reset behaviour exists.
    /// </summary>
    public virtual void OnRaceResetCheckpoint(Player player)
    {
        if (player == G.PlayerMgr.GetHostPlayer() && mResetCraftBehave != null)
        {
            mResetCraftBehave.Start(player);
        }
    }

    /// <summary>
    /// Called by the countdown page: releases every car from its start hold and clears its
    /// initial-position flag before the race and race handler begin, so no car moves before the
    /// race clock starts.
    /// </summary>
    public virtual void OnMatchBeginCountDown()
    {
        Player[] allPlayerArray = G.PlayerMgr.GetAllPlayerArray();

        for (int i = 0; i < allPlayerArray.Length; i++)
        {
            allPlayerArray[i].GetPlayerCraft().SetWaitForStart(false);
            allPlayerArray[i].GetPlayerCraft().SetInitPos(false);
        }

        if (G.RaceMgr != null)
        {
            G.RaceMgr.BeginRace();
        }

        if (G.RaceHandlerMgr != null)
        {
            G.RaceHandlerMgr.BeginRace();
        }

        // The stored replay, if there is one, races along as a ghost (a shadow outside the
        // ranking) from the start signal, in the selected car.
        RepPlayerCraft repCraft = G.RepMgr.LoadRep(1) ? RepPlayerCraft.CreateObj(GarageManager.Instance().GetSelectedCarId(), 1) : null;
        if (repCraft != null)
        {
            G.RepMgr.ClearActingReps();
            mRepPlayer = G.PlayerMgr.CreateRepPlayer();
            mRepPlayer.SetPlayerCraft(repCraft);
            repCraft.GetController().InitTarget();
        }

        // Setting Playing last means MatchOver rejects calls until the cars and ghost are fully
        // set up.
        SetState(EState.Playing);
    }

    /// <summary>
    /// Marks every car as held at its initial position while the countdown runs;
    /// OnMatchBeginCountDown clears the flag.
    /// </summary>
    void InitPos()
    {
        Player[] allPlayerArray = G.PlayerMgr.GetAllPlayerArray();

        for (int i = 0; i < allPlayerArray.Length; i++)
        {
            allPlayerArray[i].GetPlayerCraft().SetInitPos(true);
        }
    }

    /// <summary>
    /// Dispatches on the timer code: 0 ends loading and waits for the countdown, 1 starts the
    /// countdown, 2 marks the end, 3 finishes the match, 4 removes the finish billboard, and 5
    /// freezes the other cars and shows results.
    /// </summary>
    public virtual void OnRaceWaitTimer(int userData)
    {
        if (userData == 0)
        {
            ObjectLoader.HidePreLoad();
            G.GameCtrlMgr.EndLoadScene();
            G.CameraMgr.CreatePlayerScreenEffect(new SEFadeOutBlack());
            // Code 1 fires 2.5 seconds later, after the fade from black, and it opens the
            // countdown.
            mRaceWaitTimer.Begin(2.5f, 1);
            ShowToast();
            G.LevelMgr.PlayCurLevelMusic();
            SetState(EState.WaitCountDown);
        }
        else if (userData == 1)
        {
            G.GameCtrlMgr.SetCanBack(true);
            if (mUipGameCountDown)
            {
                mUipGameCountDown.BeginCountDown();
            }
            InitPos();
        }
        else if (userData == 2)
        {
            // FinishEnd is the state in which FinishCheck lets a touch abort the match.
            SetState(EState.FinishEnd);
        }
        else if (userData == 3)
        {
            MatchFinish();
        }
        else if (userData == 4)
        {
            G.ScreenBillboardMgr.DestroyBillboard(mFinishEffectId);
        }
        else if (userData == 5)
        {
            // The host stays enabled and is only held with SetWaitForStart(true); the AI cars are
            // also disabled, frozen and told to finish.
            G.PlayerMgr.ForeachPlayerDo(delegate(Player player)
            {
                player.GetPlayerCraft().SetWaitForStart(true);
                if (!player.IsHost())
                {
                    player.SetEnable(false);
                    player.GetPlayerCraft().FreezeCar();
                    player.StartFinish();
                }
                return true;
            });
            MatchResult();
        }
    }

    /// <summary>
    /// Shows the match toast only when career child data is present.
    /// </summary>
    void ShowToast()
    {
        CareerChildData cCD = mGCData.mCCD;
        if (cCD == null)
        {
            return;
        }
        CareerManager.Instance().ShowMatchToast(mGCData.mCCD);
    }

    /// <summary>
    /// An external end of the countdown also routes through MatchOver, which takes effect only from
    /// Playing.
    /// </summary>
    public virtual void OnFinishCountDown()
    {
        MatchOver();
    }

    /// <summary>
    /// Goes straight to MatchResult, which logs an error and does nothing unless the state is
    /// MatchOver.
    /// </summary>
    public virtual void OnFinishCountDownProcess()
    {
        MatchResult();
    }

    /// <summary>
    /// Empty: per-frame work happens in OnUpdate and OnLateUpdate.
    /// </summary>
    public override void Main()
    {

    }
    
}
