/*
 * Runs the scripted tutorial race: OnGameLoaded builds the level, the host car and five AI
 * opponents, then the match advances through EState as timer callbacks and race notifications
 * arrive. Both RaceWaitTimer instances are created with this controller as listener, and each id
 * passed to Begin is one that OnRaceWaitTimer branches on, so the intro, countdown, tutorial
 * prompts and result screen are chained by those ids. The host's finish triggers MatchFinish,
 * whose MatchOver and later MatchResult each check the previous state before advancing it.
 * OnUpdate drives timers and managers each frame, and OnAbortMatch tears everything down from any
 * state.
 */
using System;
using UnityEngine;

[Serializable]
public class GCTutorial : GameCtrl, INotifyMatchBeginCountDown, INotifyRaceHander, INotifyRaceWaitTimer
{
    [Serializable]
    public enum ETimerType
    {
        PreCreateEffect,
        BeginWait,
        ResultWait,
        MatchTimeOut,
        DeleteEffect,
        WaitForEndRace,
        Control,
        AfterControl,
        PropAcc,
        PropAttack,
        PropShadow,
        PropShield
    }

    /// <summary>
    /// Match phases in the order this controller moves through them: PreCreateEffect after loading,
    /// WaitCountDown, Playing, MatchOver, Finish, then FinishEnd; None is the value at construction
    /// and after an abort.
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
        FinishEnd
    }

    private readonly float RESULT_WAIT_TO_CONTINUE = 3f;

    /// <summary>
    /// Drives the whole phase sequence; the ids given to its Begin calls are the branches of
    /// OnRaceWaitTimer.
    /// </summary>
    private RaceWaitTimer mRaceWaitTimer;

    private UipGameCountDown mUipGameCountDown;

    private ResetCraftBehave mResetCraftBehave;

    private LapTips mLapTips;

    private RaceWaitTimer mEffectTimer;

    private uint mFinishEffectId;

    /// <summary>
    /// Current phase; MatchOver and MatchResult refuse to run unless it holds the phase they
    /// expect, and OnUpdate reads it to pause race updates and to gate the rank UI.
    /// </summary>
    private EState mMatchState;

    private WindLineGenerator mWindLineGenerator;

    /// <summary>
    /// Setup read from the current game control data under the "NormalSpeed" key; OnGameLoaded
    /// stops early when it is null.
    /// </summary>
    private NormalSpeedGameData mGCData;

    private UipInGame mUipInGame;

    private UipGameResult mGameResult;

    private UipMatchResult mMatchResult;

    /// <summary>
    /// Starts in None and registers the controller under the Tutorial mode before any loading
    /// happens.
    /// </summary>
    public GCTutorial()
    {
        mMatchState = EState.None;
        SetMode(EGameCtrlMode.Tutorial);
    }

    private void SetState(EState state)
    {
        mMatchState = state;
    }

    private EState GetState()
    {
        return mMatchState;
    }

    /// <summary>
    /// Once the result has been shown and the state has reached FinishEnd, any touch hands control
    /// back through GameCtrlMgr.AbortMatch.
    /// </summary>
    private void FinishCheck()
    {
        EState state = GetState();
        if (state == EState.FinishEnd && InputManager.Instance().IsAnyTouch())
        {
            G.GameCtrlMgr.AbortMatch();
        }
    }

    /// <summary>
    /// Builds the race in a fixed order: level, AI manager, race laps, indicators and scene items,
    /// then the host craft and the AI crafts on start points, then cameras, per-race manager
    /// resets, HUD settings and UI pages. Any early return (missing data, missing car parameters or
    /// too few start points) leaves the state at None, so no timer is armed and the race never
    /// begins.
    /// </summary>
    public override void OnGameLoaded()
    {
        mRaceWaitTimer = new RaceWaitTimer(this);
        mUipGameCountDown = (UipGameCountDown)G.UiMgr.GetUiPage(typeof(UipGameCountDown));
        mUipGameCountDown.SetNotifyMatchBeginCountDown(this);
        mLapTips = new LapTips();
        mLapTips.PreCreated();
        mEffectTimer = new RaceWaitTimer(this);
        GameCtrlManager.NormalSpeedModeData dataNormalSpeedMode = G.GameCtrlMgr.GetDataNormalSpeedMode();
        GameCtrlData currGameCtrlData = G.GameCtrlMgr.GetCurGameCtrlData();
        // When the stored object is not already a NormalSpeedGameData it goes through Boo's
        // runtime Coerce before the cast; a null value passes the cast and is caught by the check
        // below.
        object @object = currGameCtrlData.GetObject("NormalSpeed");
        if (!(@object is NormalSpeedGameData))
        {
            @object = Boo.Lang.Runtime.RuntimeServices.Coerce(@object, typeof(NormalSpeedGameData));
        }
        mGCData = (NormalSpeedGameData)@object;
        LevelData levelData = dataNormalSpeedMode.mLevelData;
        if (mGCData == null)
        {
            UnityEngine.Debug.LogError("Missing GameData");
            return;
        }
        // lapCount is passed to ReadyNewRace and CalculateTrace. aiCount is both the number of
        // computer opponents and the host's grid slot.
        int lapCount = 1;
        int aiCount = 5;

        // The level has to be loaded here because its start point list is read further down.
        G.LevelMgr.LoadLevel(levelData.GetLevelID());
        G.AIMgr.OnChangeLevel();
        G.RaceMgr.ReadyNewRace(lapCount);
        IndicatorManager.Instance().LoadIndicator(levelData.mSettingName);
        RandomSceneItemManager.Instance().LoadItems(levelData.GetLevelID(), false);
        Player player = G.PlayerMgr.CreateHostPlayer();
        if (player == null)
        {
            UnityEngine.Debug.LogError("Can't create host player");
        }
        // The host craft uses the garage's selected car; that id is read again below to fetch its
        // parameters at the car's current level.
        TraceHostPlayerPlayerCraft traceHostPlayerPlayerCraft = TraceHostPlayerPlayerCraft.CreateObj(GarageManager.Instance().GetSelectedCarId(), false);
        traceHostPlayerPlayerCraft.SetCraftSound(true);
        player.SetPlayerCraft(traceHostPlayerPlayerCraft);
        traceHostPlayerPlayerCraft.CreateShadow("Prefabs/CraftShadow");
        int carId = GarageManager.Instance().GetSelectedCarId();
        CarParam carData = CarDataManager.Instance().GetCarData(carId, GarageManager.Instance().GetCurrCarLevel(carId));

        if (carData == null)
        {
            UnityEngine.Debug.Log("Missing CarParam");
            return;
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
            StartPoint startPoint;
            // Opponents take slots 0 to 4 and the host takes slot 5, so the list needs at least
            // aiCount + 1 = 6 start points.
            if (startpointList.Length <= aiCount)
            {
                UnityEngine.Debug.LogError("sp List overflow!");
                return;
            }
            else
            {
                startPoint = startpointList[aiCount];
                if (startPoint != null)
                {
                    traceHostPlayerPlayerCraft.SetPosition(startPoint.GetPoint());
                    traceHostPlayerPlayerCraft.ResetDirection(startPoint.GetRotation());
                    // The host's trace is calculated with true and the opponents' with false, each
                    // from its own start point and with the same lap count.
                    traceHostPlayerPlayerCraft.CalculateTrace(true, startPoint, lapCount);
                }

                // Every craft is held at the start until OnMatchBeginCountDown releases all
                // players.
                traceHostPlayerPlayerCraft.SetWaitForStart(true);
            }

            for (int i = 0; i < aiCount; i++)
            {
                AiPlayer aiPlayer = G.PlayerMgr.CreateAiPlayer();
                // Opponents get car ids counting down from 12005: i = 0 gives 12005 and i = 4
                // gives 12001.
                TraceAIPlayerCraft traceAIPlayerCraft = TraceAIPlayerCraft.CreateObj(12005 - i, false);
                traceAIPlayerCraft.SetCraftSound(false);
                aiPlayer.SetPlayerCraft(traceAIPlayerCraft);

                // This id simplifies to 12005 - i, matching the craft id above: for i = 2 it is
                // 12008 - 5 = 12003. Opponent parameters are always looked up at level 1.
                carData = CarDataManager.Instance().GetCarData(12008 - (12008 - 12005 + i), 1);

                // A missing parameter set stops setup midway, with only the opponents created so
                // far on the grid and no timer armed.
                if (carData == null)
                {
                    UnityEngine.Debug.Log("Missing CarParam-" + (12005 - i) + " " + 1);
                    return;
                }

                traceAIPlayerCraft.GetCarAi().SetCarParam(carData);
                TraceAIController traceAIController = traceAIPlayerCraft.GetController() as TraceAIController;
                if (traceAIController != null)
                {
                    traceAIController.mBanlanceSpeedPercent = carData.MAX_SPEED;
                }
                // Opponent i takes start point i, below the host's slot.
                startPoint = startpointList[i];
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
            G.ScreenEffectMgr.AddScreenCamera(UnityEngine.Camera.main);
            mWindLineGenerator = new WindLineGenerator();
            mWindLineGenerator.BeginShow(traceHostPlayerPlayerCraft);
            // These resets come after every craft exists, and this controller is passed to the
            // race handler so OnRaceFinish and the other race callbacks reach it.
            G.PlayerMgr.ReadyNewRace();
            G.PlayerRankMgr.ReadyNewRace();
            G.RaceHandlerMgr.ReadyNewRace(this);
            G.RaceHandlerMgr.InitAllPlayerRace();
            G.GameCtrlMgr.OnLapChange();
            G.GameCtrlMgr.OnTotalLapChange();
            // Entering PreCreateEffect and arming branch 0 one second later is what starts the
            // phase chain.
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
            // On-screen steering controls are enabled only when GravityManager reports gravity
            // off.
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
    /// Switches off screen controls, minimap and ranking, clears car effects and ends the wind
    /// lines and race managers; the null checks let it run from an abort even when loading stopped
    /// before the wind lines were created.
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
    /// Only valid from Playing; from any other state it logs and returns, so a repeated finish
    /// notification does nothing. It hides the HUD, mutes the host craft, shows the success panel,
    /// ends the race and sets MatchOver, which makes OnUpdate stop updating the race and
    /// race-handler managers.
    /// </summary>
    private void MatchOver()
    {
        if (GetState() != EState.Playing)
        {
            UnityEngine.Debug.LogError("Match mot playing!! Cur State: " + GetState());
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
            mMatchResult.Show();
            mMatchResult.ShowSuccess();
        }
        CarEffectManager.Instance().Clear();
        EndRace();
        SetState(EState.MatchOver);
    }

    /// <summary>
    /// Only valid from MatchOver. It picks the finish sound from the host's race info, shows the
    /// tutorial result with finish time, rank and money, credits that money to the wallet, then
    /// sets Finish and runs branch 2 directly, so the state ends at FinishEnd where FinishCheck
    /// waits for a touch.
    /// </summary>
    private void MatchResult()
    {
        if (GetState() != EState.MatchOver)
        {
            UnityEngine.Debug.LogError("EState mot MatchOver!! Cur State: " + GetState());
            return;
        }
        // Stays false without a host player, which selects the not-finished sound.
        bool flag = false;
        Player hostPlayer = G.PlayerMgr.GetHostPlayer();
        int hostPlayerRank = G.PlayerRankMgr.GetHostPlayerRank();
        if (hostPlayer != null)
        {
            flag = hostPlayer.GetRaceInfo().IsFinish();
        }
        if (mUipInGame)
        {
            if (mUipInGame.IsVisible())
            {
                mUipInGame.Hide();
            }
            mUipInGame.ClearUi();
        }
        if (flag)
        {
            G.SoundMgr.PlaySound(ESndGameSound.Finish);
        }
        else
        {
            G.SoundMgr.PlaySound(ESndGameSound.NotFinish);
        }
        int money = hostPlayer.GetMoney();
        if (mGameResult)
        {
            mGameResult.ShowTutorialResult(hostPlayer.GetRaceInfo().GetTotalFinishTime(), hostPlayerRank, money, -1f);
        }
        WalletManager.Instance().MoneyAddition(money);
        SetState(EState.Finish);
        OnRaceWaitTimer(2);
    }

    /// <summary>
    /// Ends the match at once and schedules branch 5 two seconds later, which holds the crafts and
    /// shows the result.
    /// </summary>
    private void MatchFinish()
    {
        MatchOver();
        mRaceWaitTimer.Begin(2f, 5);
    }

    /// <summary>
    /// Releases loaded objects and scene items and saves the gravity setting when the game scene is
    /// destroyed.
    /// </summary>
    public override void OnGameDestroy()
    {
        ObjectLoader.UnLoad();
        RandomSceneItemManager.Instance().OnGameDestroy();
        GravityManager.Instance().SaveGravity();
    }

    /// <summary>
    /// Timers tick first, so their callbacks can change the state before the checks below read it.
    /// While the state is MatchOver the race and race-handler managers are skipped, which keeps the
    /// finished race from progressing during the two-second gap before the result; players, timers
    /// and wind lines keep updating. The rank UI refreshes only while Playing.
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

    public override void OnLateUpdate(float deltaTime)
    {
        if (G.CameraMgr != null)
        {
            G.CameraMgr.Update(deltaTime);
        }
    }

    public override void OnRestartMatch()
    {
    }

    /// <summary>
    /// Can run from any state, including FinishEnd through FinishCheck. It resets to None first,
    /// then unloads resources, hides and clears the HUD, ends the race, ends any timer or countdown
    /// still running, and deletes all players before the level is unloaded; PlayerInfoManager's
    /// first-in-game flag is set to false at the end.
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
        PlayerInfoManager.Instance().SetIsFirstInGame(false);
    }

    public virtual void OnRaceNewLap(Player player)
    {
    }

    /// <summary>
    /// Every finishing player is recorded for ranking, but only the host's finish ends the match;
    /// opponent finishes leave it running.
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
    /// Starts the reset behaviour only for the host and only when mResetCraftBehave is set; the
    /// comparison goes through Boo's runtime equality operator.
    /// </summary>
    public virtual void OnRaceResetCheckpoint(Player player)
    {
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(player, G.PlayerMgr.GetHostPlayer()) && mResetCraftBehave != null)
        {
            mResetCraftBehave.Start(player);
        }
    }

    /// <summary>
    /// Callback from the countdown page registered in OnGameLoaded: releases every craft from its
    /// start hold and init-position mode, starts the race managers, arms branch 6 three seconds
    /// later to begin the tutorial prompts, and sets Playing.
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
        mRaceWaitTimer.Begin(3f, 6);
        SetState(EState.Playing);
    }

    /// <summary>
    /// Puts every craft into init-position mode when the countdown starts; OnMatchBeginCountDown
    /// clears it again.
    /// </summary>
    private void InitPos()
    {
        Player[] allPlayerArray = G.PlayerMgr.GetAllPlayerArray();
        for (int i = 0; i < allPlayerArray.Length; i++)
        {
            allPlayerArray[i].GetPlayerCraft().SetInitPos(true);
        }
    }

    /// <summary>
    /// Dispatch on the id given to Begin. Ids 0 and 1 run the fade-in and the countdown, 5 shows
    /// the result, 2 marks FinishEnd (MatchResult also calls it directly), 3 finishes the match, 4
    /// removes the finish billboard, and 6, 8, 9, 10 and 11 step the tutorial masks; any other id
    /// does nothing.
    /// </summary>
    public virtual void OnRaceWaitTimer(int userData)
    {
        int num = userData;
        if (num == 0)
        {
            ObjectLoader.HidePreLoad();
            G.GameCtrlMgr.EndLoadScene();
            G.CameraMgr.CreatePlayerScreenEffect(new SEFadeOutBlack());
            ShowTutorialToast();
            // Branch 1 fires 2.5 seconds after the fade-in and starts the countdown.
            mRaceWaitTimer.Begin(2.5f, 1);
            G.LevelMgr.PlayCurLevelMusic();
            SetState(EState.WaitCountDown);
        }
        else if (num == 1)
        {
            G.GameCtrlMgr.SetCanBack(true);
            if (mUipGameCountDown)
            {
                mUipGameCountDown.BeginCountDown();
            }
            InitPos();
        }
        else if (num == 2)
        {
            SetState(EState.FinishEnd);
        }
        else if (num == 3)
        {
            MatchFinish();
        }
        else if (num == 4)
        {
            G.ScreenBillboardMgr.DestroyBillboard(mFinishEffectId);
        }
        else if (num == 5)
        {
            // Every craft is held again, and each opponent is also disabled, frozen and put into
            // its finish state.
            G.PlayerMgr.ForeachPlayerDo(delegate (Player player) {
                player.GetPlayerCraft().SetWaitForStart(true);
                if (!player.IsHost())
                {
                    player.SetEnable(false);
                    player.GetPlayerCraft().FreezeCar();
                    player.StartFinish();
                }
                return true;
            });
            // MatchResult requires MatchOver, which MatchFinish set before scheduling this branch.
            MatchResult();
            ShowToast();
        }
        else if (num == 6)
        {
            // Tutorial steps 8, 9, 10, 11 and 12 follow each other five seconds apart; branch 11
            // arms no further timer, which ends the chain.
            TutorialMaskManager.Instance().GoOnTutorial(8);
            mRaceWaitTimer.Begin(5f, 8);
        }
        else if (num == 8)
        {
            TutorialMaskManager.Instance().GoOnTutorial(9);
            mRaceWaitTimer.Begin(5f, 9);
        }
        else if (num == 9)
        {
            TutorialMaskManager.Instance().GoOnTutorial(10);
            mRaceWaitTimer.Begin(5f, 10);
        }
        else if (num == 10)
        {
            TutorialMaskManager.Instance().GoOnTutorial(11);
            mRaceWaitTimer.Begin(5f, 11);
        }
        else if (num == 11)
        {
            TutorialMaskManager.Instance().GoOnTutorial(12);
        }
    }

    /// <summary>
    /// Both toasts show strings from GameMessageManager by numeric id: 1060 at the fade-in and 1061
    /// with the result.
    /// </summary>
    private void ShowTutorialToast()
    {
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1060));
    }

    private void ShowToast()
    {
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1061));
    }

    /// <summary>
    /// The countdown-finish callbacks map straight to MatchOver and MatchResult, so they obey the
    /// same state checks.
    /// </summary>
    public virtual void OnFinishCountDown()
    {
        MatchOver();
    }

    public virtual void OnFinishCountDownProcess()
    {
        MatchResult();
    }

    public override void Main()
    {
    }
}
