/*
 * Runs one ranked race from level load to result screen, moving through the EState steps as timer,
 * countdown and race events arrive. OnGameLoaded builds the level, the host car, the cameras and
 * the UI, then starts a one-second PreCreateEffect timer. From there OnRaceWaitTimer takes the
 * match through the fade-in and the countdown. OnMatchBeginCountDown starts play. The host's
 * OnRaceFinish leads through MatchOver and a two-second wait into MatchResult, which reaches
 * FinishEnd. OnAbortMatch and EndRace undo the setup, and mMatchState is the shared guard that
 * MatchOver, MatchResult and OnUpdate check before acting.
 */
using UnityEngine;
using System;

[Serializable]
public class GCRank : GameCtrl, INotifyMatchBeginCountDown, INotifyRaceHander, INotifyRaceWaitTimer
{
	[Serializable]
	public enum EState
	{
		None,

		PreCreateEffect,	//预创建特效中
		SkipLoading,
		WaitCountDown,		//等待倒计时
		Playing,            //比赛中			
		MatchOver,			//比赛结束
		Finish,				//比赛结算
		FinishEnd			//比赛彻底结束
	}

	[Serializable]
	public enum ETimerType
	{
		PreCreateEffect	, //Begin @OnGameLoaded
		BeginWait		,
		ResultWait		,
		MatchTimeOut	,
		DeleteEffect	, 
		WaitForEndRace	,
		
	}

	readonly float	RESULT_WAIT_TO_CONTINUE = 3f; //按任意键之后等待 3 秒开始计算结果

	/// @data member ***************

	RaceWaitTimer 		mRaceWaitTimer;
	
	UipGameCountDown	mUipGameCountDown;
	ResetCraftBehave	mResetCraftBehave;
	LapTips				mLapTips;

	/// <summary>
	/// Second timer kept apart from mRaceWaitTimer, so a Begin on one never restarts a wait running
	/// on the other; OnAbortMatch ends both.
	/// </summary>
	RaceWaitTimer		mEffectTimer;

	/// <summary>
	/// Billboard id that the DeleteEffect timer case passes to DestroyBillboard.
	/// </summary>
	uint				mFinishEffectId;

	/// <summary>
	/// Ordered by EState: MatchOver requires Playing, and MatchResult requires MatchOver; each logs
	/// an error and returns if called in any other state.
	/// </summary>
	EState 				mMatchState = EState.None;

	WindLineGenerator	mWindLineGenerator;
	
	/// <summary>
	/// Per-match settings read from the "Rank" slot; OnRestartMatch hands this same object to the
	/// next match.
	/// </summary>
	RankGameData		mGCData;

	UipInGame			mUipInGame;
	UipRankResult		mRankResult;
	UipMatchResult		mMatchResult;
	
		 
	/// @member methods ***************

	public GCRank()
	{
		SetMode(EGameCtrlMode.Rank);
	}

	void SetState(EState state)		{	mMatchState = state;	}
	EState GetState()				{	return mMatchState;		}

	/// <summary>
	/// Acts only in FinishEnd, the state set after the result is shown, where any touch aborts the
	/// match through the game-control manager.
	/// </summary>
	void FinishCheck()
	{
		if(GetState() != EState.FinishEnd)		return;

		if(InputManager.Instance().IsAnyTouch())
		{	
			G.GameCtrlMgr.AbortMatch();
		}
	}


