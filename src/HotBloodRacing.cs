/*
 * Runs the game's persistent root component. Only one instance survives scene loads, and it
 * creates the missing global managers held in G and drives them every frame. Init fills the G
 * slots before the first scene hook runs. OnEnable then runs that hook, and later loads rerun it
 * from OnLevelWasLoaded. A listener object made at scene start is destroyed with the scene, and
 * its OnDestroy calls the after-destroy cleanup. A frame delta of zero counts as paused, and
 * Update and LateUpdate then take reduced pause paths whose step comes from the game-control
 * manager.
 */
using System;
using System.Threading;
using System.Text;
using UnityEngine;

public class HotBloodRacing : MonoBehaviour
{


	#region ObjectCore
	/// <summary>
	/// Set by the first Awake. OnDestroy clears it only when the destroyed component is this one,
	/// so removing a duplicate cannot clear it.
	/// </summary>
	private static HotBloodRacing mInstance_ = null;
	/// <summary>
	/// Logs an error but still returns null when no instance exists, so callers check
	/// IsLoadInstance first.
	/// </summary>
	public static HotBloodRacing Instance()
	{
		if(!mInstance_)
		{
			Debug.LogError("HotBloodRacing not be create!!!");
		}
		return mInstance_;
	}

	/// <summary>
	/// Destroys only this component, not its GameObject. The field is cleared at once because Unity
	/// finishes the destroy later in the frame.
	/// </summary>
	public static void DeleteInstance()
	{
		if(mInstance_ != null)
		{
			UnityEngine.Object.Destroy(mInstance_);
			mInstance_ = null;
		}
	}

	public static bool IsLoadInstance()
	{
		return mInstance_ != null;
	}
	#endregion

	#region MonitorConfuguration
	/// <summary>
	/// Read by Init. If set then, Init registers the main thread with a ThreadMonitor and the
	/// update paths send it heartbeats.
	/// </summary>
	public bool MainThreadMonitor = false;

	private readonly string DUMMY_LISTEN_NAME = "HotBloodRacingDummyListen";
	private ThreadMonitor mThreadMonitor = null;
	/// <summary>
	/// Clamped frame time gathered since the last heartbeat. It is reset to zero after each
	/// heartbeat.
	/// </summary>
	private float mHeartBeatTime = 0.0f;
	#endregion

	public enum EPLATFORM_TYPE
	{
		MM = 0,
		TEL , 
		TEL_OTHER ,		//注意：需要与TEL区分，因为TEL包含的信息拥有找回密码的入口。
		TEL_TEST,
		Ngsteam,
		SelfTest,
	}

	public EPLATFORM_TYPE mPlatformType = EPLATFORM_TYPE.MM;
	public bool IsDebug = false;
	public bool ShowFPS = true;

	/// <summary>
	/// Guards Init, so re-enabling the component does not rerun setup.
	/// </summary>
	private bool mInited = false;

	private const string MAIN_ENTRY_NAME = "MainMenuLoader";
	/// <summary>
	/// Per-scene listener object. It is not kept across loads, so its destruction marks the end of
	/// a scene.
	/// </summary>
	private GameObject mDummyListenObj = null;

	#region 垃圾收集策略（将垃圾收集放入非游戏阶段）
	readonly int GC_COLLECTION_INTERVAL = 300; // 5分钟
	/// <summary>离上一次垃圾收集过去了多久</summary>
	float mTimePass = 0;
	#endregion

	/// <summary>
	/// Fixes an 800x480 fullscreen resolution and a 60 frame target, keeps running when unfocused,
	/// and sets Screen.sleepTimeout to zero. Being virtual, a subclass can replace these values.
	/// </summary>
	public virtual void GameSetting()
	{
		Screen.SetResolution(800, 480, true);
		Application.targetFrameRate = 60;
		Application.runInBackground = true;
		Screen.sleepTimeout = 0f;
	}

