/*
 * Runs scene changes and owns the active game controller, which receives the per-frame Update,
 * FixedUpdate and LateUpdate calls. A match starts in two passes. BeginNewMatch first loads the
 * "Empty" scene and parks the level and controller data; OnGameSceneLoaded then calls
 * BeginNewMatch again, which loads the level scene and queues a controller for the chosen mode.
 * The next OnGameSceneLoaded makes the queued controller current and calls its OnGameLoaded.
 * Pausing sets Time.timeScale to zero, and the BeginPause methods then supply real-time deltas.
 * Each mode's data object is created once and shared by reference with callers.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameCtrlManager
{
	//////////////////////////////////////////////////////////////////////////////////
	//
	// global
	//
	public const float PRE_LOAD_SHOW_TIME = 1.0f;

	//////////////////////////////////////////////////////////////////////////////////
	//
	// custom
	//
	private const int SPEED_ROUND = 3;					
	private static readonly float SPEED_MAX_TIME = 300;
	private const int ITEM_ROUND = 3;					
	private static readonly float ITEM_MAX_TIME = 300;		
	private const int LAN_SPEED_ROUND = 3;
	private const int LAN_ITEM_ROUND = 3;

	/// <summary>
	/// This page key is passed to G.UiMgr.GetUiPage to find the loading screen. Each method looks
	/// the page up again instead of caching it.
	/// </summary>
	public const string LOADING_PATH = "UipLoadingScene";

	/// <summary>
	/// Every mode-data field is assigned only in the constructor, so references handed out by the
	/// GetData methods stay valid for the manager's lifetime.
	/// </summary>
	private EGameCtrlMode mCurPlayMode;
	private MainMenuData mMainMenuData;
	private SpeedModeData mSpeedModeData;
	private ItemModeData mItemModeData;
	private NormalSpeedModeData mNormalSpeedModeData;
	private RankModeData mRankModeData;
	private SurvivalModeData mSurvivalModeData;
	private EliminateModeData mEliminateModeData;

	/// <summary>
	/// True from BeginLoadScene until OnLoadSceneProcess sees the async operation finish.
	/// mSceneAsyncData is non-null only during that window.
	/// </summary>
	private bool mBeginSceneLoad;
	private string mLoadSceneName;
	private AsyncOperation mSceneAsyncData;

	/// <summary>
	/// mGameCtrl is the controller that receives updates. The mNew pair is queued by
	/// BeginNewGameCtrl and promoted by OnGameSceneLoaded.
	/// </summary>
	private GameCtrl mGameCtrl;
	private GameCtrlData mGameCtrlData;
	private GameCtrl mNewGameCtrl;
	private GameCtrlData mNewGameCtrlData;

	/// <summary>
	/// Update and LateUpdate each keep their own last real time, so reading one delta does not
	/// consume the other.
	/// </summary>
	private bool mIsPause;
	private float mOldTimeScale;
	private float mLastRealTime_Update;
	private float mLastRealTime_LateUpdate;

	/// <summary>
	/// Set through SetCanBack and forced back to false in OnGameSceneDestroy.
	/// </summary>
	private bool mCanBack;

	/// <summary>
	/// Both are non-null only between the first pass of BeginNewMatch (the "Empty" load) and its
	/// second pass from OnGameSceneLoaded.
	/// </summary>
	private LevelData mTargetLevelData;
	private GameCtrlData mTargetGCD;
		
	//////////////////////////////////////////////////////////////////////////////////
	//
	// constructor
	//
	public GameCtrlManager()
	{			
		mOldTimeScale = 1.0f;

		mCurPlayMode = EGameCtrlMode.NotPlaying;			

		mMainMenuData = new MainMenuData();
		mSpeedModeData = new SpeedModeData();
		mItemModeData = new ItemModeData();
		mNormalSpeedModeData = new NormalSpeedModeData();
		mRankModeData = new RankModeData();
		mSurvivalModeData = new SurvivalModeData();
		mEliminateModeData = new EliminateModeData();			
		
		mBeginSceneLoad	= false;

		mGameCtrl     = null;
		mNewGameCtrl  = null;		
	}

	//////////////////////////////////////////////////////////////////////////////////
	//
	// utility functions
	//		
	public virtual bool IsCanBack() { return mCanBack; }
	public virtual void SetCanBack(bool back) { mCanBack = back; }

	public virtual void SetCurMode(EGameCtrlMode mode)
	{
		mCurPlayMode = mode;
	}
	public virtual EGameCtrlMode GetCurMode() { return mCurPlayMode; }

	//////////////////////////////////////////////////////////////////////////////////
	//
	// ctrl
	//
	public virtual GameCtrl GetCurGameCtrl()  { return mGameCtrl; }
	public virtual GameCtrl GetNextGameCtrl() { return mNewGameCtrl; }
	public virtual GameCtrlData GetCurGameCtrlData() { return mGameCtrlData; }
	/// <summary>
	/// True while a controller is queued but not yet promoted by OnGameSceneLoaded.
	/// </summary>
	public virtual bool IsBeginNewGameCtrl() { return mNewGameCtrl != null; }

	/// <summary>
	/// Leaves mNewGameCtrlData unchanged. A second call before the scene loads replaces the queued
	/// controller.
	/// </summary>
	public virtual void BeginNewGameCtrl(GameCtrl gameCtrl) 
	{ 		
		mNewGameCtrl = gameCtrl; 
	}

	public virtual void BeginNewGameCtrl(GameCtrl gameCtrl, GameCtrlData data)
	{
		mNewGameCtrl = gameCtrl;
		mNewGameCtrlData = data;
	}
	
	//////////////////////////////////////////////////////////////////////////////////
	//
	// mode ctrl data
	//
	public virtual MainMenuData GetDataMainMenu() { return mMainMenuData; }

	public virtual ItemModeData GetDataItemMode() { return mItemModeData; }
	public virtual SpeedModeData GetDataSpeedMode() { return mSpeedModeData; }
	public virtual RankModeData GetDataRankMode() { return mRankModeData; }

	public virtual NormalSpeedModeData GetDataNormalSpeedMode() { return mNormalSpeedModeData; }
	public virtual SurvivalModeData GetDataSurvivalMode() { return mSurvivalModeData; }
	public virtual EliminateModeData GetDataEliminateMode() { return mEliminateModeData; }
		
	//////////////////////////////////////////////////////////////////////////////////
	//
	// begin match
	//
	public virtual bool BeginNewMatch(LevelData levelData, GameCtrlData gcData)
	{
		if (mTargetLevelData == null && mTargetGCD == null)
		{
			if (!BeginLoadScene("Empty"))
				return false;

			mTargetLevelData = levelData;
			mTargetGCD = gcData;
			return true;
		}

		// If the level scene cannot start loading, it returns false with the targets still set, so
		// the next OnGameSceneLoaded calls this again.
		if (!BeginLoadScene(levelData.GetSceneName()))
			return false;

		// The mode comes from the main-menu data. Tutorial shares the NormalSpeed data object. A
		// mode with no branch here, such as the menu default Speed, queues no controller, so
		// OnGameSceneLoaded later sets NotPlaying.
		EGameCtrlMode setMode = mMainMenuData.mSetMode;		
		if (setMode == EGameCtrlMode.NormalSpeed)
		{
			mNormalSpeedModeData.mLevelData = levelData;
			mNormalSpeedModeData.mTotalRound = levelData.GetTotalLap();
			BeginNewGameCtrl(new GCNormalSpeed(), gcData);
		}
		else if(setMode == EGameCtrlMode.Survival)
		{
			mSurvivalModeData.mLevelData = levelData;
			mSurvivalModeData.mTotalRound = levelData.GetTotalLap();
	        BeginNewGameCtrl(new GCSurvival(), gcData);
		}
		else if (setMode == EGameCtrlMode.Eliminate)
		{
			mEliminateModeData.mLevelData = levelData;
			mEliminateModeData.mTotalRound = levelData.GetTotalLap();
			BeginNewGameCtrl(new GCEliminate(), gcData);
		}
		else if(setMode == EGameCtrlMode.Tutorial)
		{
			mNormalSpeedModeData.mLevelData = levelData;
			mNormalSpeedModeData.mTotalRound = levelData.GetTotalLap();
	        BeginNewGameCtrl(new GCTutorial(), gcData);
		}
		else if (setMode == EGameCtrlMode.Rank)
		{
			mRankModeData.mLevelData = levelData;
			mRankModeData.mTotalRound = levelData.GetTotalLap();
			BeginNewGameCtrl(new GCRank(), gcData);
		}

		// Clearing the targets makes the next OnGameSceneLoaded promote the queued controller
		// instead of starting another pass.
		mTargetLevelData = null;
		mTargetGCD = null;

		return true; 
	}

	///////////////////////////////////////////////////////////////////////////////////
	//
	// abort
	//
	public virtual bool RestartMatch()
	{
		if (mGameCtrl != null)
		{
			mGameCtrl.OnAbortMatch();
			mGameCtrl.OnRestartMatch();
		}
		return true;
	}

	/// <summary>
	/// Aborts the current controller and starts loading StandaloneMain. It returns true whether or
	/// not that load started.
	/// </summary>
	public virtual bool AbortMatch() 
	{ 
		if (mGameCtrl != null)
			mGameCtrl.OnAbortMatch();

		BackToMainMenu();
		return true;
	}

	/// <summary>
	/// Aborts the current controller but stays in the current scene.
	/// </summary>
	public virtual bool AbortNowMatch()
	{
		if (mGameCtrl != null)
			mGameCtrl.OnAbortMatch();

		return true;
	}

	/// <summary>
	/// Notifies the effect manager before starting the StandaloneMain load. The result is whether
	/// that load began.
	/// </summary>
	public virtual bool BackToMainMenu()
	{
		if (G.EffectMgr != null) G.EffectMgr.OnDestroyScene();		
		return BeginStandaloneMain();
	}
			
	///////////////////////////////////////////////////////////////////////////////////
	//
	// callback
	//
	public virtual void OnGameSceneLoaded()
	{
		if (mTargetGCD != null && mTargetLevelData != null)
		{
			BeginNewMatch(mTargetLevelData, mTargetGCD);
			return;
		}
		 
		mGameCtrl     = mNewGameCtrl;
		mGameCtrlData = mNewGameCtrlData;
		mNewGameCtrl  = null;
		mNewGameCtrlData = null;
			
		
		if (mGameCtrl != null)
		{
			// The loaded flag ensures OnGameLoaded runs only once per controller, even if this
			// callback fires again before the controller changes.
			if (!mGameCtrl.HasLoadedScene())
			{
				SetCurMode(mGameCtrl.GetMode());
				mGameCtrl.OnGameLoaded();
				mGameCtrl.SetLoadedScene(true);
			}
		}
		else
		{
			SetCurMode(EGameCtrlMode.NotPlaying);
		}

	}

	/// <summary>
	/// Calls OnGameDestroy only for a controller that got OnGameLoaded, then drops it, so the
	/// update methods stop forwarding. The back flag is reset through the G.GameCtrlMgr registry
	/// entry.
	/// </summary>
	public virtual void OnGameSceneDestroy()
	{
		if (G.EffectMgr != null) G.EffectMgr.OnDestroyScene();
		if (G.MovieCameraMgr != null) G.MovieCameraMgr.OnDestroyScene();
		if (G.PopupTipsMgr != null) G.PopupTipsMgr.OnDestroyScene();

		if (mGameCtrl != null)
		{
			if(mGameCtrl.HasLoadedScene())
				mGameCtrl.OnGameDestroy();
			mGameCtrl = null;
		}

		G.GameCtrlMgr.SetCanBack(false);
	}

	/// <summary>
	/// Copies the host player's current lap to the in-game page. It does nothing when that page or
	/// the host player is absent.
	/// </summary>
	public virtual void OnLapChange()
	{
		UipInGame uipInGame = G.UiMgr.GetUiPage("UipInGame") as UipInGame;
		if (uipInGame)
		{
			Player player = G.PlayerMgr.GetHostPlayer();
			if (player != null)
				uipInGame.UpdateLap(player.GetRaceInfo().GetCurLap());
		}
	}

	/// <summary>
	/// Copies the current race's total lap count to the in-game page when the page exists.
	/// </summary>
	public virtual void OnTotalLapChange()
	{
		UipInGame uipInGame = G.UiMgr.GetUiPage("UipInGame") as UipInGame;
		if (uipInGame)
		{
			int totalLap = G.RaceMgr.GetRace().GetTotalLap();
			uipInGame.UpdateTotalLap(totalLap);
		}
	}

	/// <summary>
	/// Meant to be polled. While loading, progress 0 to 1 is shown as an integer percent,
	/// truncated, so 0.457 becomes 45. When the operation is done, it only clears the load state.
	/// </summary>
	public virtual void OnLoadSceneProcess()
	{
		if (!mBeginSceneLoad)
			return;

		if (mSceneAsyncData.isDone)
		{
			mSceneAsyncData = null;
			mBeginSceneLoad = false;
		}
		else
		{
			UipLoadingScene loadingUip = G.UiMgr.GetUiPage(LOADING_PATH) as UipLoadingScene;
			if (loadingUip)
				loadingUip.SetLoadBarValue((int)(mSceneAsyncData.progress*100));
		}
	}

	/// <summary>
	/// Only the current controller is ticked; a queued controller gets no updates until it is
	/// promoted.
	/// </summary>
	public virtual void Update(float deltaTime)
	{
		if (mGameCtrl != null)
			mGameCtrl.OnUpdate(deltaTime);
	}

	public virtual void FixedUpdate(float deltaTime)
	{
		if (mGameCtrl != null)
			mGameCtrl.OnFixedUpdate(deltaTime);
	}

	public virtual void LateUpdate(float deltaTime)
	{
		if (mGameCtrl != null)
			mGameCtrl.OnLateUpdate(deltaTime);
	}

	public virtual void Main() {}
	
	///////////////////////////////////////////////////////////////////////////////////
	//
	// game flow ctrl
	//
	public virtual void CheckPauseMenu() {}
	public virtual void CheckExitMenu() {}
	public virtual void CheckResetCraft() {}
		
	/// <summary>
	/// Resolves the id through LevelDataMgr. It logs and returns false for an unknown id. Otherwise
	/// it passes the level on so the loading screen can use its background type.
	/// </summary>
	public virtual bool BeginLoadScene(int levelId)
	{
		LevelData levelData = G.LevelDataMgr.GetData(levelId);
		if (levelData == null)
		{
			Debug.LogError("Can't find level id: " + levelId);
			return false;
		}

		return BeginLoadScene(levelData.GetSceneName(), levelData);
	}

	/// <summary>
	/// Without level data, the loading screen is shown with background type 0.
	/// </summary>
	public virtual bool BeginLoadScene(string sceneName)
	{
		return BeginLoadScene(sceneName, null);
	}
	
	/// <summary>
	/// Fails with a log when the scene cannot be loaded by name. Offline, the loading page must
	/// exist; it is checked before the async load starts, so a missing page aborts cleanly. Online,
	/// no loading page is looked up or shown.
	/// </summary>
	public virtual bool BeginLoadScene(string sceneName, LevelData levelData)
	{
		if(Application.CanStreamedLevelBeLoaded(sceneName) == false)
		{
			Debug.LogError("Can't find level name: " + sceneName);
			return false;
		}

		UipLoadingScene loadingUip = null;
		if(GameModeManager.Instance().IsOnline() == false)
		{
			loadingUip = G.UiMgr.GetUiPage(LOADING_PATH) as UipLoadingScene;
			if (!loadingUip)
				return false;
		}
		
		mSceneAsyncData = Application.LoadLevelAsync(sceneName);
		mBeginSceneLoad = true;
		mLoadSceneName  = sceneName;

		if(GameModeManager.Instance().IsOnline() == false)
		{
			if (levelData != null)
				loadingUip.StartShow(levelData.GetLoadingBgType());
			else
				loadingUip.StartShow(0);
		}
		// Sound and input stay blocked until EndLoadScene. EndLoadSceneFade unblocks only sound.
		G.SoundMgr.SetBlock(true);
		InputManager.Instance().SetBlock(true);

		// The IsLoadInstance check means OnBeforeSceneDestroy is called only when HotBloodRacing
		// reports an instance loaded.
		if(HotBloodRacing.IsLoadInstance())
			HotBloodRacing.Instance().OnBeforeSceneDestroy();

		return true;
	}

	/// <summary>
	/// Reverses the blocking set by BeginLoadScene. The loading page is hidden only if it is
	/// currently visible.
	/// </summary>
	public virtual void EndLoadScene()
	{
		InputManager.Instance().SetBlock(false);
		G.SoundMgr.SetBlock(false);

		UipLoadingScene loadingUip = G.UiMgr.GetUiPage(LOADING_PATH) as UipLoadingScene;
		if (loadingUip && loadingUip.IsVisible())
			loadingUip.Hide();
	}

	/// <summary>
	/// Unblocks sound and fades the loading page out, but leaves input blocked.
	/// </summary>
	public virtual void EndLoadSceneFade()
	{
		G.SoundMgr.SetBlock(false);

		UipLoadingScene loadingUip = G.UiMgr.GetUiPage(LOADING_PATH) as UipLoadingScene;
		if (loadingUip)
			loadingUip.HideFade();
	}
	
	///////////////////////////////////////////////////////////////////////////////////
	//
	// pause
	//
	public virtual float BeginPauseUpdate()
	{
		if (mIsPause == false)
			return 0;

		float now = Time.realtimeSinceStartup;
		float delta = now - mLastRealTime_Update;
		mLastRealTime_Update = now;
		return delta;
	}

	/// <summary>
	/// Same as BeginPauseUpdate but on its own clock, so Update and LateUpdate each get a full
	/// frame delta.
	/// </summary>
	public virtual float BeginPauseLateUpdate()
	{
		if (mIsPause == false)
			return 0;

		float now = Time.realtimeSinceStartup;
		float delta = now - mLastRealTime_LateUpdate;
		mLastRealTime_LateUpdate = now;
		return delta;
	}

	/// <summary>
	/// The guard stops a second pause from saving 0 as the old time scale. Example: pausing at a
	/// scale of 0.5 saves 0.5, and ResumeGame restores 0.5.
	/// </summary>
	public virtual void PauseGame()
	{
		if (mIsPause)
			return;

		mIsPause = true;
		mOldTimeScale = Time.timeScale;
		Time.timeScale = 0.0f;	
		mLastRealTime_Update = Time.realtimeSinceStartup;
		mLastRealTime_LateUpdate = Time.realtimeSinceStartup;

		G.SoundMgr.PauseSound();
		G.SoundMgr.PauseGuiSound();
		G.PlayerMgr.PauseGame();
	}

	/// <summary>
	/// Does nothing unless paused. It restores the scale saved by PauseGame and resumes sound and
	/// players.
	/// </summary>
	public virtual void ResumeGame()
	{
		if (mIsPause == false)
			return;

		mIsPause = false;
		Time.timeScale = mOldTimeScale;

		G.SoundMgr.ResumeSound();
		G.SoundMgr.ResumeGuiSound();
		G.PlayerMgr.ResumeGame();
	}

	public virtual bool IsPauseGame()
	{
		return mIsPause;
	}
	
	///////////////////////////////////////////////////////////////////////////////////
	//
	// begin game ctrl
	//	
	public virtual bool BeginStandaloneMain()
	{
		if (!BeginLoadScene("StandaloneMain"))
			return false;

		BeginNewGameCtrl(new GCStandaloneMain());

		return true;
	}
	
	//////////////////////////////////////////////////////////////////////////////////	
	//
	// custom data
	//
	[Serializable]
	public class SpeedModeData
	{
		public LevelData  mLevelData;
		public int        mTotalRound;
		public DifficultType mDifficult;

		// end condition
		public float mMaxGameTime;

		public SpeedModeData()
		{
			mDifficult = DifficultType.Normal;
		}
	}

	[Serializable]
	public class ItemModeData
	{
		public LevelData  mLevelData;
		public int        mTotalRound;
		public DifficultType mDifficult;

		// end condition
		public float mMaxGameTime;

		public ItemModeData()
		{
			mDifficult = DifficultType.Normal;
		}
	}

	/// <summary>
	/// BeginNewMatch fills this object for both NormalSpeed and Tutorial. mAiCount is not set in
	/// this class.
	/// </summary>
	[Serializable]
	public class NormalSpeedModeData
	{
		public LevelData  mLevelData;
		public int        mTotalRound;
		public DifficultType mDifficult;
		public int        mAiCount;

		public NormalSpeedModeData()
		{
			mDifficult = DifficultType.Normal;
		}
	}

	[Serializable]
	public class RankModeData
	{
		public LevelData  mLevelData;
		public int        mTotalRound;
		public DifficultType mDifficult;
		public int        mAiCount;

		public RankModeData()
		{
			mDifficult = DifficultType.Normal;
		}
	}

	[Serializable]
	public class SurvivalModeData
	{
		public LevelData  mLevelData;
		public int        mTotalRound;
		public DifficultType mDifficult;

		public SurvivalModeData()
		{
			mDifficult = DifficultType.Normal;
		}
	}

	[Serializable]
	public class EliminateModeData
	{
		public LevelData  mLevelData;
		public int        mTotalRound;
		public DifficultType mDifficult;

		public EliminateModeData()
		{
			mDifficult = DifficultType.Normal;
		}
	}

	[Serializable]
	public class MainMenuData
	{
		public string mPageName;
		public Hashtable mPageParam;
		public EGameCtrlMode mSetMode;
		public DifficultType mDifficult;

	    public MainMenuData()
		{
			mSetMode = EGameCtrlMode.Speed;
			mDifficult = DifficultType.Normal;
			mPageParam = new Hashtable();
		}

		public virtual bool IsMode(EGameCtrlMode mode)
		{
			return mSetMode == mode;
		}

		public virtual void SetMode(EGameCtrlMode mode)
		{
			mSetMode = mode;
		}

		public virtual void SetDifficult(DifficultType difficult)
		{
			mDifficult = difficult;
		}

		public virtual void SetOpenPage(string name)
		{
			mPageName = name;
		}

		/// <summary>
		/// Stores only the type's short Name, without its namespace.
		/// </summary>
		public virtual void SetOpenPage(Type type)
		{
			mPageName = type.Name;
		}

		public virtual void ClearOpenPage()
		{
			mPageName = null;
		}

		public virtual string GetOpenPage()
		{
			return mPageName;
		}		

		/// <summary>
		/// The table is cleared rather than replaced, so a reference obtained from GetOpenPageParam
		/// stays live and sees later changes.
		/// </summary>
		public virtual void ClearOpenPageParam()
		{
			mPageParam.Clear();
		}

		public virtual Hashtable GetOpenPageParam()
		{
			return mPageParam;
		}
	}
}