	/// @overide OnGameLoaded *********
	public override void OnGameLoaded()
	{
		mRaceWaitTimer		= new RaceWaitTimer(this);
		mUipGameCountDown	= G.UiMgr.GetUiPage( typeof(UipGameCountDown) ) as UipGameCountDown;
		// Registers this object with the countdown page, so the countdown's begin and finish
		// callbacks arrive in the INotifyMatchBeginCountDown methods below.
		mUipGameCountDown.SetNotifyMatchBeginCountDown(this);

		mLapTips			= new LapTips();
		mLapTips.PreCreated();

		mEffectTimer		= new RaceWaitTimer(this);

		GameCtrlManager.RankModeData	rankData	= G.GameCtrlMgr.GetDataRankMode();
		GameCtrlData					gameData	= G.GameCtrlMgr.GetCurGameCtrlData();

		// Without the "Rank" object the method logs an error and returns before anything is
		// loaded, so no timer is started and the state stays None.
		mGCData = gameData.GetObject("Rank") as RankGameData;

		LevelData	level = rankData.mLevelData;

		if( mGCData == null)
		{
			Debug.LogError("Missing GameData");
			return;
		}

		// A nonzero lap count in the game data overrides the mode default: mTotalLap 3 gives 3
		// laps, while mTotalLap 0 with mTotalRound 2 gives 2.
		int	nTotalLap = mGCData.mTotalLap != 0 ? mGCData.mTotalLap : rankData.mTotalRound;

		G.LevelMgr.LoadLevel( level.GetLevelID() );
		G.AIMgr.OnChangeLevel();

		G.RaceMgr.ReadyNewRace(nTotalLap);

		Indicator	indicator = IndicatorManager.Instance().LoadIndicator(level.mSettingName);

		RandomSceneItemManager.Instance().LoadItems(level.GetLevelID(), mGCData.mUseHinder);

		Player player = G.PlayerMgr.CreateHostPlayer();
		if( player == null)
		{
			Debug.LogError("Can't create host player");
		}

		// Builds the host car from the garage's selected car, attaches it to the host player, then
		// applies car parameters looked up by car id and its current level.
		TraceHostPlayerPlayerCraft traceCar	= TraceHostPlayerPlayerCraft.CreateObj( GarageManager.Instance().GetSelectedCarId() , false);
			
		traceCar.SetCraftSound(true);

		player.SetPlayerCraft(traceCar);

		traceCar.CreateShadow("Prefabs/CraftShadow");

		int	carId = GarageManager.Instance().GetSelectedCarId();
		CarParam		carParam = CarDataManager.Instance().GetCarData( carId, GarageManager.Instance().GetCurrCarLevel(carId) );		

		if( carParam == null)
		{
			Debug.Log("Missing CarParam");
			return;
		}
			
		traceCar.GetCarAi().SetCarParam(carParam);

		TraceHostPlayerController tcon = (traceCar.GetController() as TraceHostPlayerController);

		if(tcon != null)
			tcon.mBanlanceSpeedPercent = carParam.MAX_SPEED;


		StartPoint[]		arStartPoint 	= G.LevelMgr.GetCurrentLevel().GetStartpointList (); 
		
		// Only the first start point is used; position, heading and lap tracing are set from it
		// when it is non-null.
		StartPoint	startPoint =  arStartPoint[0] ;
		
		if (startPoint!=null)
		{
			traceCar.SetPosition(startPoint.GetPoint ());
			
			traceCar.ResetDirection(startPoint.GetRotation ());

			traceCar.CalculateTrace (true,startPoint,nTotalLap);
		}

		
		// Holds the car in place until OnMatchBeginCountDown clears the flag.
		traceCar.SetWaitForStart(true);

		G.CameraMgr.BeginPlayerCamera(traceCar.GetCarBodyNode());
		G.CameraMgr.BeginSmallMapCamera(traceCar.GetNative());

		G.ScreenEffectMgr.AddScreenCamera(Camera.main);

		mWindLineGenerator = new WindLineGenerator();
		mWindLineGenerator.BeginShow(traceCar);
		
		G.PlayerMgr.ReadyNewRace();
		G.PlayerRankMgr.ReadyNewRace();
		G.RaceHandlerMgr.ReadyNewRace(this);

		G.RaceHandlerMgr.InitAllPlayerRace();

		G.GameCtrlMgr.OnLapChange();
		G.GameCtrlMgr.OnTotalLapChange();
		
		SetState(EState.PreCreateEffect);

		// Begins the timer chain: after 1 second OnRaceWaitTimer receives PreCreateEffect and
		// moves the state on to WaitCountDown.
		mRaceWaitTimer.Begin(1f, (int)ETimerType.PreCreateEffect);  

		{
			mSetting.mCanPause				= true;   
			mSetting.mShowSpeed				= true;
			mSetting.mShowRank				= true;
			mSetting.mShowSmallMap			= true;
			mSetting.mShowEnemyPos			= true;
			mSetting.mShowMatchTime			= true;
			mSetting.mShowLap				= true;
			mSetting.mShowItemColumn		= true;
			mSetting.mShowN2OPower			= true;		
			mSetting.mEnableReset			= true;
			// On-screen steering controls are enabled only when gravity steering is off.
			mSetting.mEnableScreenCtrl      = !GravityManager.Instance().GetGravity();
			ApplySetting();
		}

		CarEffectManager.Instance().InitEffects();

		mRankResult		= G.UiMgr.GetUiPage( typeof(UipRankResult) ) as UipRankResult;
		mUipInGame		= G.UiMgr.GetUiPage("UipInGame") as UipInGame;
		if(mUipInGame) mUipInGame.Show();
		
		mMatchResult	= G.UiMgr.GetUiPage( typeof(UipMatchResult) ) as UipMatchResult;
	
		G.PlayerRankMgr.UpdateUIShow();
	}
	