	/// <summary>
	/// Runs once. GameSetting runs before any manager is built. Each G slot is filled only if it is
	/// still null, so a manager that already exists is kept and not rebuilt.
	/// </summary>
	public virtual void Init()
	{
		if (mInited)
		{
			return;
		}

		// Seeds Unity's random generator from the millisecond part of the clock, a value from 0 to
		// 999.
		UnityEngine.Random.seed = System.DateTime.Now.Millisecond;

		GameSetting();
		
		PlayerInfoManager.Instance().UpdateEnterTimeCount();

		DebugManager.Instance().Initialize();
		ObjectLoader.Initialize();
		PlayerSetting.ReadConfig();
		UnityTexture.InitShader();
		IPManager.Instance();
		
		if (G.LoadingBgMgr == null)
		{
			G.LoadingBgMgr = new LoadingBgManager();
		}

		InputManager.Instance().Initialize();

		#region 全局级别管理器的创建
		if (G.SoundMgr == null)
		{
			G.SoundMgr = new SoundManager();
		}
		if (G.BgMusicPlayer == null)
		{
			G.BgMusicPlayer = new BgMusicPlayerManager();
		}
		if (G.GameCtrlMgr == null)
		{
			G.GameCtrlMgr = new GameCtrlManager();
		}

		if (G.ScreenEffectMgr == null)
		{
			G.ScreenEffectMgr = new ScreenEffectManager();
		}
		if (G.UnityDrawMgr == null)
		{
			G.UnityDrawMgr = new UnityDrawManager();
		}
  
		// UiMgr, and below it ConfigMgr, PropMgr, SceneObjectMgr and RepMgr, get Initialize right
		// after construction. This happens only when the slot was empty, so an existing manager is
		// not reinitialized.
		if (G.UiMgr == null)
		{
			G.UiMgr = new UiManager();
			G.UiMgr.Initialize();
		}
		if (G.UipAnimMgr == null)
		{
			G.UipAnimMgr = new UiPageAnimationManager();
		}


		if (G.CharacterDataMgr == null)
		{
			G.CharacterDataMgr = new CharacterDataManager();
		}
		if (G.PetDataMgr == null)
		{
			G.PetDataMgr = new PetDataManager();
		}
		if (G.CraftDataMgr == null)
		{
			G.CraftDataMgr = new CraftDataManager();
		}
		if (G.EffectDataMgr == null)
		{
			G.EffectDataMgr = new EffectDataManager();
		}
		if (G.EffectMgr == null)
		{
			G.EffectMgr = new EffectManager();
		}
		if (G.ItemMgr == null)
		{
			G.ItemMgr = new ItemManager();
		}
		if (G.CameraMgr == null)
		{
			G.CameraMgr = new CameraManager();
		}
		if (G.AIMgr == null)
		{
			G.AIMgr = new AiManager();
		}
		if (G.RenderTexMgr == null)
		{
			G.RenderTexMgr = new RenderTexManager();
		}

		if (G.ViewportCameraMgr == null)
		{
			G.ViewportCameraMgr = new ViewportCameraManager();
		}

		if (G.LevelDataMgr == null)
		{
			G.LevelDataMgr = new LevelDataManager();
		}
		if (G.LevelMgr == null)
		{
			G.LevelMgr = new LevelManager();
		}
		if (G.PlayerMgr == null)
		{
			G.PlayerMgr = new PlayerManager();
		}
		if (G.RaceMgr == null)
		{
			G.RaceMgr = new RaceManager();
		}
		if (G.NetworkMgr == null)
		{
			G.NetworkMgr = new NetworkManager();
		}
		if (G.RaceHandlerMgr == null)
		{
			G.RaceHandlerMgr = new RaceHandlerManager();
		}

		if (G.ConfigMgr == null)
		{
			G.ConfigMgr = new ConfigManager();
			G.ConfigMgr.Initialize();
		}
		if (G.PropMgr == null)
		{
			G.PropMgr = new PropManager();
			G.PropMgr.Initialize();
		}
		if (G.ScreenBillboardMgr == null)
		{
			G.ScreenBillboardMgr = new ScreenBillboardManager();
		}
		
		if (G.SceneObjectMgr == null)
		{
			G.SceneObjectMgr = new SceneObjectManager();
			G.SceneObjectMgr.Initialize();
		}
		if (G.PropBoxMgr == null)
		{
			G.PropBoxMgr = new PropBoxManager();
		}
		if (G.PauseMgr == null)
		{
			G.PauseMgr = new PauseManager();
		}
		if (G.AccPanelMgr == null)
		{
			G.AccPanelMgr = new AcceleratePanelManager();
		}
		if (G.SmallMapMgr == null)
		{
			G.SmallMapMgr = new SmallMapManager();
		}
		if (G.MatchTimeMgr == null)
		{
			G.MatchTimeMgr = new MatchTimeManager();
		}
		if (G.LapMgr == null)
		{
			G.LapMgr = new LapManager();
		}
		if (G.ItemColumnMgr == null)
		{
			G.ItemColumnMgr = new ItemColumnManager();
		}
		if (G.PlayerRankMgr == null)
		{
			G.PlayerRankMgr = new PlayerRankManager();
		}
		if (G.CraftStatusMgr == null)
		{
			G.CraftStatusMgr = new CraftStatusManager();
		}
		if (G.PropActiveMgr == null)
		{
			G.PropActiveMgr = new PropActiveManager();
		}
		if (G.RepMgr == null)
		{
			G.RepMgr = new RepManager();
			G.RepMgr.Initialize();
		}
		if (G.PopupTipsMgr == null)
		{
			G.PopupTipsMgr = new PopupTipsManager();
		}
		if (G.MovieCameraMgr == null)
		{
			G.MovieCameraMgr = new MovieCameraManager();
		}

		if (G.NPCMgr == null)
		{
			G.NPCMgr = new NPCManager();
		}
		if (G.TagObjectMgr == null)
		{
			G.TagObjectMgr = new TagObjectManager();
		}
		if (G.ZoneObjectMgr == null)
		{
			G.ZoneObjectMgr = new ZoneObjectManager();
		}
		
		if (G.WeatherMgr == null)
		{
			G.WeatherMgr = new WeatherManager();
		}
		#endregion
		
		#region 单例管理器的创建
		// Instance() is called here only for its side effect, and the result is discarded.
		CareerManager.Instance();
		QuickMatchManager.Instance();
		#endregion

		#region 预读及初始化
		// The leading slash limits the search to a root-level object with this name. If the object
		// or its LoaderBase is missing, loading is skipped without a log.
		GameObject mainEntryGo = GameObject.Find("/" + MAIN_ENTRY_NAME);
		if (mainEntryGo)
		{
			LoaderBase mainEntryLoader = mainEntryGo.GetComponent<LoaderBase>();
			if (mainEntryLoader)
			{
				mainEntryLoader.Load();
			}
		}
		#endregion

		// Registers the calling main thread and subscribes OnThreadMonitorEvent before Start is
		// called.
		if (MainThreadMonitor)
		{
			mThreadMonitor = new ThreadMonitor();
			mHeartBeatTime = 0.0f;
			mThreadMonitor.ThradMonitorEventHandler += OnThreadMonitorEvent;
			ThreadMonitor.MonitorParameter param = new ThreadMonitor.MonitorParameter(Thread.CurrentThread, "Main thread", 10000, 5000, ThreadMonitor.MonitorFlag.ENABLE_CURRENT_THREAD);
			mThreadMonitor.Register(param);
			mThreadMonitor.Start();
		}

		mInited = true;
	}

