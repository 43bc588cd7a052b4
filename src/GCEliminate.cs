/*
 * Runs an elimination race. OnGameLoaded builds the level, the host and AI cars and the UI pages,
 * then starts RaceWaitTimer callbacks, routed through OnRaceWaitTimer, that fade in, show the
 * start tips and start the start-countdown page; that page is registered to call
 * OnMatchBeginCountDown, which releases the cars and starts a warm-up on the UipEliminate
 * countdown. Each time that countdown ends, CountEnd starts the first check period, drops the
 * last-ranked enabled player, or ends the match. Ending runs MatchFinish, MatchOver, a two-second
 * wait, then MatchResult, which pays coins and saves progress. mMatchState gates these steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GCEliminate : GameCtrl,
	INotifyMatchBeginCountDown,
    INotifyRaceHander,
    INotifyRaceWaitTimer,
    ICountDown
{
    private readonly float RESULT_WAIT_TO_CONTINUE = 3.0f;

    /// <summary>
    /// Stage timer built with this object, so each expiry reaches OnRaceWaitTimer with the
    /// ETimerType passed to Begin as userData.
    /// </summary>
    private RaceWaitTimer mRaceWaitTimer = null;
    private UipGameCountDown mUipGameCountDown = null;
    private ResetCraftBehave mResetCraftBehave = null;
    private LapTips mLapTips = null;
    /// <summary>
    /// A second timer that also reports to OnRaceWaitTimer; OnUpdate ticks it and OnAbortMatch ends
    /// it if it is running.
    /// </summary>
    private RaceWaitTimer mEffectTimer = null;

    /// <summary>
    /// Billboard id destroyed when the DeleteEffect timer type fires.
    /// </summary>
    private uint mFinishEffectId = 0;
    /// <summary>
    /// Moves through None, PreCreateEffect, WaitCountDown, Playing, MatchOver, Finish and
    /// FinishEnd; MatchOver and MatchResult log and return when called from the wrong state, and
    /// OnAbortMatch resets it to None.
    /// </summary>
    private EState mMatchState = EState.None;

    /// <summary>
    /// False until the first CountEnd, which ends the warm-up period; every later CountEnd is an
    /// elimination check.
    /// </summary>
    private bool mWarmUp = false;
    private WindLineGenerator mWindLineGenerator;
    private EliminateGameData mGCData;
    private UipInGame mUipInGame;
    private UipGameResult mGameResult;
    private UipMatchResult mMatchResult;
    private UipEliminate mGameCountDown;

    public GCEliminate() : base()
    {
        SetMode(EGameCtrlMode.Eliminate);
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
    /// Acts only in FinishEnd, the state reached after results are shown; any touch then aborts the
    /// match through the manager.
    /// </summary>
    private void FinishCheck()
    {
        if (GetState() != EState.FinishEnd)
            return;

        if (InputManager.Instance().IsAnyTouch())
            G.GameCtrlMgr.AbortMatch();
    }

	/// <summary>
	/// Builds the whole race and ends by starting the one-second PreCreateEffect timer that drives
	/// the start sequence. The missing-data checks log and return before that timer is begun.
	/// </summary>
	public override void OnGameLoaded()
	{
		mRaceWaitTimer = new RaceWaitTimer(this);

		mUipGameCountDown = (UipGameCountDown)G.UiMgr.GetUiPage (typeof(UipGameCountDown));
		// Registers this object to receive OnMatchBeginCountDown from the start-countdown page.
		mUipGameCountDown.SetNotifyMatchBeginCountDown (this);
		mLapTips = new LapTips();
		mLapTips.PreCreated ();
		mEffectTimer = new RaceWaitTimer (this);

		GameCtrlManager.EliminateModeData data = G.GameCtrlMgr.GetDataEliminateMode();
		GameCtrlData gcd = G.GameCtrlMgr.GetCurGameCtrlData ();
		// Match settings are read under the key "Eliminate", the same key OnRestartMatch stores
		// them under.
		mGCData = gcd.GetObject("Eliminate") as EliminateGameData;
		LevelData LD = data.mLevelData;
		if (mGCData == null) {
			Debug.LogError ("Missing GameData");
			return;
		}

		mGameCountDown = (UipEliminate)G.UiMgr.GetUiPage(typeof(UipEliminate));
		if (!mGameCountDown) {
			Debug.LogError("Missing Eliminate Page");
			return;
		}
		mWarmUp = false;
		// Registers this object for CountEnd and primes the page with the warm-up length, stopped
		// until OnMatchBeginCountDown starts it.
		mGameCountDown.Register(this);
		mGameCountDown.SetTotalTime (mGCData.mWarmUpTime);
		mGameCountDown.StopCountDown ();
		// A nonzero lap count in the match data wins; zero falls back to the mode's round count.
		int totalLap = (mGCData.mTotalLap != 0) ? mGCData.mTotalLap : data.mTotalRound;
		// The host's start point index equals the AI count, because AI i takes start point i; with
		// 3 AIs they use points 0 to 2 and the host uses point 3, so the level needs at least 4
		// points.
		int curSp = mGCData.mAiCount;

		G.LevelMgr.LoadLevel(LD.GetLevelID());
		G.AIMgr.OnChangeLevel();

		G.RaceMgr.ReadyNewRace(totalLap);

		IndicatorManager.Instance().LoadIndicator(LD.mSettingName);
		RandomSceneItemManager.Instance().LoadItems(LD.GetLevelID(), false);

		Player hostPlayer = G.PlayerMgr.CreateHostPlayer();
		if (hostPlayer == null)
		{
			Debug.LogError("Can't create host player");
		}

		// The garage's selected car is replaced by the test car only in story mode and only when
		// the test car id is nonzero.
		int hostId = GarageManager.Instance().GetSelectedCarId();
		int testCarId = TestDriveManager.Instance().GetTestCarId(mGCData.mCCD);
		if (testCarId != 0 && mGCData.mIsStoryMode) {
			hostId = testCarId;
		}

		TraceHostPlayerPlayerCraft playerCraft = TraceHostPlayerPlayerCraft.CreateObj(hostId, false);	
		playerCraft.SetCraftSound(true);
		hostPlayer.SetPlayerCraft(playerCraft);
		playerCraft.CreateShadow("Prefabs/CraftShadow");

		// The host's parameters come from its car's current garage level, while every AI car below
		// uses level 1.
		CarParam curCarParam = CarDataManager.Instance().GetCarData(hostId, GarageManager.Instance().GetCurrCarLevel(hostId));
		if (curCarParam == null) {
			Debug.Log("Missing CarParam");
			return;
		}

		playerCraft.GetCarAi().SetCarParam(curCarParam);
		TraceHostPlayerController hostController = playerCraft.GetController() as TraceHostPlayerController;
		if (hostController != null) {
			hostController.mBanlanceSpeedPercent = curCarParam.MAX_SPEED;
		}
		StartPoint[] StartpointList = G.LevelMgr.GetCurrentLevel().GetStartpointList();
		// Guards the host index; AI indexes 0 to mAiCount-1 are all smaller, so this check covers
		// them too.
		if (StartpointList.Length <= curSp) {
			Debug.LogError("sp List overflow!");
			return;
		} 
		StartPoint startPoint = StartpointList[curSp];
		if (startPoint != null) {
			playerCraft.SetPosition(startPoint.GetPoint());
			playerCraft.ResetDirection(startPoint.GetRotation());
			playerCraft.CalculateTrace(true, startPoint, totalLap);
		}
		// Holds the car on the grid until OnMatchBeginCountDown clears the flag.
		playerCraft.SetWaitForStart(true);

		// mAiCarList, mAiParam and mAiParam2 are read in parallel at index i, so each needs at
		// least mAiCount entries.
		for (int i = 0; i < mGCData.mAiCount; i++)
		{
			AiPlayer aiPlayer = G.PlayerMgr.CreateAiPlayer();
			TraceAIPlayerCraft aiCraft = TraceAIPlayerCraft.CreateObj(mGCData.mAiCarList[i], false);
			aiCraft.SetCraftSound(false);
			aiPlayer.SetPlayerCraft(aiCraft);

			curCarParam = CarDataManager.Instance().GetCarData(mGCData.mAiCarList[i], 1);
			if (curCarParam == null) {
				Debug.Log("Missing CarParam-"+ mGCData.mAiCarList[i]+" "+1);
				return;
			}
			aiCraft.GetCarAi().SetCarParam(curCarParam);
			TraceAIController aiController = aiCraft.GetController() as TraceAIController;
			if (aiController != null) {
				// mAiParam2 sets this AI's behind percentage and mAiParam its balance speed
				// percentage.
				aiController.SetBehindPercent(mGCData.mAiParam2[i]);
				aiController.mBanlanceSpeedPercent = mGCData.mAiParam[i];
			}
			startPoint = StartpointList[i];
			if (startPoint != null) {
				aiCraft.SetPosition(startPoint.GetPoint());
				aiCraft.ResetDirection(startPoint.GetRotation());
				aiCraft.CalculateTrace(false, startPoint, totalLap);
			}
			aiCraft.SetWaitForStart(true);			
		}

        G.CameraMgr.BeginPlayerCamera(playerCraft.GetCarBodyNode());
        G.CameraMgr.BeginSmallMapCamera(playerCraft.GetNative());

        G.ScreenEffectMgr.AddScreenCamera(Camera.main);

        mWindLineGenerator = new WindLineGenerator();
        mWindLineGenerator.BeginShow(playerCraft);

        G.PlayerMgr.ReadyNewRace();
		G.PlayerRankMgr.ReadyNewRace();
        // RaceHandlerMgr is passed this object, which implements INotifyRaceHander for the race
        // callbacks below.
        G.RaceHandlerMgr.ReadyNewRace(this);

		G.RaceHandlerMgr.InitAllPlayerRace();
        G.GameCtrlMgr.OnLapChange();
        G.GameCtrlMgr.OnTotalLapChange();

        // One second later the PreCreateEffect case of OnRaceWaitTimer finishes loading and starts
        // the intro.
        SetState(EState.PreCreateEffect);
		mRaceWaitTimer.Begin(1.0f, (int)ETimerType.PreCreateEffect);
		mSetting.mCanPause = true;
		mSetting.mShowSpeed = true;
		mSetting.mShowRank = true;
		mSetting.mShowSmallMap = true;
		mSetting.mShowEnemyPos = true;
		// Match clock and lap count are hidden, while rank, enemy positions and the small map are
		// shown.
		mSetting.mShowMatchTime = false;
		mSetting.mShowLap = false;
		mSetting.mShowItemColumn = true;
		mSetting.mShowN2OPower = true;
		mSetting.mEnableReset = true;
		// Screen steering is enabled only when the gravity setting is off.
		mSetting.mEnableScreenCtrl = !GravityManager.Instance().GetGravity();
		ApplySetting();

		//清空特效
		CarEffectManager.Instance().InitEffects();

        mGameResult = (UipGameResult)G.UiMgr.GetUiPage(typeof(UipGameResult));        

        mUipInGame = G.UiMgr.GetUiPage("UipInGame") as UipInGame;
        if (mUipInGame)
            mUipInGame.Show();
        mMatchResult = (UipMatchResult)G.UiMgr.GetUiPage(typeof(UipMatchResult));
        G.PlayerRankMgr.UpdateUIShow();
    }

    /// <summary>
    /// Stops race-time systems: screen controls, small map, ranking, effects, wind lines, then the
    /// race handler and race managers. MatchOver calls it, and OnAbortMatch calls it only when
    /// aborting during Playing.
    /// </summary>
    public virtual void EndRace()
    {
        ScreenControlManager.Instance().SetActivity(false);
        G.SmallMapMgr.SetActivity(false);
        G.PlayerRankMgr.SetActivity(false);
        CarEffectManager.Instance().Clear();
        if (mWindLineGenerator != null)
            mWindLineGenerator.EndShow();
        if (G.RaceHandlerMgr != null)
            G.RaceHandlerMgr.EndRace();
        if (G.RaceMgr != null)
            G.RaceMgr.EndRace();
    }

    /// <summary>
    /// Valid only from Playing; shows the success or failed banner, stops effects and race systems,
    /// and enters MatchOver, in which OnUpdate skips RaceMgr and RaceHandlerMgr updates.
    /// </summary>
    private void MatchOver()
    {
        if (GetState() != EState.Playing)
        {
            Debug.LogError("Match mot playing!! Cur State: " + GetState());
            return;
        }
        if (mUipInGame && mUipInGame.IsVisible())
            mUipInGame.Hide();

        Player hostPlayer = G.PlayerMgr.GetHostPlayer();
        if (hostPlayer != null)
        {
            hostPlayer.GetPlayerCraft().SetCraftSound(false);
            // Success means the host ranks first at this moment.
            bool success = (G.PlayerRankMgr.GetHostPlayerRank() == 1);
            mMatchResult.Show();
            if (success)
                mMatchResult.ShowSuccess();
            else
                mMatchResult.ShowFailed();
        }


        CarEffectManager.Instance().Clear();

        EndRace();

        SetState(EState.MatchOver);
    }

    /// <summary>
    /// Valid only from MatchOver. With a host player present it pays out and records progress, then
    /// passes through Finish to FinishEnd by calling the ResultWait case directly rather than
    /// through a timer.
    /// </summary>
    private void MatchResult()
    {
        if (GetState() != EState.MatchOver)
        {
            Debug.LogError("EState mot MatchOver!! Cur State: " + GetState());
            return;
        }
        if (mGameCountDown)
            mGameCountDown.StopCountDown();
        if (mUipInGame)
        {
            if (mUipInGame.IsVisible())
                mUipInGame.Hide();
            mUipInGame.ClearUi();
        }

        Player hostPlayer = G.PlayerMgr.GetHostPlayer();
        if (hostPlayer != null)
        {
            bool success = (G.PlayerRankMgr.GetHostPlayerRank() == 1);
            if (success)
                G.SoundMgr.PlaySound(ESndGameSound.Finish);
            else
                G.SoundMgr.PlaySound(ESndGameSound.NotFinish);

            int gainCoin = hostPlayer.GetMoney();
            int rank = G.PlayerRankMgr.GetHostPlayerRank();

			// Story mode and quick match differ in which manager saves progress and unlocks the
			// next map, and only story mode adds the career reward.
			if (mGCData.mIsStoryMode) {
				if(success)
				{
					CareerManager.Instance().SaveCareer(mGCData.mCCD, hostPlayer.GetRaceInfo().mCurLapTime, success ? 3 : 0);
					rank = 1;
					// rank was just set to 1, so this always adds the first reward entry; for
					// example money 200 plus a first reward of 500 pays 700.
					gainCoin += mGCData.mCCD.mReward[rank-1];
				}
				gainCoin = gainCoin*1;
				if (mGameResult)
					mGameResult.ShowResult(success, false, hostPlayer.GetRaceInfo().mCurLapTime, rank, gainCoin,
                                       CareerManager.Instance().GetBestTime(mGCData.mCCD.mCareerLevel, mGCData.mCCD.mChildId));
				if( success )
				{
					CareerManager.Instance().UnlockNextMap(mGCData.mCCD);
				}
			}
			else {
				if(success)
				{
					QuickMatchManager.Instance().SaveCareer(mGCData.mCCD, hostPlayer.GetRaceInfo().mCurLapTime, success ? 3 : 0);
					rank = 1;
				}
				gainCoin = gainCoin*1;
				if (mGameResult)
					mGameResult.ShowQuickResult(success, false, hostPlayer.GetRaceInfo().mCurLapTime, rank, gainCoin,
                                       QuickMatchManager.Instance().GetBestTime(mGCData.mCCD.mCareerLevel, mGCData.mCCD.mChildId));
				if( success )
				{
					QuickMatchManager.Instance().UnlockNextMap(mGCData.mCCD);
				}
			}
            // Coins are credited in both modes, including on failure, when gainCoin is just the
            // host's money.
            WalletManager.Instance().MoneyAddition(gainCoin);
            if (mGameCountDown)
            {
                mGameCountDown.StopCountDown();
                mGameCountDown.Hide();
            }
            
            SetState(EState.Finish);

			OnRaceWaitTimer((int)ETimerType.ResultWait);
        }
    }

    /// <summary>
    /// MatchOver runs at once; two seconds later the WaitForEndRace case freezes the AI cars and
    /// calls MatchResult.
    /// </summary>
    private void MatchFinish()
    {
        MatchOver();
        mRaceWaitTimer.Begin(2.0f, (int)ETimerType.WaitForEndRace);
        // 锁定返回按键
        G.GameCtrlMgr.SetCanBack(false);
    }

	public override void OnGameDestroy()
    {
		ObjectLoader.UnLoad();
        RandomSceneItemManager.Instance().OnGameDestroy();
        GravityManager.Instance().SaveGravity();
    }

    /// <summary>
    /// Timers tick before the race updates, so a state change made by a timer callback applies to
    /// the checks below in the same frame.
    /// </summary>
    public override void OnUpdate(float deltaTime)
    {
        if (mRaceWaitTimer != null)
            mRaceWaitTimer.Update(deltaTime);
        if (mEffectTimer != null)
            mEffectTimer.Update(deltaTime);

        // Race and race-handler updates are skipped only in MatchOver; player updates continue in
        // every state.
        if (G.RaceMgr != null && GetState() != EState.MatchOver)
            G.RaceMgr.Update(deltaTime);

        if (G.PlayerMgr != null)
            G.PlayerMgr.Update(deltaTime);

        if (G.RaceHandlerMgr != null && GetState() != EState.MatchOver)
            G.RaceHandlerMgr.Update(deltaTime);

        if (mWindLineGenerator != null)
            mWindLineGenerator.Update();

        // 排名刷新
        if (GetState() == EState.Playing)
            G.PlayerRankMgr.UpdateRankUI();
    }

    public override void OnLateUpdate(float deltaTime)
    {
        if (G.CameraMgr != null)
            G.CameraMgr.Update(deltaTime);
    }

    /// <summary>
    /// Restarts with the same settings object, wrapped in a fresh GameCtrlData under the key
    /// OnGameLoaded reads.
    /// </summary>
    public override void OnRestartMatch()
    {
        GameCtrlManager.EliminateModeData edata = G.GameCtrlMgr.GetDataEliminateMode();
        GameCtrlData gcd = new GameCtrlData();
        gcd.SetObject("Eliminate", mGCData);
        if (!G.GameCtrlMgr.BeginNewMatch(edata.mLevelData, gcd))
            Debug.LogError("can not restart");

    }

    public override void OnAbortMatch()
    {
        // The state is read before the reset so that EndRace runs only when aborting mid-race;
        // after MatchOver it has already run.
        EState curState = GetState();
        SetState(EState.None);

		ObjectLoader.UnLoad();
        RandomSceneItemManager.Instance().OnGameDestroy();
        GravityManager.Instance().SaveGravity();
        if (mUipInGame)
        {
            if (mUipInGame.IsVisible())
                mUipInGame.Hide();
            mUipInGame.ClearUi();
        }

        if (curState == EState.Playing)
            EndRace();
        if (mGameResult && mGameResult.IsVisible())
            mGameResult.Hide();

        if (mRaceWaitTimer != null && mRaceWaitTimer.IsBegin())
            mRaceWaitTimer.End();
        if (mUipGameCountDown && mUipGameCountDown.IsBegin())
            mUipGameCountDown.EndCountDown();
        if (mEffectTimer != null && mEffectTimer.IsBegin())
            mEffectTimer.End();

        mLapTips.Deactivate();
        G.CameraMgr.EndPlayerCamera();
        G.CameraMgr.EndSmallMapCamera();
        G.SmallMapMgr.SetActivity(false);

        G.PlayerMgr.DeleteAllPlayer();
        G.LevelMgr.UnLoadLevel();
    }

    /// <summary>
    /// True when two enabled players remain or the host ranks last; with 5 enabled and the host at
    /// rank 5 the match ends instead of eliminating the host, and with 2 left it ends without
    /// eliminating either.
    /// </summary>
    private bool CheckFinish()
    {
        int rank = G.PlayerRankMgr.GetHostPlayerRank();

        Player[] arr = G.PlayerMgr.GetEnablePlayerList();
		bool bGameFinish = arr != null && (arr.Length == 2 || rank == arr.Length);
		return bGameFinish;
    }

    public virtual void OnRaceNewLap(Player player)
    {        
    }
    /// <summary>
    /// A finishing car is held and recorded in the ranking; the host finishing ends the match,
    /// while an AI is only disabled.
    /// </summary>
    public virtual void OnRaceFinish(Player player)
    {
        player.GetPlayerCraft().SetWaitForStart(true);
		player.StartFinish();
        G.PlayerRankMgr.AddFinishPlayer(player);
        if (player.IsHost())
        {
            MatchFinish();
        }
        else
        {
            player.SetEnable (false);
        }
    }
    public virtual void OnRaceShowReverseTip(Player player)
    {
    }
    public virtual void OnRaceHideReverseTip(Player player)
    {
    }
    public virtual void OnRaceResetCheckpoint(Player player)
    {
        if (player == G.PlayerMgr.GetHostPlayer() && mResetCraftBehave != null)
            mResetCraftBehave.Start(player);
    }
		
    /// <summary>
    /// Flags every craft as held at its initial position during the intro; OnMatchBeginCountDown
    /// clears the flag.
    /// </summary>
    private void InitPos()
    {
        Player[] playerEumerator = G.PlayerMgr.GetAllPlayerArray();
        for (int i = 0; i < playerEumerator.Length; i++)
            playerEumerator[i].GetPlayerCraft().SetInitPos(true);
    }

    /// <summary>
    /// Releases all cars, starts the UipEliminate countdown in warm-up mode, begins the race and
    /// enters Playing; later CountEnd calls come from this countdown.
    /// </summary>
    public virtual void OnMatchBeginCountDown()
    {
        Player[] playerEumerator = G.PlayerMgr.GetAllPlayerArray();
        for (int i = 0; i < playerEumerator.Length; i++)
        {
            playerEumerator[i].GetPlayerCraft().SetWaitForStart(false);
            playerEumerator[i].GetPlayerCraft().SetInitPos(false);
        }

        if (mGameCountDown) {
            mGameCountDown.StartCountDown ();
			mGameCountDown.StarWarmup();
		}

        if(G.RaceMgr != null)
            G.RaceMgr.BeginRace();
        if (G.RaceHandlerMgr != null)
            G.RaceHandlerMgr.BeginRace();

        SetState(EState.Playing);
    }
    /// <summary>
    /// 赛车的长计时器
    /// </summary>
    /// <param name="userData"></param>
    public virtual void OnRaceWaitTimer(int userData)
    {
        // userData is the ETimerType cast to int that was given to Begin; values not listed are
        // ignored.
        switch (userData)
        {
            case (int)ETimerType.PreCreateEffect:
                // 前置材料备完毕
                ObjectLoader.HidePreLoad();
                // 读取场景完毕
                G.GameCtrlMgr.EndLoadScene();
                // 撤消loading界面
                G.CameraMgr.CreatePlayerScreenEffect(new SEFadeOutBlack());
                // 2.5秒后startTips
                mRaceWaitTimer.Begin(2.5f, (int)ETimerType.BeginWait);
                ShowToast();
                // 播放背景音乐
                G.LevelMgr.PlayCurLevelMusic();

                // Cars are pinned at the start and the state becomes WaitCountDown before
                // BeginWait fires 2.5 seconds later.
                InitPos();
                SetState(EState.WaitCountDown);
                break;
            case (int)ETimerType.BeginWait:
                // Re-enables back, then starts the start-countdown page, which reports to
                // OnMatchBeginCountDown.
                G.GameCtrlMgr.SetCanBack (true);
                if (mUipGameCountDown)
                    mUipGameCountDown.BeginCountDown();
                break;
            case (int)ETimerType.ResultWait:
                // Reached from MatchResult; FinishEnd is the only state in which FinishCheck
                // aborts on a touch.
                SetState(EState.FinishEnd);
                break;
            case (int)ETimerType.MatchTimeOut:
                MatchFinish();
                break;
            case (int)ETimerType.DeleteEffect:
                G.ScreenBillboardMgr.DestroyBillboard(mFinishEffectId);
                break;
            case (int)ETimerType.WaitForEndRace:
            {
                // The callback returns true for every player; AI cars are disabled, frozen and
                // finished, while the host is only held.
                G.PlayerMgr.ForeachPlayerDo((player)=>
                {
                    player.GetPlayerCraft().SetWaitForStart(true);
                    if (!player.IsHost())
                    {
                        player.SetEnable(false);
                        player.GetPlayerCraft().FreezeCar ();
                        player.StartFinish ();
                    }
                    return true;
                });
                MatchResult();
            }
            break;
            default:
                break;
        }
    }


    /// <summary>
    /// Shows the career toast only when the match data carries career child data.
    /// </summary>
    private void ShowToast()
    {
        CareerChildData ccd = mGCData.mCCD;
        if (ccd == null)
            return;

        CareerManager.Instance().ShowMatchToast(mGCData.mCCD);
    }

    /// <summary>
    /// Countdown-page callback that runs MatchOver alone, without the WaitForEndRace timer that
    /// MatchFinish adds.
    /// </summary>
    public virtual void OnFinishCountDown()
    {
        MatchOver();
    }

    /// <summary>
    /// Goes straight to results, which only proceed after MatchOver.
    /// </summary>
    public virtual void OnFinishCountDownProcess()
    {
        MatchResult();
    }

    /// <summary>
    /// Called each time the UipEliminate countdown reaches zero. The first call ends the warm-up
    /// and starts an mCheckTime period; each later call either finishes the match or removes the
    /// last enabled player and starts another period.
    /// </summary>
    public virtual void CountEnd()
    {
        if (!mWarmUp) {
            mWarmUp = true;
            mGameCountDown.SetTotalTime (mGCData.mCheckTime);
			mGameCountDown.StartCountDown();
			mGameCountDown.EndWarmup();
		}
        // count end
        else if (CheckFinish())
        {
            MatchFinish();
        }
        else
        {
            var ranklist =  G.PlayerRankMgr.GetRankEnablePlayerList();
			// The last entry of the enabled ranking is the player to eliminate.
			Player lastone = ranklist[ranklist.Count-1];
			if(lastone != null)
			{
                // The player is disabled and dropped from the small map and the ranking before the
                // next period starts.
                lastone.SetEnable(false);
				G.CameraMgr.GetSmallMapCamera().DeletePlayerSign((uint)lastone.GetPlayerId());
				G.PlayerRankMgr.RemovePlayer(lastone);

                // Passes the list count taken before removal, e.g. 5 when the fifth-placed player
                // was just dropped.
                mGameCountDown.ShowEliminate(ranklist.Count);
				mGameCountDown.SetTotalTime (mGCData.mCheckTime);
				mGameCountDown.StartCountDown();
            }
            
        }
    }

    public override void Main()
    {
        
    }

    /// <summary>
    /// Match phases in order of progress, stored in mMatchState.
    /// </summary>
    [Serializable]
    public enum EState
    {
        None = 0,
        PreCreateEffect,
        SkipLoading,
        WaitCountDown,   
        Playing,
        MatchOver,
        Finish,
        FinishEnd,
    }

    /// <summary>
    /// Timer tags passed as userData to RaceWaitTimer.Begin and switched on in OnRaceWaitTimer.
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
}