	/// <summary>
	/// Stops the race-side systems (screen control, small map, rank display, car effects, wind
	/// lines, race handler, race) but leaves players, cameras and the level loaded; OnAbortMatch
	/// does that part.
	/// </summary>
	public virtual void EndRace()
	{		
		ScreenControlManager.Instance().SetActivity(false);
		G.SmallMapMgr.SetActivity(false);
		G.PlayerRankMgr.SetActivity(false);
		CarEffectManager.Instance().Clear();
		if( mWindLineGenerator != null) mWindLineGenerator.EndShow();

		if(G.RaceHandlerMgr != null)		G.RaceHandlerMgr.EndRace();
		if(G.RaceMgr != null)				G.RaceMgr.EndRace();
	} 

	/// <summary>
	/// Ends play for the host: it hides the in-game HUD, mutes the host car, shows the success
	/// panel, ends the race and sets MatchOver so that OnUpdate stops updating the race managers.
	/// </summary>
	void MatchOver()
	{
		if(GetState() != EState.Playing)
		{
			Debug.LogError("Match mot playing!! Cur State: " + GetState());
			return;
		}
			
		if(mUipInGame && mUipInGame.IsVisible()) mUipInGame.Hide();

		Player	player = G.PlayerMgr.GetHostPlayer();
		if(player != null)
		{
			player.GetPlayerCraft().SetCraftSound(false);
			mMatchResult.Show();
			mMatchResult.ShowSuccess();
		}

		CarEffectManager.Instance().Clear();
		EndRace();

		SetState(EState.MatchOver);
	}

	/// <summary>
	/// Scores the finished host and shows the result page. A finishing rank of 3 or better plays
	/// the Finish sound; a lower rank, or a host who has not finished, plays NotFinish.
	/// </summary>
	void MatchResult()
	{
		if(GetState() != EState.MatchOver)
		{
			Debug.LogError("EState mot MatchOver!! Cur State: " + GetState());
			return;
		}

		bool	isRankTop2 = false;
		Player 	player = G.PlayerMgr.GetHostPlayer();
		if(player != null && player.GetRaceInfo().IsFinish() )
		{			
			//玩家的排名是从1开始计算的
			int rank = G.PlayerRankMgr.GetHostPlayerRank();
			if(rank <= 0)
			{
				Debug.LogError("Can't get host player rank!");
			}
			
			if(rank <= 3)
				isRankTop2 = true;
		}

		if(mUipInGame)
		{
			if(mUipInGame.IsVisible()) mUipInGame.Hide();
			mUipInGame.ClearUi();
		}

		if(isRankTop2)
			G.SoundMgr.PlaySound(ESndGameSound.Finish);
		else
			G.SoundMgr.PlaySound(ESndGameSound.NotFinish);

		float	fTotalTime = player.GetRaceInfo().GetTotalFinishTime();

		int		curReward = player.GetMoney();


		//每一次结束都会增加之前成绩的基础积分
		int		curScore = PlayerRankerManager.Instance().GetRaceTimeScore( fTotalTime );
		// A time score of 0 records 0; otherwise the host's base score is added, so a base of 100
		// and a time score of 50 record 150.
		PlayerRankerManager.Instance().SetCurScore( (uint)((curScore != 0) ? (player.GetBaseScore()+ curScore) : 0) );
		PlayerRankerManager.Instance().SetRecorder( player.GetRecorder() );

		if(mRankResult)
			mRankResult.ShowResult( PlayerRankerManager.Instance().GetBestScore(), PlayerRankerManager.Instance().GetCurScore(), (uint)curReward, fTotalTime);

		WalletManager.Instance().MoneyAddition(curReward);

		SetState(EState.Finish);
		// Calls the ResultWait case directly instead of through a timer, so the state goes from
		// Finish to FinishEnd at once.
		OnRaceWaitTimer((int)ETimerType.ResultWait);
	}



	
	/// <summary>
	/// Shared by the host's finish and the MatchTimeOut timer, it sets MatchOver, waits 2 seconds
	/// for WaitForEndRace and blocks the back action for that time.
	/// </summary>
	void MatchFinish()
	{
		MatchOver();

		mRaceWaitTimer.Begin(2f, (int)ETimerType.WaitForEndRace );
		G.GameCtrlMgr.SetCanBack(false);
	}
		