	/// <summary>
	/// Runs once per scene. The listener object is made first so that it belongs to the new scene.
	/// Static preloading and pre-creation run before the managers' scene hooks, and
	/// ObjectPreCreator.Clear runs after them.
	/// </summary>
	private void OnBeginScene()
	{
		// 场景加载之前，创建DummyListen对象，以便在DontDestroyOnLoad的物体被销毁之前得到通知
		mDummyListenObj = new GameObject(DUMMY_LISTEN_NAME);
		mDummyListenObj.AddComponent<HotBloodRacingDummyListen>();
		
		ObjectLoader.PreLoadStatic();
		ObjectPreCreator.PreCreateObject();
		
		if (G.UiMgr != null)
		{
			G.UiMgr.LoadUiPageOnLoadScene();
		}
		if (G.SoundMgr != null)
		{
			G.SoundMgr.OnChangeSceneListener();
		}
		if (G.BgMusicPlayer != null)
		{
			G.BgMusicPlayer.OnChangeScene();
		}
		if (G.EffectMgr != null)
		{
			G.EffectMgr.OnChangeScene();
		}
		CarEffectManager.Instance().Clear();
		if (G.ScreenEffectMgr != null)
		{
			G.ScreenEffectMgr.OnChangeScene();
		}
		
		if (G.GameCtrlMgr != null)
		{
			G.GameCtrlMgr.OnGameSceneLoaded();
		}
		if (G.TagObjectMgr != null)
		{
			G.TagObjectMgr.Initialize();
		}
		
		ObjectPreCreator.Clear();
		InputManager.Instance().OnChangeScene();
		
		QualitySettingManager.Instance().UpdateTextureAnisoLevel();

	}
	
