/*
 * Keeps career progress for a racing game: the level and race tables are read from CSV at
 * construction, and best times, stars, lock flags, first-finish flags and play counters are read
 * from and written to PlayerSettingsManager under composed keys. CareerChanllenge turns a race's
 * match type into a game-control mode, builds that mode's game data from the race row and starts
 * the match. Callers save results through SaveCareer and unlock progress through UnlockNextMap.
 * Unlock-all listeners are notified while the list is locked, so removals during a callback are
 * queued and applied afterwards. The reminder flags keep UI prompts pending between calls.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Object=UnityEngine.Object;

[Serializable]
public class CareerManager
{
	/// <summary>
	/// A race counts as finished for IsFinishCareer only with at least this many stars.
	/// </summary>
	public readonly int FINISH_NEED_STAR_COUNT = 3;
	/// <summary>
	/// Key patterns are filled with the level id and, for the per-race ones, the child id, so every
	/// race of every level gets its own stored value.
	/// </summary>
	private readonly string CAREER_TIME_PATH = "Career_{0}_{1}_TIME";
	private readonly string CAREER_STAR_PATH = "Career_{0}_{1}_STAR";
	private readonly string CAREER_LOCK_PATH = "Career_{0}_{1}_LOCK";
	private readonly string CAREER_LOCK = "Career_{0}_LOCK";
	private readonly string CAREER_FIRST_FINISH = "Career_{0}_First_Finish";
	private readonly int MAX_CAREER = 4;


	private readonly string CAREER_FIRST_LEVEL_LOSE = "First_Lose_Count";
	private readonly string LOSE_FIRST_GAME = "LoseFirstGame";
	private readonly string TOTAL_PLAY = "Career_Total_Play";
	
	private static CareerManager mInstance;

	private Dictionary<int,CareerData> mDictLevel = new Dictionary<int, CareerData> ();
	
	private readonly string CONFIG_PATH = "config/Career/Career_";

	private CareerChildData mLastChanllengeData;

	private List<IUnlockAllLevel> mNotifyList = new List<IUnlockAllLevel>();
	private List<IUnlockAllLevel> mPendingDelList = new List<IUnlockAllLevel>();
	private bool mLockNotify = false;
	private bool mRemindUnlock = false;
	private int mRemindFirstFinish = 0;
	private int mLoseFirstTime = 0;
	private int mTotalPlay = 0;

	/// <summary>
	/// One saturating counter per level index. A stored array, if present, replaces this default in
	/// the constructor.
	/// </summary>
	private byte[] mFirstLoseLevelCount = new byte[4];

	public CareerManager()
	{
		// The tables are loaded first, because LoadCareerChildData reads each race's stored lock
		// flag while building the cache.
		LoadTable();
		
		mLoseFirstTime = PlayerSettingsManager.Instance().GetInt(this.LOSE_FIRST_GAME,0);
		mTotalPlay = PlayerSettingsManager.Instance().GetInt(this.TOTAL_PLAY,0);
		
		byte[] data = PlayerSettingsManager.Instance().GetByteArray(this.CAREER_FIRST_LEVEL_LOSE);
		if(data != null)
			mFirstLoseLevelCount = data;		
	}
	#region singleton
	public static CareerManager Instance()
	{
		if (mInstance == null)
			mInstance = new CareerManager();
		return mInstance;
	}
	#endregion
	
	#region method for analytics data

	public virtual byte[] GetLoseFirstGameLevelCount()
	{		
		return mFirstLoseLevelCount;
	}

	/// <summary>
	/// The overall loss counter is always bumped and saved. The per-level byte stops at 255, and
	/// then nothing more is written for that level. lvlIndex must be a valid index into the array.
	/// </summary>
	public virtual void UpdateLoseFirstGame(int lvlIndex)
	{
		PlayerSettingsManager.Instance().SetInt(this.LOSE_FIRST_GAME,++this.mLoseFirstTime);
		
		if(mFirstLoseLevelCount[lvlIndex] + 1 > byte.MaxValue)
			return;
		
		mFirstLoseLevelCount[lvlIndex] = (byte)(++mFirstLoseLevelCount[lvlIndex]);		
		PlayerSettingsManager.Instance().SetByteArray(this.CAREER_FIRST_LEVEL_LOSE,mFirstLoseLevelCount);
	}
	
	public virtual void UpdateCareerPlay()
	{
		PlayerSettingsManager.Instance().SetInt(this.TOTAL_PLAY, ++mTotalPlay);
	}
	
	/// <summary>
	/// The count is clamped to one byte for analytics: 300 plays is reported as 255.
	/// </summary>
	public virtual byte GetTotoalPlay()
	{
		return(mTotalPlay <= byte.MaxValue)? (byte)mTotalPlay : byte.MaxValue;
	}
	
	public virtual byte GetLoseFirstGame()
	{
		return (mLoseFirstTime <= byte.MaxValue)? (byte)this.mLoseFirstTime : byte.MaxValue;
	}

	#endregion	
	
	
	#region notify
	/// <summary>
	/// Duplicates are ignored. Registration is applied at once, even during a notification.
	/// </summary>
	public virtual void RegisterNotify(IUnlockAllLevel notify)
	{
		if(!mNotifyList.Contains(notify))
			mNotifyList.Add(notify);
	}
	
	/// <summary>
	/// While NotifyUnlockAllCareer is iterating, removal is deferred to mPendingDelList so the list
	/// isn't shrunk under the index loop. EndNotify applies it.
	/// </summary>
	public virtual void UnRegisterNotify(IUnlockAllLevel notify)
	{
		if(!mLockNotify)
		{
			if(mNotifyList.Contains(notify))
				mNotifyList.Remove(notify);
		}
		else
		{
			if(!mPendingDelList.Contains(notify))
				mPendingDelList.Add(notify);
		}
	}
	#endregion

	public virtual void ShowMatchToast(CareerChildData ccd)
	{
		if (ccd == null)
			return;
		string toast = GetModeName(ccd.mMatchType) + ":" + ccd.mMapDesc;
		if (TestDriveManager.Instance().GetCurrentCanTestDrive())
			toast += "\n" + GameMessageManager.Instance().GetString(1125);
		SystemCaller.Instance().CreateToast (toast);
	}
	
	/// <summary>
	/// Match type 4 also maps to NormalSpeed in GetGCModeByMatchType, but NormalSpeed maps back
	/// here only to 1. Unknown modes give 0.
	/// </summary>
	public virtual int ChangeGCModeToMatchType(int mode)
	{
		switch ((EGameCtrlMode)mode)
		{
		case EGameCtrlMode.NormalSpeed:
			return 1;
		case EGameCtrlMode.Survival:
			return 2;
		case EGameCtrlMode.Eliminate:
			return 3;
		}
		return 0;
	}
	
	public virtual EGameCtrlMode GetGCModeByMatchType(int type)
	{
		switch (type)
		{
		case 1:
		case 4:
			return EGameCtrlMode.NormalSpeed;
		case 2:
			return EGameCtrlMode.Survival;
		case 3:
			return EGameCtrlMode.Eliminate;
		}
		return EGameCtrlMode.None;
	}
	
	public virtual void SetLastCareerChildData(CareerChildData data)
	{
		mLastChanllengeData = data;
	}
	
	public virtual CareerChildData GetLastCareerChildData()
	{
		return mLastChanllengeData;
	}
	
	/// <summary>
	/// Types 1 and 4 share a control mode but get different display names. An unknown type gives an
	/// empty name.
	/// </summary>
	public virtual string GetModeName(int type)
	{
		switch (type)
		{
		case 1:
			return GameMessageManager.Instance().GetString(1021);
		case 4:
			return GameMessageManager.Instance().GetString(1022);
		case 2:
			return GameMessageManager.Instance().GetString(1023);
		case 3:
			return GameMessageManager.Instance().GetString(1024);
		}
		return string.Empty;
	}
	
	/// <summary>
	/// The stored default is true, so a level counts as a first finish until SetFirsitFinish stores
	/// false. Level id 0 is never treated as one.
	/// </summary>
	public virtual bool IsFirsitFinish(int levelId)
	{
		if(levelId == 0 )
			return false;
		return PlayerSettingsManager.Instance().GetBoolean(StringEx.ComposeString(this.CAREER_FIRST_FINISH,levelId),true);
	}
	
	public virtual void SetFirsitFinish(int levelId)
	{
		if(levelId == 0 )
			return;
		
		PlayerSettingsManager.Instance().SetBoolean(StringEx.ComposeString(this.CAREER_FIRST_FINISH,levelId),false);
	}
	
	/// <summary>
	/// Returns -1 when no time has been stored for this race.
	/// </summary>
	public virtual float GetBestTime(int levelId, int childId)
	{
		return PlayerSettingsManager.Instance().GetFloat(StringEx.ComposeString(this.CAREER_TIME_PATH,levelId,childId), -1);
	}
	
	public virtual int GetStarCount(int levelId,int childId)
	{
		return PlayerSettingsManager.Instance().GetInt(StringEx.ComposeString(this.CAREER_STAR_PATH,levelId,childId));
	}
	
	/// <summary>
	/// Returns true only when the level is loaded, every entry of its race array is non-null and
	/// each race has at least FINISH_NEED_STAR_COUNT stars. For example, stars 3, 3, 2 make the
	/// third check fail and return false at once.
	/// </summary>
	public virtual bool IsFinishCareer(int levelId)
	{
		CareerData cd = GetCareer(levelId);
		if (cd != null && cd.mChildData != null)
		{
			int pass = 0;
			for (int i =0; i < cd.mChildData.Length; i++)
			{
				if (cd.mChildData[i] != null)
				{
					if(this.FINISH_NEED_STAR_COUNT > GetStarCount(levelId,cd.mChildData[i].mChildId))
						return false;
					
					pass++;
				}
			}
			
			if (cd.mChildData.Length == pass)
				return true;
		}
		return false;
	}

	public virtual void CheckCarBag(CareerChildData data, bool isWin)
	{
		if (data == null)
			return;

	}

	/// <summary>
	/// Race 0 is always open. Other races read their stored lock flag.
	/// </summary>
	public virtual bool GetCareerChildIsLock(int levelId, int childId)
	{
		if (childId == 0)
			return false;
		return PlayerSettingsManager.Instance().GetBoolean(StringEx.ComposeString(this.CAREER_LOCK_PATH,levelId,childId));		
	}
	
	/// <summary>
	/// Level 1 is always open. Other levels read their stored lock flag.
	/// </summary>
	public virtual bool GetCareerIsLock(int levelId)
	{
		if (1 == levelId)
			return false;
		return PlayerSettingsManager.Instance().GetBoolean(StringEx.ComposeString(this.CAREER_LOCK,levelId));
	}
	
	/// <summary>
	/// Counts races whose cached flag is unlocked, not races with stars.
	/// </summary>
	public virtual int GetCareerChildPassCount(int levelId)
	{
		int pass = 0;
		CareerData cd = GetCareer(levelId);
		if(cd != null)
		{
			for(int i =0; i < cd.mChildData.Length; i++)
			{
				if(cd.mChildData[i] != null)
				{
					if(!cd.mChildData[i].mIsLock)
						pass++;
				}
				
			}
		}
		return pass;
	}
	
	public virtual CareerData GetCareer(int levelId)
	{
		return mDictLevel.ContainsKey(levelId)? mDictLevel[levelId] : null;
	}
	
	/// <summary>
	/// Finishing the last race of a level (child id equal to mChildCount-1) opens the next level.
	/// Otherwise the stored flag and the cached flag of the following race are both cleared, which
	/// relies on array position matching child id.
	/// </summary>
	public virtual void UnlockNextMap(CareerChildData ccd)
	{
		if (ccd == null)
			return;
		CareerData cd = GetCareer(ccd.mCareerLevel);
		if (cd == null)
			return;
		
		if (ccd.mChildId == (cd.mChildCount-1))
			UnlockNextCareer(cd);
		else
		{
			PlayerSettingsManager.Instance().SetBoolean(StringEx.ComposeString(this.CAREER_LOCK_PATH,ccd.mCareerLevel,ccd.mChildId + 1), false);

			cd.mChildData[ccd.mChildId+1].mIsLock = false;			
			PlayerSettingsManager.Instance().Save();
		}		
	}
	
	/// <summary>
	/// Clears the stored and cached lock flags for levels 1 through MAX_CAREER and for every race
	/// of each loaded level. It saves once, then notifies the registered listeners.
	/// </summary>
	public virtual void UnLockAllCareer()
	{
		for (int i = 0; i < this.MAX_CAREER; i++)
		{
			PlayerSettingsManager.Instance().SetBoolean(StringEx.ComposeString(this.CAREER_LOCK,i + 1),false);
			
			CareerData cd = GetCareer(i+1);
			if(cd != null)
			{
				cd.mIsLock = false;
				for( int j = 0; j < cd.mChildCount; j++)
				{
					cd.mChildData[j].mIsLock = false;
					PlayerSettingsManager.Instance().SetBoolean(StringEx.ComposeString(this.CAREER_LOCK_PATH, i+1, j), false);
				}
			}
		}
		
		PlayerSettingsManager.Instance().Save();
		NotifyUnlockAllCareer();
	}
	
	/// <summary>
	/// Does nothing when the following level isn't loaded, so the last level opens nothing.
	/// </summary>
	public virtual void UnlockNextCareer(CareerData cd)
	{
		if (cd == null)
			return;
		
		CareerData temp = GetCareer(cd.mLevel + 1);
		if (temp == null)
			return;
		
		temp.mIsLock = false;
		
		PlayerSettingsManager.Instance().SetBoolean(StringEx.ComposeString(this.CAREER_LOCK, temp.mLevel), false);
		PlayerSettingsManager.Instance().Save();	
	}
	
	/// <summary>
	/// Only improvements are written, and Save runs only if something changed.
	/// </summary>
	public virtual void SaveCareer(CareerChildData ccd,float time,int star)
	{
		if(ccd == null)
			return;
		bool changed = false;
		
		// best time
		int bt = (int)GetBestTime(ccd.mCareerLevel, ccd.mChildId);
		if(bt <= 0)
		{
			PlayerSettingsManager.Instance().SetFloat(StringEx.ComposeString(this.CAREER_TIME_PATH,ccd.mCareerLevel,ccd.mChildId),time);
			changed = true;
		}
		else if(time < GetBestTime(ccd.mCareerLevel,ccd.mChildId))
		{
			PlayerSettingsManager.Instance().SetFloat(StringEx.ComposeString(this.CAREER_TIME_PATH,ccd.mCareerLevel,ccd.mChildId),time);
			changed = true;
		}
		// Stars only go up. A 2-star run after a 3-star record is ignored.
		if(star > GetStarCount(ccd.mCareerLevel,ccd.mChildId))
		{
			PlayerSettingsManager.Instance().SetInt(StringEx.ComposeString(this.CAREER_STAR_PATH,ccd.mCareerLevel,ccd.mChildId),star);
			changed = true;
		}
		if(changed)
			PlayerSettingsManager.Instance().Save();
	}
	
	/// <summary>
	/// Returns null for the last race of a level, for a null input and for an unloaded level.
	/// </summary>
	public virtual CareerChildData GetNextChildData(CareerChildData curChildData)
	{
		if(curChildData == null)
			return null;
		CareerData cd = GetCareer(curChildData.mCareerLevel);
		if (cd != null)
		{
			if(cd.mChildCount-1 == curChildData.mChildId)
				return null;
			CareerChildData ccd = cd.mChildData[curChildData.mChildId+1];
			return ccd != null? ccd : null;
		}
		else
			return null;
	}
	
	/// <summary>
	/// Any running match is aborted first. The play counter is bumped and the last-race pointer set
	/// even when the match type maps to no mode and no match is started.
	/// </summary>
	public virtual void CareerChanllenge(int mathcType,CareerChildData ccd, LevelData levelData)
	{
		if (G.GameCtrlMgr.GetCurMode() != EGameCtrlMode.NotPlaying)
			G.GameCtrlMgr.AbortNowMatch();
		int gcMode = (int)GetGCModeByMatchType(mathcType);
		G.GameCtrlMgr.GetDataMainMenu ().SetMode ((EGameCtrlMode)gcMode);
		UpdateCareerPlay();
		
		switch((EGameCtrlMode)gcMode)
		{
		case EGameCtrlMode.NormalSpeed:			
			DoNormalSpeed(ccd, levelData);
			break;
		case EGameCtrlMode.Eliminate:			
			DoEliminate(ccd, levelData);
			break;
		case EGameCtrlMode.Survival:			
			DoSurvival(ccd, levelData);
			break;
		}
		SetLastCareerChildData(ccd);	
	}
	
	/// <summary>
	/// The dialog's OK button leads to PurchaseAllMap. It is shown only if the buy page exists and
	/// isn't already visible.
	/// </summary>
	public virtual void PurchaseUnlockAllMap()
	{
		CallSysDialog data = new CallSysDialog();
		data.mTitle = GameMessageManager.Instance().GetString(1025);
		data.mText = GameMessageManager.Instance().GetString(1026);
		data.mExText = GameMessageManager.Instance().GetString(1124);
		data.mOKText = GameMessageManager.Instance().GetString(1027);
		data.mCancelText = GameMessageManager.Instance().GetString(1028);
		data.mOKCallBack = this.PurchaseAllMap;
		UipBuyItems mShowBuyItems = G.UiMgr.GetUiPage(typeof(UipBuyItems)) as UipBuyItems;
		if (mShowBuyItems && !mShowBuyItems.IsVisible() )
			mShowBuyItems.CreateWindow (data, false, 2);
		
	}

	public virtual void Reminded()
	{
		mRemindUnlock = false;
	}
	
	public virtual bool IsNeedRemind()
	{
		return mRemindUnlock;
	}
	
	public virtual void RemindUnlock()
	{
		mRemindUnlock = true;
	}
	
	public virtual bool IsNeedRemindFinish()
	{
		// mRemindFirstFinish holds a level id, and 0 means no reminder is pending.
		return mRemindFirstFinish != 0;
	}
	
	public virtual void RemindFinish(int lvlId)
	{
		mRemindFirstFinish = lvlId;
	}
	
	public virtual void FinishReminded()
	{
		mRemindFirstFinish = 0;
	}
	
	/// <summary>
	/// The talk page is prompted first. After that, the reward dialog and payout happen only on the
	/// level's first finish. On later calls the stored flag is already false, so the reminder is
	/// just cleared.
	/// </summary>
	public virtual void RemindFirstFinish()
	{
		if(mRemindFirstFinish == 0)
			return;
		
		UipTalking mShowTalking = G.UiMgr.GetUiPage(typeof(UipTalking)) as UipTalking;
		if (mShowTalking && !mShowTalking.IsVisible() )
			mShowTalking.RemindFinishLevel(mRemindFirstFinish);	
		
		if(!CareerManager.Instance().IsFirsitFinish(mRemindFirstFinish))
		{
			FinishReminded();			
		}
		else
		{
			// The flag is stored before the reward is paid, so a repeat call can't pay twice.
			CareerManager.Instance().SetFirsitFinish(mRemindFirstFinish);
		
			FleetDataParam fdp = StroyManager.Instance().GetFleetDataParam(mRemindFirstFinish);
			// With no fleet data the reminder stays set. The next call finds the first-finish flag
			// false and clears it.
			if(fdp == null)
				return;
			CallSysDialog data = new CallSysDialog();
			data.mTitle = GameMessageManager.Instance().GetString(1019);
			// The shown amount is award plus reward, but only mPassReward is added to the wallet
			// here.
			data.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1018),fdp.mFleetName , fdp.mPassAward + fdp.mPassReward);
			data.mOKText = GameMessageManager.Instance().GetString(1020);
			WalletManager.Instance().MoneyAddition(fdp.mPassReward);
			
			FinishReminded();
			SystemCaller.Instance().CreateWarningDialog(data);	
		}		
	}
	
	/// <summary>
	/// This is the OK callback of the unlock-all dialog. It places a purchase order for a fixed
	/// item id.
	/// </summary>
	private bool PurchaseAllMap(System.Object obj)
	{
		PurchaseManager.Instance().OrderItem(28602);
		return true;
	}

	#region load chanllenge table
	
	/// <summary>
	/// The lap count comes from the race row and the AI setup from its level data. mCCD lets the
	/// match refer back to the race.
	/// </summary>
	private void DoNormalSpeed(CareerChildData ccd, LevelData levelData)
	{
		if (ccd == null || levelData == null)
			return ;
		NormalSpeedGameData gameData = new NormalSpeedGameData();
		GameCtrlData ctrlData = new GameCtrlData();
		gameData.mTotalLap = ccd.mLap;
		gameData.mAiCount  = ccd.mCareerLevelData.mAiCount;
		gameData.mAiCarList = ccd.mCareerLevelData.mAiCarList;
		gameData.mAiParam = ccd.mCareerLevelData.mAiSpeed;
		gameData.mAiParam2 = ccd.mCareerLevelData.mAiBehindAdd;
		gameData.mIsStoryMode = true;
		gameData.mCCD = ccd;
		ctrlData.SetObject("NormalSpeed", gameData);
		if (!G.GameCtrlMgr.BeginNewMatch(levelData, ctrlData) )
			UnityEngine.Debug.Log("Cant start Match-" + levelData.GetLevelID());
	}
	
	/// <summary>
	/// The lap count, warm-up and check values are fixed here rather than read from the race row.
	/// </summary>
	private void DoEliminate(CareerChildData ccd, LevelData levelData)
	{		
		GameCtrlData ctrlData = new GameCtrlData();
		EliminateGameData gameData = new EliminateGameData();
		gameData.mTotalLap = 15;
		gameData.mAiCount  = ccd.mCareerLevelData.mAiCount;
		gameData.mAiCarList = ccd.mCareerLevelData.mAiCarList;
		gameData.mAiParam = ccd.mCareerLevelData.mAiSpeed;
		gameData.mAiParam2 = ccd.mCareerLevelData.mAiBehindAdd;
		gameData.mWarmUpTime = 20;
		gameData.mCheckTime = 20;
		gameData.mIsStoryMode = true;
		gameData.mCCD = ccd;
		ctrlData.SetObject("Eliminate", gameData);
		if (!G.GameCtrlMgr.BeginNewMatch(levelData, ctrlData) )
			UnityEngine.Debug.Log("Cant start Match-" + levelData.GetLevelID());
	}
	
	/// <summary>
	/// Survival takes laps and the time limit from the race row and sets no AI data.
	/// </summary>
	private void DoSurvival(CareerChildData ccd,LevelData levelData)
	{
		GameCtrlData ctrlData = new GameCtrlData();
		SurvivalGameData gameData = new SurvivalGameData();

		gameData.mTotalLap = ccd.mLap;
		gameData.mIsStoryMode = true;
		gameData.mTotalTime = ccd.mTime;
		gameData.mCCD = ccd;

		ctrlData.SetObject("Survival", gameData);
		if (!G.GameCtrlMgr.BeginNewMatch(levelData, ctrlData) )
			UnityEngine.Debug.Log("Cant start Match-" + levelData.GetLevelID());
	}
	
	/// <summary>
	/// Reads one file per level, from Career_1 to Career_MAX_CAREER. Unreadable files and levels
	/// whose races fail to load are skipped, so GetCareer returns null for them.
	/// </summary>
	private void LoadTable ()
	{
		Csv csv = null;
		for(int i=0; i < MAX_CAREER; i++)
		{
			csv = new Csv(CONFIG_PATH + (i+1));
			if(!csv.CanRead())
			{
				continue;
			}
			CareerData cd = new CareerData();
			cd.mLevel = i+1;
			
			// Only the cached flag is set here, with level 1 open and the rest locked.
			// GetCareerIsLock reads the stored flag instead.
			cd.mIsLock = i != 0? true: false;
			// The first line of each file holds the race count.
			cd.mChildCount = csv.ReadInt();
			csv.NextLine();
			if(!LoadCareerChildData(cd.mLevel,cd, csv,cd.mChildCount))
			{
				UnityEngine.Debug.LogError("Missing Career Child Data " + i );
				csv.Close();
				continue;
			}
			mDictLevel.Add(cd.mLevel,cd);
			csv.Close();
		}
		csv = null;
	}
	
	/// <summary>
	/// The layout for each race is: a line with the match type, a line with map id, name and
	/// description, a line with laps and time, the AI block, then a reward-count line, followed by
	/// a line of reward ids when the count is non-zero. The method returns true whenever cd and csv
	/// are non-null.
	/// </summary>
	private bool LoadCareerChildData(int careerId, CareerData cd, Csv csv, int childCount)
	{
		if (cd == null || csv == null )
			return false;
		List<CareerChildData> list = new List<CareerChildData>();
		for (int i = 0; i < childCount; i++)
		{
			CareerChildData ccd = new CareerChildData();
			
			ccd.mCareerLevel = careerId;
			ccd.mChildId = i;
			// Race 0 is open. The others take their stored lock flag.
			ccd.mIsLock = i != 0? GetCareerChildIsLock(careerId,i) : false;
			ccd.mMatchType = csv.ReadInt();
			csv.NextLine();
			ccd.mMapId = csv.ReadInt();
			ccd.mMapName = csv.ReadString();
			ccd.mMapDesc = csv.ReadString();
			csv.NextLine();
			ccd.mLap = csv.ReadInt();
			ccd.mTime = csv.ReadFloat();
			csv.NextLine();
			ccd.mCareerLevelData = LoadCareerLevelData(csv);
			if(ccd.mCareerLevelData == null)
			{
				UnityEngine.Debug.LogError("Missing Career LevelData");
				// A race without level data is left out of the array.
				continue;
			}			
			ccd.mRewardCount = csv.ReadInt();
			// A race with zero rewards is added with an empty reward array, so array position
			// still matches the child id.
			if(ccd.mRewardCount == 0)
			{
				UnityEngine.Debug.LogError("Missing Career Reward");
				csv.NextLine();
				ccd.mReward = new int[0];
				list.Add(ccd);
				continue;
			}			
			csv.NextLine();
			ccd.mReward = new int[ccd.mRewardCount];
			for(int j = 0; j < ccd.mRewardCount; j++)
			{
				ccd.mReward[j] = csv.ReadInt();
			}
			csv.NextLine();
			list.Add(ccd);
		}
		cd.mChildData = list.ToArray();
		return true;
	}
	
	/// <summary>
	/// Reads an AI-count line, then one line per AI: car id, speed and a third float. With a count
	/// of 0 the three arrays are left unassigned.
	/// </summary>
	private CareerLevelData LoadCareerLevelData(Csv csv)
	{
		if(csv == null)
			return null;
		CareerLevelData careerLevelData = new CareerLevelData();
		
		careerLevelData.mAiCount = csv.ReadInt();	
		csv.NextLine();
		if (careerLevelData.mAiCount == 0)
			return careerLevelData;
		careerLevelData.mAiSpeed = new float[careerLevelData.mAiCount];
		careerLevelData.mAiCarList = new int[careerLevelData.mAiCount];
		careerLevelData.mAiBehindAdd = new float[careerLevelData.mAiCount];
		
		for(int i = 0 ; i < careerLevelData.mAiCount; i++)
		{
			careerLevelData.mAiCarList[i] = csv.ReadInt();
			careerLevelData.mAiSpeed[i] = csv.ReadFloat();
			careerLevelData.mAiBehindAdd[i] = csv.ReadFloat(1);
			csv.NextLine();
		}
		return careerLevelData;
	}
	
	#endregion
	
	#region notify
	/// <summary>
	/// Listeners are called by index while removals are deferred, so a listener may unregister
	/// itself safely inside OnUnlockAllLevel.
	/// </summary>
	private void NotifyUnlockAllCareer()
	{
		BeginNotify();
		for(int i = 0; i < mNotifyList.Count; i++)
		{
			mNotifyList[i].OnUnlockAllLevel();
		}
		EndNotify();
	}
	
	private void BeginNotify()
	{
		mLockNotify = true;
	}

	/// <summary>
	/// The lock is cleared before the queue is drained, so removals from here on apply directly.
	/// </summary>
	private void EndNotify()
	{
		mLockNotify = false;
		if(mPendingDelList.Count > 0)
		{
			for(int i = 0; i < mPendingDelList.Count; i++)
			{
				if(mNotifyList.Contains(mPendingDelList[i]))
					mNotifyList.Remove(mPendingDelList[i]);
			}
			mPendingDelList.Clear();
		}
	}
	#endregion

	public virtual void Main() {}
}