	/// @overide	OnGameDestroy ***************
	public override void OnGameDestroy()
	{
		ObjectLoader.UnLoad();

		RandomSceneItemManager.Instance().OnGameDestroy();

		GravityManager.Instance().SaveGravity();
	}
	
	/// @overide	OnUpdate ***************
	public override void	OnUpdate (float deltaTime)
	{
		if(mRaceWaitTimer != null)			mRaceWaitTimer.Update(deltaTime);

		if(mEffectTimer != null) 			mEffectTimer.Update(deltaTime);

		// The race and race-handler updates are skipped only in MatchOver, which freezes race
		// progress during the two-second end wait; players keep updating in every state.
		if(G.RaceMgr != null && GetState() != EState.MatchOver)			G.RaceMgr.Update(deltaTime);
		if(G.PlayerMgr != null)												G.PlayerMgr.Update(deltaTime);
		if(G.RaceHandlerMgr != null && GetState() != EState.MatchOver)	G.RaceHandlerMgr.Update(deltaTime);


		if(mWindLineGenerator != null)	mWindLineGenerator.Update();

		if(GetState() == EState.Playing)
		{	
			G.PlayerRankMgr.UpdateRankUI();
		}
	}
	
	/// @overide	OnLateUpdate ***************
	public override void	OnLateUpdate (float deltaTime)
	{
		if(G.CameraMgr != null)
			G.CameraMgr.Update(deltaTime);
	}
	
	/// @overide	OnRestartMatch **************
	public override void OnRestartMatch()	//重新开始赛跑游戏需要重新申请GC等初始化游戏
	{
		// Passes the current RankGameData to the next match under the same "Rank" key that
		// OnGameLoaded reads, so lap count and hinder settings carry over.
		GameCtrlManager.RankModeData rankData = G.GameCtrlMgr.GetDataRankMode();
				
		GameCtrlData		gameData = new GameCtrlData();		
		gameData.SetObject("Rank", mGCData);

		if( !G.GameCtrlMgr.BeginNewMatch(rankData.mLevelData, gameData) )
		{
			Debug.LogError( "can not restart" );
		}
	}

	
	/// @overide	AbortMatch ***************
	public override void OnAbortMatch()
	{		
		// The state is reset first so that no state-guarded step matches after teardown. Running
		// timers and the countdown are then ended, so none of their callbacks arrive once the
		// level is unloaded.
		SetState(EState.None);

		ObjectLoader.UnLoad();


		RandomSceneItemManager.Instance().OnGameDestroy();

		GravityManager.Instance().SaveGravity();

		if(mUipInGame)
		{
			if(mUipInGame.IsVisible()) mUipInGame.Hide();
			mUipInGame.ClearUi();
		}

		EndRace();
		
		if(mRankResult && mRankResult.IsVisible()) mRankResult.Hide();

		if(mRaceWaitTimer 		!= null && mRaceWaitTimer.IsBegin()) 		mRaceWaitTimer.End();
		if(mUipGameCountDown 	&& mUipGameCountDown.IsBegin())				mUipGameCountDown.EndCountDown();
		if(mEffectTimer 		!= null && mEffectTimer.IsBegin()) 			mEffectTimer.End();

		mLapTips.Deactivate();

		G.CameraMgr.EndPlayerCamera();
		G.CameraMgr.EndSmallMapCamera();
		G.SmallMapMgr.SetActivity(false);

		G.PlayerMgr.DeleteAllPlayer();

		G.LevelMgr.UnLoadLevel();
	}

	///  自定义函数 **************
	
	/// @implement INotifyRaceHander
	public virtual void OnRaceNewLap(Player player)
	{
		// Only the host's laps update the lap display; the lap tip is skipped once the host has
		// finished.
		if(player == G.PlayerMgr.GetHostPlayer())
		{
			G.GameCtrlMgr.OnLapChange();
			
			if( !player.GetRaceInfo().IsFinish() )
				mLapTips.Activate(player.GetRaceInfo().GetCurLap(), G.RaceMgr.GetRace().GetTotalLap());  
		}
	}

	
	/// @implement INotifyRaceHander
	public virtual void OnRaceFinish(Player player)
	{
		// Every finishing player is recorded for ranking, but only the host's finish ends the
		// match.
		G.PlayerRankMgr.AddFinishPlayer(player);

		if(player.IsHost())
		{			
			MatchFinish();
		}
	}
	