	/// <summary>
	/// Releases scene-bound state in the sound, NPC, tag-object, scene-object and weather managers,
	/// skipping any whose G slot is null.
	/// </summary>
	public virtual void OnBeforeSceneDestroy()
	{
		if (G.SoundMgr != null)
		{
			G.SoundMgr.OnBeforeSceneDestroy();
		}
		if (G.NPCMgr != null)
		{
			G.NPCMgr.Clear();
		}
		if (G.TagObjectMgr != null)
		{
			G.TagObjectMgr.Terminate();
		}
		if (G.SceneObjectMgr != null)
		{
			G.SceneObjectMgr.Terminate();
		}
		if (G.WeatherMgr != null)
		{
			G.WeatherMgr.ExitScene();
		}
	}
	
	/// <summary>场景被Destroy之后调用</summary>
	public virtual void OnAfterSceneDestroy()
	{
		if (G.GameCtrlMgr != null)
		{
			G.GameCtrlMgr.OnGameSceneDestroy();
		}
		if (G.UipAnimMgr != null)
		{
			G.UipAnimMgr.OnBeforeSceneDestroy();
		}
		if (G.UiMgr != null)
		{
			G.UiMgr.OnDestroyScene();
		}
		TutorialMaskManager.Instance().ClearTutorialMask();
	}

	/// <summary>
	/// Invoked from HotBloodRacingDummyListen.OnDestroy when the per-scene listener dies. This is
	/// the path that triggers OnAfterSceneDestroy.
	/// </summary>
	public virtual void DummyListenDestroyCallback()
	{
		OnAfterSceneDestroy();
	}

	#region ObjectCore
	/// <summary>
	/// A second copy disables itself and is destroyed at once, together with its whole GameObject.
	/// Only the first copy becomes the instance and survives loads.
	/// </summary>
	public virtual void Awake()
	{
		if(IsLoadInstance())
		{
			enabled = false;
			DestroyImmediate(gameObject, true);
		}
		else
		{
			mInstance_ = this;
			DontDestroyOnLoad(this);
		}
	}
	
	/// <summary>
	/// Runs Init, the first scene hook and a full garbage collection. Init is guarded, so enabling
	/// again repeats only the time update, the scene hook, the tutorial mask and the collection.
	/// </summary>
	public virtual void OnEnable()
	{
		Init();
		PlayerInfoManager.Instance ().UpdateTotalTime ();
		OnBeginScene();
		TutorialMaskManager.Instance ().RenewTutorialMask ();

        // 垃圾收集机制初始化
        System.GC.Collect();
	}

	public virtual void OnLevelWasLoaded(int level)
	{
		// The first scene ran OnBeginScene from OnEnable; every later load destroyed the dummy it made.
		if (mDummyListenObj) return;
		OnBeginScene();
		TutorialMaskManager.Instance ().RenewTutorialMask ();
	}
	public virtual void Start()
	{
		
	}

    /// <summary>
    /// Tests IsLoadInstance first so that Instance() does not log its error while the slot is
    /// empty.
    /// </summary>
    public virtual void OnDestroy()
    {
		if(IsLoadInstance() &&
			Instance() == this)
		{
			mInstance_ = null;
		}
    }
	#endregion

