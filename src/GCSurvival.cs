/*
 * Runs one survival-mode race for the host player as a chain of states driven by a wait timer and
 * by UI countdown callbacks. OnGameLoaded reads the SurvivalGameData stored under the "Survival"
 * key, loads the level, places the host craft at the first start point and starts a one-second
 * timer. OnRaceWaitTimer then steps through revealing the scene and the start countdown, and
 * OnMatchBeginCountDown enters Playing. When the host finishes or a countdown callback fires,
 * MatchFinish shows success or failure, waits two seconds, and MatchResult then saves progress and
 * pays money; OnAbortMatch tears down from whatever state is current.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

#pragma warning disable 414, 168

[System.Serializable]
public class GCSurvival : GameCtrl, INotifyMatchBeginCountDown, INotifyRaceHander, INotifyRaceWaitTimer, ICountDown
{
	private readonly float RESULT_WAIT_TO_CONTINUE;
	/// <summary>
	/// Drives the staged flow: each Begin call passes a userData number (0, 1 or 5 here) that comes
	/// back through OnRaceWaitTimer when the wait elapses.
	/// </summary>
	private RaceWaitTimer mRaceWaitTimer;
	private UipGameCountDown mUipGameCountDown;
	private ResetCraftBehave mResetCraftBehave;
	private LapTips mLapTips;
	private RaceWaitTimer mEffectTimer;
	/// <summary>
	/// Billboard id destroyed when OnRaceWaitTimer receives userData 4.
	/// </summary>
	private UInt32 mFinishEffectId;
	/// <summary>
	/// States are reached in the order None, PreCreateEffect, WaitCountDown, Playing, MatchOver,
	/// Finish, FinishEnd; MatchOver and MatchResult refuse to run outside their expected
	/// predecessor state.
	/// </summary>
	[System.Serializable]
	public enum EState
	{
		None = 0,
		PreCreateEffect = 1,
		SkipLoading = 2,
		WaitCountDown = 3,
		Playing = 4,
		MatchOver = 5,
		Finish = 6,
		FinishEnd = 7,
	}
	private EState mMatchState;
	private WindLineGenerator mWindLineGenerator;
	private SurvivalGameData mGCData;
	private UipInGame mUipInGame;
	private UipGameResult mGameResult;
	private UipMatchResult mMatchResult;
	private UipSurvival mGameCountDown;
	[System.Serializable]
	public enum ETimerType
	{
		PreCreateEffect = 0,
		BeginWait = 1,
		ResultWait = 2,
		MatchTimeOut = 3,
		DeleteEffect = 4,
		WaitForEndRace = 5,
	}
	public GCSurvival()
	{
		this.RESULT_WAIT_TO_CONTINUE = ((float)3);
		this.mMatchState = GCSurvival.EState.None;
		SetMode(EGameCtrlMode.Survival);
	}
	private void SetState(GCSurvival.EState state)
	{
		this.mMatchState = state;
	}
	private GCSurvival.EState GetState()
	{
		return mMatchState;
	}
	/// <summary>
	/// Only in FinishEnd, the state reached after results are shown, does any touch abort the match
	/// and leave the result screen.
	/// </summary>
	private void FinishCheck()
	{
		if (GetState() != GCSurvival.EState.FinishEnd)
		{
			return;
		}
		if (InputManager.Instance().IsAnyTouch())
		{
			G.GameCtrlMgr.AbortMatch();
		}
	}
	public override void OnGameLoaded()
	{
		this.mRaceWaitTimer = new RaceWaitTimer(this);
		this.mUipGameCountDown = (UipGameCountDown)G.UiMgr.GetUiPage(typeof(UipGameCountDown));
		this.mUipGameCountDown.SetNotifyMatchBeginCountDown(this);
		this.mLapTips = new LapTips();
		this.mLapTips.PreCreated();
		this.mEffectTimer = new RaceWaitTimer(this);
		GameCtrlManager.SurvivalModeData dataSurvivalMode = G.GameCtrlMgr.GetDataSurvivalMode();
		GameCtrlData curGameCtrlData = G.GameCtrlMgr.GetCurGameCtrlData();
		// The match data is stored as a plain object under the same key that OnRestartMatch
		// writes.
		object survivalData = curGameCtrlData.GetObject("Survival");
		if (!(survivalData is SurvivalGameData))
		{
			// Boo runtime coercion converts the stored value when it is not already a
			// SurvivalGameData before the cast below.
			survivalData = RuntimeServices.Coerce(survivalData, typeof(SurvivalGameData));
		}
		this.mGCData = (SurvivalGameData)survivalData;
		LevelData levelData = dataSurvivalMode.mLevelData;
		if (this.mGCData == null)
		{
			Debug.LogError("Missing GameData");
			return;
		}
		mGameCountDown = (UipSurvival)G.UiMgr.GetUiPage(typeof(UipSurvival));
		if (!mGameCountDown)
		{
			Debug.LogError("Missing Survival Page");
			return;
		}
		this.mGameCountDown.Register(this);
		this.mGameCountDown.SetTotalTime(this.mGCData.mTotalTime);
		this.mGameCountDown.StopCountDown();
		// A nonzero lap count in the match data overrides the mode default; for example mTotalLap
		// 0 and mTotalRound 3 gives 3 laps.
		int totalRound = (this.mGCData.mTotalLap != 0) ? this.mGCData.mTotalLap : dataSurvivalMode.mTotalRound;
		G.LevelMgr.LoadLevel(levelData.GetLevelID());
		G.AIMgr.OnChangeLevel();
		G.RaceMgr.ReadyNewRace(totalRound);
		IndicatorManager.Instance().LoadIndicator(levelData.mSettingName);
		RandomSceneItemManager.Instance().LoadItems(levelData.GetLevelID(), true);
		// create host player

		Player hostPlayer = G.PlayerMgr.CreateHostPlayer();

		if (hostPlayer == null)
		{
			Debug.LogError("Can't create host player");
		}
		int carId = GarageManager.Instance().GetSelectedCarId();
		int testCarId = TestDriveManager.Instance().GetTestCarId(this.mGCData.mCCD);
		// A test-drive car replaces the garage selection only in story mode and only when the test
		// id is nonzero.
		if (testCarId != 0 && this.mGCData.mIsStoryMode)
		{
			carId = testCarId;
		}
		TraceHostPlayerPlayerCraft traceHostPlayerPlayerCraft = TraceHostPlayerPlayerCraft.CreateObj(carId, false);
		traceHostPlayerPlayerCraft.SetCraftSound(true);
		hostPlayer.SetPlayerCraft(traceHostPlayerPlayerCraft);
		traceHostPlayerPlayerCraft.CreateShadow("Prefabs/CraftShadow");
		CarParam carData = CarDataManager.Instance().GetCarData(carId, GarageManager.Instance().GetCurrCarLevel(carId));
		if (carData == null)
		{
			Debug.Log("Missing CarParam");
			return;
		}
		traceHostPlayerPlayerCraft.GetCarAi().SetCarParam(carData);
		TraceHostPlayerController traceHostPlayerController = traceHostPlayerPlayerCraft.GetController() as TraceHostPlayerController;
		if (traceHostPlayerController != null)
		{
			traceHostPlayerController.mBanlanceSpeedPercent = carData.MAX_SPEED;
		}
		StartPoint[] startpointList = G.LevelMgr.GetCurrentLevel().GetStartpointList();
		// With no start points loading stops here; otherwise only the first start point is used
		// for the host.
		if (((Array)startpointList).Length <= 0)
		{
			Debug.LogError("sp List overflow!");
			return;
		}
		StartPoint startPoint = startpointList[0];
		if (startPoint != null)
		{
			traceHostPlayerPlayerCraft.SetPosition(startPoint.GetPoint());
			traceHostPlayerPlayerCraft.ResetDirection(startPoint.GetRotation());
			traceHostPlayerPlayerCraft.CalculateTrace(true, startPoint, totalRound);
		}
		// Holds the craft still until OnMatchBeginCountDown releases it.
		traceHostPlayerPlayerCraft.SetWaitForStart(true);
		G.CameraMgr.BeginPlayerCamera(traceHostPlayerPlayerCraft.GetCarBodyNode());
		G.CameraMgr.BeginSmallMapCamera(traceHostPlayerPlayerCraft.GetNative());
		G.ScreenEffectMgr.AddScreenCamera(Camera.main);
		this.mWindLineGenerator = new WindLineGenerator();
		this.mWindLineGenerator.BeginShow(traceHostPlayerPlayerCraft);
		G.PlayerMgr.ReadyNewRace();
		G.PlayerRankMgr.ReadyNewRace();
		G.RaceHandlerMgr.ReadyNewRace(this);
		G.RaceHandlerMgr.InitAllPlayerRace();
		G.GameCtrlMgr.OnLapChange();
		G.GameCtrlMgr.OnTotalLapChange();
		// After one second the timer reports userData 0, which reveals the scene in
		// OnRaceWaitTimer.
		this.SetState(GCSurvival.EState.PreCreateEffect);
		this.mRaceWaitTimer.Begin(1f, 0);
		this.mSetting.mCanPause = true;
		this.mSetting.mShowSpeed = true;
		this.mSetting.mShowRank = true;
		this.mSetting.mShowSmallMap = true;
		this.mSetting.mShowEnemyPos = true;
		this.mSetting.mShowMatchTime = false;
		this.mSetting.mShowLap = true;
		this.mSetting.mShowItemColumn = true;
		this.mSetting.mShowN2OPower = true;
		this.mSetting.mEnableReset = true;
		// Screen steering is enabled only when gravity control is off.
		this.mSetting.mEnableScreenCtrl = !GravityManager.Instance().GetGravity();
		ApplySetting();
		CarEffectManager.Instance().InitEffects();
		this.mGameResult = (UipGameResult)G.UiMgr.GetUiPage(typeof(UipGameResult));
		this.mUipInGame = (G.UiMgr.GetUiPage("UipInGame") as UipInGame);
		if (mUipInGame)
		{
			this.mUipInGame.Show();
		}
		this.mMatchResult = (UipMatchResult)G.UiMgr.GetUiPage(typeof(UipMatchResult));

		G.PlayerRankMgr.UpdateUIShow();
	}

	/// <summary>
	/// Shuts down race-time systems; called from MatchOver, and from OnAbortMatch only when the
	/// match was still Playing, since MatchOver has already run it otherwise.
	/// </summary>
	public virtual void EndRace()
	{
		ScreenControlManager.Instance().SetActivity(false);
		G.SmallMapMgr.SetActivity(false);
		G.PlayerRankMgr.SetActivity(false);
		CarEffectManager.Instance().Clear();
		if (this.mWindLineGenerator != null)
		{
			this.mWindLineGenerator.EndShow();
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
	private void MatchOver()
	{
		// Guards against a second end trigger, for example a countdown callback arriving after the
		// host already finished.
		if (GetState() != GCSurvival.EState.Playing)
		{
			Debug.LogError("Match mot playing!! Cur State: " + GetState());
			return;
		}
		if (mUipInGame && mUipInGame.IsVisible())
		{
			this.mUipInGame.Hide();
		}
		Player hostPlayer = G.PlayerMgr.GetHostPlayer();
		if (hostPlayer != null)
		{
			hostPlayer.GetPlayerCraft().SetCraftSound(false);
			// IsFinish decides the success or failure panel here and the sound, save and reward
			// path in MatchResult.
			bool flag = hostPlayer.GetRaceInfo().IsFinish();
			this.mMatchResult.Show();
			if (flag)
			{
				this.mMatchResult.ShowSuccess();
			}
			else
			{
				this.mMatchResult.ShowFailed();
			}
		}
		CarEffectManager.Instance().Clear();
		EndRace();
		// Entering MatchOver stops RaceMgr and RaceHandlerMgr updates in OnUpdate.
		this.SetState(GCSurvival.EState.MatchOver);
	}
	private void MatchResult()
	{
		if (GetState() != GCSurvival.EState.MatchOver)
		{
			Debug.LogError("EState mot MatchOver!! Cur State: " + GetState());
			return;
		}
		if (mGameCountDown)
		{
			this.mGameCountDown.StopCountDown();
		}
		if (mUipInGame)
		{
			if (mUipInGame.IsVisible())
			{
				this.mUipInGame.Hide();
			}
			this.mUipInGame.ClearUi();
		}
		Player hostPlayer = G.PlayerMgr.GetHostPlayer();
		if (hostPlayer != null)
		{
			bool flag = hostPlayer.GetRaceInfo().IsFinish();
			if (flag)
			{
				G.SoundMgr.PlaySound(ESndGameSound.Finish);
			}
			else
			{
				G.SoundMgr.PlaySound(ESndGameSound.NotFinish);
			}
			// num starts at 7 and becomes 1 on a finish; num2 starts from the host's current money
			// and is what is shown and passed to MoneyAddition.
			int num = 7;
			int num2 = hostPlayer.GetMoney();
			if (this.mGCData.mIsStoryMode)
			{
				if (flag)
				{
					// Inside this branch flag is true, so the expression passes 3.
					CareerManager.Instance().SaveCareer(this.mGCData.mCCD, hostPlayer.GetRaceInfo().GetTotalFinishTime(), (!flag) ? 0 : 3);
					num = 1;
					// Story mode adds the first reward entry; with money 50 and mReward[0] 200,
					// num2 becomes 250. Quick matches add no reward.
					num2 += this.mGCData.mCCD.mReward[num - 1];
				}
				if (this.mGameResult)
				{
					this.mGameResult.ShowResult(flag, false, hostPlayer.GetRaceInfo().GetTotalFinishTime(), num, num2, CareerManager.Instance().GetBestTime(this.mGCData.mCCD.mCareerLevel, this.mGCData.mCCD.mChildId));
				}
				if (flag)
				{
					CareerManager.Instance().UnlockNextMap(this.mGCData.mCCD);
				}
			}
			else
			{
				if (flag)
				{
					QuickMatchManager.Instance().SaveCareer(this.mGCData.mCCD, hostPlayer.GetRaceInfo().GetTotalFinishTime(), (!flag) ? 0 : 3);
					num = 1;
				}
				if (this.mGameResult)
				{
					this.mGameResult.ShowQuickResult(flag, false, hostPlayer.GetRaceInfo().GetTotalFinishTime(), num, num2, QuickMatchManager.Instance().GetBestTime(this.mGCData.mCCD.mCareerLevel, this.mGCData.mCCD.mChildId));
				}
				if (flag)
				{
					QuickMatchManager.Instance().UnlockNextMap(this.mGCData.mCCD);
				}
			}
			WalletManager.Instance().MoneyAddition(num2);
			if (mGameCountDown)
			{
				this.mGameCountDown.StopCountDown();
				mGameCountDown.Hide();
			}
			SetState(GCSurvival.EState.Finish);
			// Called directly rather than through the timer, so the state moves straight from
			// Finish to FinishEnd and a touch can then leave.
			OnRaceWaitTimer(2);
		}
	}
	/// <summary>
	/// Ends play immediately, then after two seconds userData 5 freezes the other players and shows
	/// results; back navigation is blocked meanwhile.
	/// </summary>
	private void MatchFinish()
	{
		this.MatchOver();
		this.mRaceWaitTimer.Begin(2f, 5);
		G.GameCtrlMgr.SetCanBack(false);
	}

	public override void OnGameDestroy()
	{
		ObjectLoader.UnLoad();
		RandomSceneItemManager.Instance().OnGameDestroy();
		GravityManager.Instance().SaveGravity();
	}
	public override void OnUpdate(float deltaTime)
	{
		if (this.mRaceWaitTimer != null)
		{
			this.mRaceWaitTimer.Update(deltaTime);
		}
		if (this.mEffectTimer != null)
		{
			this.mEffectTimer.Update(deltaTime);
		}
		// Race logic is paused only during MatchOver; players keep updating every frame.
		if (G.RaceMgr != null && GetState() != GCSurvival.EState.MatchOver)
		{
			G.RaceMgr.Update(deltaTime);
		}
		if (G.PlayerMgr != null)
		{
			G.PlayerMgr.Update(deltaTime);
		}
		if (G.RaceHandlerMgr != null && GetState() != GCSurvival.EState.MatchOver)
		{
			G.RaceHandlerMgr.Update(deltaTime);
		}
		if (this.mWindLineGenerator != null)
		{
			this.mWindLineGenerator.Update();
		}
	}
	public override void OnLateUpdate(float deltaTime)
	{
		// Camera work runs in the late update so it follows craft positions moved during OnUpdate.
		if (G.CameraMgr != null)
		{
			G.CameraMgr.Update(deltaTime);
		}
	}
	public override void OnRestartMatch()
	{
		GameCtrlManager.SurvivalModeData dataSurvivalMode = G.GameCtrlMgr.GetDataSurvivalMode();
		GameCtrlData gameCtrlData = new GameCtrlData();
		// Reuses the same match data under the same key, so the restarted match loads with
		// identical settings.
		gameCtrlData.SetObject("Survival", this.mGCData);
		if (!G.GameCtrlMgr.BeginNewMatch(dataSurvivalMode.mLevelData, gameCtrlData))
		{
			Debug.LogError("can not restart");
		}
	}
	public override void OnAbortMatch()
	{
		// Read before the state is reset, because EndRace must run only if MatchOver has not
		// already called it.
		bool wasPlaying = this.GetState() == GCSurvival.EState.Playing;
		this.SetState(GCSurvival.EState.None);
		ObjectLoader.UnLoad();
		RandomSceneItemManager.Instance().OnGameDestroy();
		GravityManager.Instance().SaveGravity();
		if (mUipInGame)
		{
			if (mUipInGame.IsVisible())
			{
				this.mUipInGame.Hide();
			}
			this.mUipInGame.ClearUi();
		}
		if (wasPlaying)
		{
			EndRace();
		}
		if (mGameResult && mGameResult.IsVisible())
		{
			this.mGameResult.Hide();
		}
		// Pending timers and the start countdown are ended so none fires a callback into the
		// torn-down match.
		if (this.mRaceWaitTimer != null && this.mRaceWaitTimer.IsBegin())
		{
			this.mRaceWaitTimer.End();
		}
		if (this.mUipGameCountDown && this.mUipGameCountDown.IsBegin())
		{
			this.mUipGameCountDown.EndCountDown();
		}
		if (this.mEffectTimer != null && this.mEffectTimer.IsBegin())
		{
			this.mEffectTimer.End();
		}
		this.mLapTips.Deactivate();
		G.CameraMgr.EndPlayerCamera();
		G.CameraMgr.EndSmallMapCamera();
		G.SmallMapMgr.SetActivity(false);
		G.PlayerMgr.DeleteAllPlayer();
		G.LevelMgr.UnLoadLevel();
	}

	public virtual void OnRaceNewLap(Player player)
	{
		// Lap tips show only for the host and only while it has not finished, as current lap of
		// total laps.
		if (player == G.PlayerMgr.GetHostPlayer())
		{
			G.GameCtrlMgr.OnLapChange();
			if (!player.GetRaceInfo().IsFinish())
			{
				this.mLapTips.Activate(player.GetRaceInfo().GetCurLap(), G.RaceMgr.GetRace().GetTotalLap());
			}
		}
	}
	public virtual void OnRaceFinish(Player player)
	{
		// Every finishing player is ranked, but only the host's finish ends the match.
		G.PlayerRankMgr.AddFinishPlayer(player);
		if (player.IsHost())
		{
			this.MatchFinish();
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
		if (player == G.PlayerMgr.GetHostPlayer() && this.mResetCraftBehave != null)
		{
			this.mResetCraftBehave.Start(player);
		}
	}
	/// <summary>
	/// Marks every craft as held at its initial position during the wait before the countdown;
	/// OnMatchBeginCountDown clears the flag.
	/// </summary>
	private void InitPos()
	{
		Player[] allPlayerArray = G.PlayerMgr.GetAllPlayerArray();
		for (int i = 0; i < ((Array)allPlayerArray).Length; i++)
		{
			Player player = allPlayerArray[i];
			player.GetPlayerCraft().SetInitPos(true);
		}
	}

	/// <summary>
	/// Called back by the start countdown page registered in OnGameLoaded; releases every craft,
	/// starts the survival time limit and the race, then enters Playing.
	/// </summary>
	public virtual void OnMatchBeginCountDown()
	{
		Player[] allPlayerArray = G.PlayerMgr.GetAllPlayerArray();
		for (int i = 0; i < ((Array)allPlayerArray).Length; i++)
		{
			Player player = allPlayerArray[i];
			player.GetPlayerCraft().SetWaitForStart(false);
			player.GetPlayerCraft().SetInitPos(false);
		}
		if (mGameCountDown)
		{
			this.mGameCountDown.StartCountDown();
		}
		if (G.RaceMgr != null)
		{
			G.RaceMgr.BeginRace();
		}
		if (G.RaceHandlerMgr != null)
		{
			G.RaceHandlerMgr.BeginRace();
		}
		this.SetState(GCSurvival.EState.Playing);
	}

	public virtual void OnRaceWaitTimer(int userData)
	{

		int num = userData;
		// userData 4 only removes the finish billboard; other values advance the match flow.
		if (num != 4)
		{
			switch (num)
			{
			case 0:
			{
				ObjectLoader.HidePreLoad();
				G.GameCtrlMgr.EndLoadScene();
				G.CameraMgr.CreatePlayerScreenEffect(new SEFadeOutBlack());
				// Schedules userData 1 after 2.5 seconds, which starts the visible start
				// countdown.
				this.mRaceWaitTimer.Begin(2.5f, 1);
				this.ShowToast();
				G.LevelMgr.PlayCurLevelMusic();
				this.InitPos();
				this.SetState(GCSurvival.EState.WaitCountDown);
				break;
			}
			case 1:
				G.GameCtrlMgr.SetCanBack(true);
				if (this.mUipGameCountDown)
				{
					this.mUipGameCountDown.BeginCountDown();
				}
				break;
			case 2:
				this.SetState(GCSurvival.EState.FinishEnd);
				break;
			case 3:
				this.MatchFinish();
				break;
			case 5:
				// Every craft is held in wait-for-start; non-host players are additionally
				// disabled, frozen and marked finished before results are built.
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
				this.MatchResult();
				break;
			}
		}
		else
		{
			G.ScreenBillboardMgr.DestroyBillboard(this.mFinishEffectId);
		}
	}
	private void ShowToast()
	{
		// Matches without career child data show no toast.
		CareerChildData mCCD = mGCData.mCCD;
		if (mCCD == null)
		{
			return;
		}
		CareerManager.Instance().ShowMatchToast(mGCData.mCCD);
	}
	/// <summary>
	/// Countdown callbacks from the survival page route into the same end steps: this one ends
	/// play, the next builds results, and CountEnd runs the full MatchFinish sequence.
	/// </summary>
	public virtual void OnFinishCountDown()
	{
		this.MatchOver();
	}
	public virtual void OnFinishCountDownProcess()
	{
		this.MatchResult();
	}
	public virtual void CountEnd()
	{
		this.MatchFinish();
	}
	public override void Main()
	{
	}
}