	/// @implement INotifyRaceHander
	public virtual void OnRaceShowReverseTip(Player player)
	{
	}
	
	/// @implement INotifyRaceHander
	public virtual void OnRaceHideReverseTip(Player player)
	{
	}
	
	
	
	/// @implement INotifyRaceHander
	public virtual void OnRaceResetCheckpoint(Player player)
	{
		// Acts only when mResetCraftBehave is set.
		if((player == G.PlayerMgr.GetHostPlayer()) && (mResetCraftBehave != null))
			mResetCraftBehave.Start(player);
	}
		

	/// @implement INotifyMatchBeginCountDown
	public virtual void OnMatchBeginCountDown()
	{
		// Countdown has finished: every car is released from both the waiting flag and the
		// start-position flag, then the race and handler begin and the state becomes Playing.
		Player[] players = G.PlayerMgr.GetAllPlayerArray();
		for(int i=0; i<players.Length; ++i)
		{
			players[i].GetPlayerCraft().SetWaitForStart(false);
			players[i].GetPlayerCraft().SetInitPos(false);
		}
		
		if(G.RaceMgr!= null)		G.RaceMgr.BeginRace();
		if(G.RaceHandlerMgr != null)	G.RaceHandlerMgr.BeginRace();
		
		SetState(EState.Playing);//开始
	}
	
	/// <summary>
	/// Flags every car to hold its start position while the countdown runs.
	/// </summary>
	void InitPos()
	{
		Player[] players = G.PlayerMgr.GetAllPlayerArray();
		for(int i=0; i<players.Length; ++i)
		{
			players[i].GetPlayerCraft().SetInitPos(true);
		}
	}
	
	/// @implement INotifyRaceWaitTimer
	public virtual void OnRaceWaitTimer(int userData)
	{
		// Each timer Begin passes one ETimerType as its id, and this method dispatches on that id.
		switch(userData)
		{
		case (int)ETimerType.PreCreateEffect:
			{
				ObjectLoader.HidePreLoad();
				
				G.GameCtrlMgr.EndLoadScene();
				
				G.CameraMgr.CreatePlayerScreenEffect( new SEFadeOutBlack() );					
				// After the fade-in starts, 2.5 seconds pass before BeginWait opens the countdown.
				mRaceWaitTimer.Begin(2.5f, (int)ETimerType.BeginWait );
				
				ShowToast();
				
				G.LevelMgr.PlayCurLevelMusic();
				
				SetState(EState.WaitCountDown);
			}
			break;

		case (int)ETimerType.BeginWait:
		{
			// Back navigation is re-enabled when the countdown starts.
			G.GameCtrlMgr.SetCanBack(true);

			if(mUipGameCountDown) 
				mUipGameCountDown.BeginCountDown();

			InitPos();
			
		}
		break;
		
		case (int)ETimerType.ResultWait:
		{
			SetState(EState.FinishEnd);
		}
		break;

		case (int)ETimerType.MatchTimeOut:
		{
			MatchFinish();
		}
		break;
		
		case (int)ETimerType.DeleteEffect:
		{
			G.ScreenBillboardMgr.DestroyBillboard( mFinishEffectId );
		}
		break;

		case (int)ETimerType.WaitForEndRace:
		{
			// Holds every car, and also disables, freezes and starts finishing each non-host
			// player before the result is computed.
			G.PlayerMgr.ForeachPlayerDo( delegate(Player player){
				player.GetPlayerCraft().SetWaitForStart(true);

				if(!player.IsHost())
				{
					player.SetEnable(false);
					player.GetPlayerCraft().FreezeCar();
					player.StartFinish();
				}
				
				return true;
			} );

			MatchResult();
		}
		break;
		}
	}

	void ShowToast()
	{
		SystemCaller.Instance().CreateToast( GameMessageManager.Instance().GetString(1059) );
	}
	
	/// @implement INotifyMatchBeginCountDown
	public virtual void OnFinishCountDown()//比赛结束
	{
		// Countdown-page callback that ends the match through MatchOver, which acts only if the
		// state is Playing.
		MatchOver();
	}

	/// @implement INotifyMatchBeginCountDown
	public virtual void OnFinishCountDownProcess()//比赛结束
	{
		// Countdown-page callback that goes to the result step, which acts only after MatchOver
		// has set its state.
		MatchResult();
	}
	
	
	
	/// @implement GameCtrl
	public override void Main ()
	{
		
	}
	
	

}