	#region GameRunningControl
	/// <summary>
	/// A zero frame delta, as when the time scale is zero, is taken as pause. Otherwise the delta
	/// is capped at the fixed step: a 0.1 s hitch with a 0.02 s fixed step reaches every manager as
	/// 0.02 s.
	/// </summary>
	public virtual void Update()
	{
		float deltaTime = Time.deltaTime;
		if (deltaTime == 0)
		{
			OnPauseUpdate();
		}
		else
		{
			if (deltaTime > Time.fixedDeltaTime)
			{
				deltaTime = Time.fixedDeltaTime;
			}
			
			// Input is sampled before the other managers tick, so they all see this frame's state.
			// LateUpdate resets it.
			if (InputManager.IsLoadInstance())
			{
				InputManager.Instance().GetInputState();
				InputManager.Instance().Update(deltaTime);
			}
			if (G.NetworkMgr != null)
			{
				G.NetworkMgr.Update(deltaTime);
			}
			if (G.UiMgr != null)
			{
				G.UiMgr.Update(deltaTime);
			}
			if (G.UipAnimMgr != null)
			{
				G.UipAnimMgr.Update(deltaTime);
			}
			if (G.EffectMgr != null)
			{
				G.EffectMgr.Update(deltaTime);
			}
			if (G.ScreenEffectMgr != null)
			{
				G.ScreenEffectMgr.Update(deltaTime);
			}
			if (G.GameCtrlMgr != null)
			{
				G.GameCtrlMgr.Update(deltaTime);
			}
			if (G.PropMgr != null)
			{
				G.PropMgr.Update(deltaTime);
			}
			SystemCaller.Instance().Update(deltaTime);
			if (G.TagObjectMgr != null)
			{
				G.TagObjectMgr.Update(deltaTime);
			}
			CarEffectManager.Instance().Update(deltaTime);
			PurchaseManager.Instance().Update();
		
			// Heartbeats count clamped time, so slow frames delay them in real time. At 10 fps
			// with a 0.02 s fixed step, each frame adds 0.02, and a heartbeat goes out every 50
			// frames, about 5 s.
			if (MainThreadMonitor)
			{
				mHeartBeatTime += deltaTime;
				if (mHeartBeatTime >= 1.0f)
				{
					if (mThreadMonitor != null)
					{
						mThreadMonitor.Heartbeat(Thread.CurrentThread);
					}
					mHeartBeatTime = 0.0f;
				}
			}
		}
	}
	
    /// <summary>
    /// The pause step comes from GameCtrlMgr.BeginPauseUpdate instead of Time. Only input, UI, UI
    /// animation, SystemCaller, purchases and the heartbeat tick here; network, effects, props, tag
    /// objects and game control do not.
    /// </summary>
    private void OnPauseUpdate()
    {
		if (G.GameCtrlMgr == null)
		{
			Debug.LogError("OnPauseUpdate G.GameCtrlMgr not exit");
			return;
		}
		float dt = G.GameCtrlMgr.BeginPauseUpdate();
        if (InputManager.IsLoadInstance())
		{
			InputManager.Instance().GetInputState();
			InputManager.Instance().Update(dt);
		}
		if (G.UiMgr != null)
		{
			G.UiMgr.Update(dt);
		}
		if (G.UipAnimMgr != null)
		{
			G.UipAnimMgr.Update(dt);
		}
        SystemCaller.Instance().Update(dt);
		
		PurchaseManager.Instance().Update();
		
		if (MainThreadMonitor)
		{
			mHeartBeatTime += dt;
			if (mHeartBeatTime >= 1.0f)
			{
				if (mThreadMonitor != null)
				{
					mThreadMonitor.Heartbeat(Thread.CurrentThread);
				}
				mHeartBeatTime = 0.0f;
			}
		}
    }
	
	/// <summary>工作于SteeringWheelControl与CameraControl之前</summary>
	public virtual void FixedUpdate()
	{
		// Returns when the frame delta is zero, like the pause test in Update. No clamp is applied
		// here.
		float deltaTime = Time.deltaTime;
		if (deltaTime == 0)
		{
			return;
		}
		
		if (G.GameCtrlMgr != null)
		{
			G.GameCtrlMgr.FixedUpdate(deltaTime);
		}
	}
	
	/// <summary>游戏操作与镜头控制部分最后处理</summary>
	public virtual void LateUpdate()
	{
		// Pause handling mirrors Update. On live frames the delta is clamped the same way before
		// game control's late step.
		float deltaTime = Time.deltaTime;
		if (deltaTime == 0)
		{
			OnPauseLateUpdate();
			return;
		}
		
		if (deltaTime > Time.fixedDeltaTime)
		{
			deltaTime = Time.fixedDeltaTime;
		}

		if (G.GameCtrlMgr != null)
		{
			G.GameCtrlMgr.LateUpdate(deltaTime);
		}

		// Input is reset only after game control's late step has read it, closing the frame that
		// Update's sampling opened.
		if (InputManager.IsLoadInstance())
		{
			InputManager.Instance().ResetInputState();
		}
	    
		#region 垃圾收集部尽在不言中
		// The interval counts clamped seconds, so slow frames stretch it. If it expires while a
		// game mode is active, the collection is skipped but the timer still resets: a race
		// running at 300 moves the next check to 600.
		mTimePass += deltaTime;
		if (mTimePass > GC_COLLECTION_INTERVAL)
		{
			// 游戏模式变回EGameCtrlMode.NotPlaying以后，渲染可能依然正在进行。用UnityEditor做测试，经常报错。
			// Collect必须留待此模式下进行。
			if (G.GameCtrlMgr.GetCurMode() == EGameCtrlMode.NotPlaying)
			{
				System.GC.Collect();
			}
			mTimePass = 0;
		}
		#endregion

	}
	
	/// <summary>
	/// Resets input, updates the camera manager with a zero step, and moves the host craft's shadow
	/// while time is frozen.
	/// </summary>
	private void OnPauseLateUpdate()
	{
		if (G.GameCtrlMgr == null)
		{
			Debug.LogError("OnPauseUpdate G.GameCtrlMgr not exit");
			return;
		}
		float dt = G.GameCtrlMgr.BeginPauseLateUpdate();
		
		if (InputManager.IsLoadInstance())
		{
			InputManager.Instance().ResetInputState();
		}
		
		if (G.CameraMgr != null)
		{
			G.CameraMgr.Update(0);
		}
		
		if (G.PlayerMgr.GetHostPlayer() != null &&
			((Player)G.PlayerMgr.GetHostPlayer()).GetPlayerCraft() != null)
		{
			((Player)G.PlayerMgr.GetHostPlayer()).GetPlayerCraft().UpdateShadowPos();
		}
	}
	
	/// <summary>屏幕显示内容</summary>
	public virtual void OnGUI()
	{
		if (G.UiMgr != null)
		{
			G.UiMgr.OnGUI();
		}
	}
	#endregion


	#region MonitorInterface & Log

	public virtual void OnApplicationQuit()//webPlayer Inoperative
	{
		// Saves total play time and stops the thread monitor if one was started.
		Singleton<UnityTexFont>.Instance().ApplicationQuit();
		PlayerInfoManager.Instance ().UpdateTotalTime ();
		if (MainThreadMonitor)
		{
			if (mThreadMonitor != null)
			{
				mThreadMonitor.Stop();
			}
		}
	}

	// log thread stack
	public virtual void OnThreadMonitorEvent(object sender, ThreadMonitor.ThreadMonitorEvent args)
	{
		// Builds one report with the timestamp, the monitored name and status, thread details when
		// a thread object is present, and the captured stack, then logs it as a single error.
		StringBuilder sb = new StringBuilder();
		sb.AppendLine(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
		sb.AppendLine("ThreadMonitorEvent");
		sb.AppendLine("Thread Name:" + args.Name);
		sb.AppendLine("Thread Status:" + args.Status.ToString());

		Thread thread = args.Thread;
		if (thread != null)
		{
			sb.AppendLine("Thread State:" + thread.ThreadState);
			sb.AppendLine("Thread IsAlive:" + thread.IsAlive);
			sb.AppendLine("Thread IsBackground:" + thread.IsBackground);
			sb.AppendLine("Thread IsThreadPoolThread:" + thread.IsThreadPoolThread);
			sb.AppendLine("Thread Priority:" + thread.Priority);
		}
		
		sb.AppendLine("Thread Stack:" + args.StackTrace);
		
		Debug.LogError(sb.ToString());
	}
	#endregion
}


/// <summary>
/// Lives on the per-scene listener object. When the scene destroys it, it forwards to
/// HotBloodRacing, and it does nothing if the singleton is gone.
/// </summary>
public class HotBloodRacingDummyListen : MonoBehaviour
{
	public virtual void OnDestroy()
	{
		if (HotBloodRacing.IsLoadInstance())
		{
			HotBloodRacing.Instance().DummyListenDestroyCallback();
		}
	}	
}
