/*
 * Loads quick-play career stages and starts races from them. On first use it reads one CSV per
 * entry in config_name into CareerData keyed by 1-based level, then loads a stored play counter.
 * QuickChanllenge maps a stage's match type to a game mode, builds that mode's data object and
 * hands it to G.GameCtrlMgr. SaveCareer and UnlockNextMap then record results. Each stage's best
 * time, star count and lock flag are kept in PlayerSettingsManager under keys built from level and
 * child id. Unlock-all listeners are called in a guarded loop that holds back removals until the
 * loop ends.
 */
using System;

[Serializable]
public class QuickMatchManager
{
    /// <summary>
    /// LoadTable runs in the constructor, so the CSV files are parsed once, when Instance() first
    /// creates the shared object.
    /// </summary>
    public QuickMatchManager()
    {
        LoadTable();
        mTotalPlay = PlayerSettingsManager.Instance().GetInt(TOTAL_PLAY, 0);
    }
    /// <summary>
    /// Creates the shared instance lazily on the first call. That call also pays for reading every
    /// career CSV.
    /// </summary>
    public static QuickMatchManager Instance()
    {
        if (mInstance == null)
            mInstance = new QuickMatchManager();

        return mInstance;
    }

    /// <summary>
    /// Stores the new count but does not call Save itself. It reaches disk with the next Save made
    /// anywhere, such as the ones in UnlockNextMap or SaveCareer.
    /// </summary>
    public void UpdateTotalPlay()
    {
        mTotalPlay++;

        PlayerSettingsManager.Instance().SetInt(TOTAL_PLAY, mTotalPlay);
    }

    /// <summary>
    /// Clamps the counter into a byte, so 300 plays are reported as 255.
    /// </summary>
    public byte GetTotalPlay()
    {
        return ((mTotalPlay > byte.MaxValue) ? byte.MaxValue : (byte)mTotalPlay);
    }

    /// <summary>
    /// Duplicate registrations are ignored, so each listener is called at most once per
    /// notification.
    /// </summary>
    public void RegisterNotify(IUnlockAllLevel notify)
    {
        if (!mNotifyList.Contains(notify))
            mNotifyList.Add(notify);
    }

    /// <summary>
    /// While NotifyUnlockAllMap is looping, a removal is queued in mPendingDelList instead of being
    /// applied. Removing from mNotifyList mid-loop would shift indices and skip a listener.
    /// EndNotify applies the queued removals.
    /// </summary>
    public void UnRegisterNotify(IUnlockAllLevel notify)
    {
        if (!mLockNotify)
        {
            if (mNotifyList.Contains(notify))
                mNotifyList.Remove(notify);
        }
        else
        {
            if (!mPendingDelList.Contains(notify))
                mPendingDelList.Add(notify);
        }
    }

    /// <summary>
    /// Types 1 and 4 both give NormalRace. Any other unknown value gives NotPlaying, which
    /// QuickChanllenge's switch ignores, so no match is started.
    /// </summary>
    public EGameCtrlMode GetGCModeByMatchType(int type)
    {
        EGameCtrlMode ret;
        switch (type)
        {
            case 1:
            case 4:
                ret = EGameCtrlMode.NormalRace;
                break;
            case 2:
                ret = EGameCtrlMode.SurvivalRace;
                break;
            case 3:
                ret = EGameCtrlMode.EliminateRace;
                break;
            default:
                ret = EGameCtrlMode.NotPlaying;
                break;
        }
        return ret;
    }

    public void SetLastCareerChildData(CareerChildData data)
    {
        mLastChanllengeData = data;
    }

    public CareerChildData GetLastCareerChildData()
    {
        return mLastChanllengeData;
    }

    /// <summary>
    /// Type 4 has its own display name even though it plays as NormalRace. An unknown type yields
    /// an empty string.
    /// </summary>
    public string GetModeName(int type)
    {
        string ret;
        switch (type)
        {
            case 1:
                ret = GameMessageManager.Instance().GetString(1021);
                break;
            case 4:
                ret = GameMessageManager.Instance().GetString(1022);
                break;
            case 2:
                ret = GameMessageManager.Instance().GetString(1023);
                break;
            case 3:
                ret = GameMessageManager.Instance().GetString(1024);
                break;
            default:
                ret = string.Empty;
                break;
        }
        return ret;
    }

    public float GetBestTime(int levelId, int childId)
    {
        // Passes -1 as the default, so a stage with no recorded time reports -1.
        return PlayerSettingsManager.Instance().GetFloat(string.Format(QUICKMATCH_TIME_PATH, levelId, childId), -1);
    }

    public int GetStarCount(int levelId, int childId)
    {
        return PlayerSettingsManager.Instance().GetInt(string.Format(QUICKMATCH_STAR_PATH, levelId, childId));
    }

    public bool GetCareerChildIsLock(int levelId, int childId)
    {
        // Child 0 is always reported unlocked, whatever its stored flag says.
        return childId != 0 && PlayerSettingsManager.Instance().GetBoolean(string.Format(QUICKMATCH_LOCK_PATH, levelId, childId));
    }

    public CareerData GetCareer(int levelId)
    {
        // Returns null for a level whose CSV could not be read, and for any id outside
        // 1..config_name.Length.
        if (!mDictLevel.ContainsKey(levelId))
            return null;

        return mDictLevel[levelId];
    }

    /// <summary>
    /// Clears the lock flag of every child of each loaded level. Levels that failed to load are
    /// skipped. It saves once after all writes, then notifies listeners.
    /// </summary>
    public void UnlockAllMap()
    {
        for (int i = 0; i < config_name.Length; ++i)
        {
            CareerData cd = GetCareer(i+1);
            if (cd == null)
                continue;
            for (int j = 0; j < cd.mChildCount; ++j)
                PlayerSettingsManager.Instance().SetBoolean(string.Format(QUICKMATCH_LOCK_PATH, i+1, j), false);
        }
        PlayerSettingsManager.Instance().Save();
        NotifyUnlockAllMap();
    }

    public void CheckCarBag(CareerChildData data, bool isWin)
    {
    }

    /// <summary>
    /// Does nothing for a null stage, an unknown level or the level's last child. For example, with
    /// five children, finishing child 3 clears child 4's lock flag, and finishing child 4 changes
    /// nothing.
    /// </summary>
    public void UnlockNextMap(CareerChildData ccd)
    {
        if (ccd == null)
            return;
        CareerData cd = GetCareer(ccd.mCareerLevel);
        if (cd == null)
            return;
        if (ccd.mChildId == cd.mChildCount - 1)
            return;
        PlayerSettingsManager.Instance().SetBoolean(string.Format(QUICKMATCH_LOCK_PATH, ccd.mCareerLevel, ccd.mChildId + 1), false);
        PlayerSettingsManager.Instance().Save();
    }

    /// <summary>
    /// Keeps the better of old and new results. A stored time that truncates to zero or below,
    /// including the -1 default, counts as no record, so the new time is written. Otherwise it is
    /// written only if lower: for example, stored 42.7 and new 40.1 gives 40.1. Stars only ever
    /// rise. Save runs only when something was written.
    /// </summary>
    public void SaveCareer(CareerChildData ccd, float time, int star)
    {
        if (ccd == null)
            return;
        bool isSave = false;
        int bestTime = (int)GetBestTime(ccd.mCareerLevel, ccd.mChildId);
        if (bestTime <= 0)
        {
            PlayerSettingsManager.Instance().SetFloat(string.Format(QUICKMATCH_TIME_PATH, ccd.mCareerLevel, ccd.mChildId), time);
            isSave = true;
        }
        else
        {
            if (time < GetBestTime(ccd.mCareerLevel, ccd.mChildId))
            {
                PlayerSettingsManager.Instance().SetFloat(string.Format(QUICKMATCH_TIME_PATH, ccd.mCareerLevel, ccd.mChildId), time);
                isSave = true;
            }
        }
        if (star > GetStarCount(ccd.mCareerLevel, ccd.mChildId))
        {
            PlayerSettingsManager.Instance().SetInt(string.Format(QUICKMATCH_STAR_PATH, ccd.mCareerLevel, ccd.mChildId), star);
            isSave = true;
        }
        if (isSave)
            PlayerSettingsManager.Instance().Save();
    }

    /// <summary>
    /// Looks up the following stage by index mChildId + 1 in the level's mChildData. Returns null
    /// for the last stage, an unknown level or a null argument.
    /// </summary>
    public CareerChildData GetNextChildData(CareerChildData curChildData)
    {
        if (curChildData == null)
            return null;
        CareerData cd = GetCareer(curChildData.mCareerLevel);
        if (cd == null)
            return null;
        if (cd.mChildCount - 1 == curChildData.mChildId)
            return null;
        CareerChildData ccd = cd.mChildData[curChildData.mChildId + 1];
        if (ccd == null)
            return null;
        return ccd;
    }

    /// <summary>
    /// Aborts any match in progress before the mode is switched. The play is counted before the
    /// match starts. ccd is remembered as the last stage even when the type is unknown or the match
    /// fails to start.
    /// </summary>
    public void QuickChanllenge(int mathcType, CareerChildData ccd, LevelData levelData)
    {
        if (G.GameCtrlMgr.GetCurMode() != EGameCtrlMode.NotPlaying)
            G.GameCtrlMgr.AbortNowMatch();
        EGameCtrlMode mode = GetGCModeByMatchType(mathcType);
        G.GameCtrlMgr.GetDataMainMenu().SetMode(mode);

        UpdateTotalPlay();
        switch (mode)
        {
            case EGameCtrlMode.NormalRace:
                DoNormalSpeed(ccd, levelData);
                break;
            case EGameCtrlMode.EliminateRace:
                DoEliminate(ccd, levelData);
                break;
            case EGameCtrlMode.SurvivalRace:
                DoSurvival(ccd, levelData);
                break;
        }
        SetLastCareerChildData(ccd);
    }

    /// <summary>
    /// Clears the unlock reminder. The flag lives only in memory and is not stored in
    /// PlayerSettingsManager.
    /// </summary>
    public void Reminded()
    {
        mRemindUnlock = false;
    }

    public bool IsNeedRemind()
    {
        return mRemindUnlock;
    }

    /// <summary>
    /// Raises the unlock reminder flag that IsNeedRemind reports until Reminded clears it.
    /// </summary>
    public void RemindUnlock()
    {
        mRemindUnlock = true;
    }

    /// <summary>
    /// Returns without starting anything when either argument is null. The AI arrays are assigned,
    /// not copied, so the match shares them with the loaded table.
    /// </summary>
    private void DoNormalSpeed(CareerChildData ccd, LevelData levelData)
    {
        if (ccd == null || levelData == null)
            return;
        NormalSpeedGameData ngd = new NormalSpeedGameData();
        GameCtrlData gcData = new GameCtrlData();

        ngd.mTotalLap = ccd.mLap;
        ngd.mAiCount = ccd.mCareerLevelData.mAiCount;
        ngd.mAiCarList = ccd.mCareerLevelData.mAiCarList;
        ngd.mAiParam = ccd.mCareerLevelData.mAiSpeed;
        ngd.mAiParam2 = ccd.mCareerLevelData.mAiBehindAdd;
        ngd.mIsStoryMode = false;
        ngd.mCCD = ccd;

        gcData.SetObject("NormalSpeed", ngd);
        if(!G.GameCtrlMgr.BeginNewMatch(levelData, gcData))
            UnityEngine.Debug.Log("Cant start Match-" + levelData.GetLevelID());
    }

    /// <summary>
    /// Expects a non-null ccd. Lap count, warm-up and check times are fixed here (15 laps, 20 and
    /// 20) rather than taken from the stage.
    /// </summary>
    private void DoEliminate(CareerChildData ccd, LevelData levelData)
    {
        GameCtrlData gcData = new GameCtrlData();
        EliminateGameData egd = new EliminateGameData();

        egd.mTotalLap = 15;
        egd.mAiCount = ccd.mCareerLevelData.mAiCount;
        egd.mAiCarList = ccd.mCareerLevelData.mAiCarList;
        egd.mAiParam = ccd.mCareerLevelData.mAiSpeed;
        egd.mAiParam2 = ccd.mCareerLevelData.mAiBehindAdd;
        egd.mWarmUpTime = 20f;
        egd.mCheckTime = 20f;
        egd.mIsStoryMode = false;
        egd.mCCD = ccd;

        gcData.SetObject("Eliminate", egd);
        if(!G.GameCtrlMgr.BeginNewMatch(levelData, gcData))
            UnityEngine.Debug.Log("Cant start Match-" + levelData.GetLevelID());
    }

    /// <summary>
    /// Uses the stage's lap count and time limit and passes no AI data.
    /// </summary>
    private void DoSurvival(CareerChildData ccd, LevelData levelData)
    {
        GameCtrlData gcData = new GameCtrlData();
        SurvivalGameData sgd = new SurvivalGameData();

        sgd.mTotalLap = ccd.mLap;
        sgd.mIsStoryMode = false;
        sgd.mTotalTime = ccd.mTime;
        sgd.mCCD = ccd;

        gcData.SetObject("Survival", sgd);
        if (!G.GameCtrlMgr.BeginNewMatch(levelData, gcData))
            UnityEngine.Debug.Log("Cant start Match-" + levelData.GetLevelID());

    }

    /// <summary>
    /// File i becomes level i + 1, so the order of config_name fixes the level ids. An unreadable
    /// file is skipped, which leaves a gap in mDictLevel. Only level 1 starts unlocked. The first
    /// int of each file is the child count, on a line of its own.
    /// </summary>
    private void LoadTable()
    {
        Csv csv = null;

        for (int i = 0; i < config_name.Length; ++i)
        {
            csv = new Csv(CONFIG_PATH + config_name[i]);
            if (!csv.CanRead())
                continue;
            CareerData cd = new CareerData();
            cd.mLevel = i + 1;
            cd.mIsLock = (i == 0) ? false : true;
            // The child count is read before NextLine, so it must sit alone on the file's first
            // line.
            cd.mChildCount = csv.ReadInt();
            csv.NextLine();
            if (!LoadCareerChildData(cd.mLevel, cd, csv, cd.mChildCount))
            {
                UnityEngine.Debug.LogError("Missing Career Child Data " + i);
                csv.Close();
                continue;
            }
            mDictLevel.Add(cd.mLevel, cd);
            csv.Close();
        }
        csv = null;
    }

    /// <summary>
    /// Reads childCount stages in file order. Each stage takes these lines in turn: match type; map
    /// id, name and description; lap count and time; the AI block; the reward count; then the
    /// reward ids. A stage with no AI data is logged and left out of mChildData; one with zero
    /// rewards is logged and kept with an empty reward array.
    /// </summary>
    private bool LoadCareerChildData(int careerId, CareerData cd, Csv csv, int childCount)
    {
        if (cd == null || csv == null)
            return false;

        System.Collections.Generic.List<CareerChildData> childlist = new System.Collections.Generic.List<CareerChildData>();
        for (int i = 0; i < childCount; ++i)
        {
            CareerChildData ccd = new CareerChildData();
            ccd.mCareerLevel = careerId;
            ccd.mChildId = i;
            ccd.mIsLock = (i == 0) ? false : true;
            ccd.mMatchType = csv.ReadInt();
            csv.NextLine();
            ccd.mMapId = csv.ReadInt();
            ccd.mMapName = csv.ReadString();
            ccd.mMapDesc = csv.ReadString();
            csv.NextLine();
            ccd.mLap = csv.ReadInt();
            ccd.mTime = csv.ReadFloat();
            csv.NextLine();
            // Consumes the whole AI block, including its count line, leaving the reader on the
            // reward-count line.
            ccd.mCareerLevelData = LoadCareerLevelData(csv);
            if (ccd.mCareerLevelData == null)
            {
                UnityEngine.Debug.LogError("Missing Career LevelData");
                continue;
            }
            ccd.mRewardCount = csv.ReadInt();
            // With no rewards only the count line is skipped. No id line follows in the file.
            if (ccd.mRewardCount == 0)
            {
                UnityEngine.Debug.LogError("Missing Career Reward");
                csv.NextLine();
                ccd.mReward = new int[0];
                childlist.Add(ccd);
                continue;
            }
            csv.NextLine();
            ccd.mReward = new int[ccd.mRewardCount];
            for (int j = 0; j < ccd.mRewardCount; ++j)
                ccd.mReward[j] = csv.ReadInt();

            csv.NextLine();
            childlist.Add(ccd);
        }
        // Stored as an array in load order, which GetNextChildData indexes by child id.
        cd.mChildData = childlist.ToArray();

        return true;
    }

    /// <summary>
    /// The AI block is a count line followed by one line per AI: car id, speed and a trailing value
    /// read with 1.0 as its default. A count of 0 returns with all three arrays left null. Callers
    /// then pass null AI lists on to the match data.
    /// </summary>
    private CareerLevelData LoadCareerLevelData(Csv csv)
    {
        if (csv == null)
            return null;
        CareerLevelData retData = new CareerLevelData();
        retData.mAiCount = csv.ReadInt();
        csv.NextLine();
        if (retData.mAiCount == 0)
            return retData;
        retData.mAiSpeed = new float[retData.mAiCount];
        retData.mAiCarList = new int[retData.mAiCount];
        retData.mAiBehindAdd = new float[retData.mAiCount];
        for (int i = 0; i < retData.mAiCount; ++i)
        {
            retData.mAiCarList[i] = csv.ReadInt();
            retData.mAiSpeed[i] = csv.ReadFloat();
            retData.mAiBehindAdd[i] = csv.ReadFloat(1.0f);
            csv.NextLine();
        }

        return retData;
    }

    private void NotifyUnlockAllMap()
    {
        // Sets the lock so that UnRegisterNotify calls made from inside OnUnlockAllLevel are
        // deferred.
        BeginNotify();
        for (int i = 0; i < mNotifyList.Count; ++i)
            mNotifyList[i].OnUnlockAllLevel();
        EndNotify();
    }

    private void BeginNotify()
    {
        mLockNotify = true;
    }

    /// <summary>
    /// Clears the lock first, then applies removals queued during the loop and empties the queue.
    /// </summary>
    private void EndNotify()
    {
        mLockNotify = false;

        if (mPendingDelList.Count > 0)
        {
            for (int i = 0; i < mPendingDelList.Count; ++i)
            {
                if (mNotifyList.Contains(mPendingDelList[i]))
                    mNotifyList.Remove(mPendingDelList[i]);
            }

            mPendingDelList.Clear();
        }
    }
    
    public void Main()
    {
        
    }
    
    /// <summary>
    /// Concatenated with a config_name entry, this forms each career file path.
    /// </summary>
    private readonly string CONFIG_PATH = "config/Quick/";
    /// <summary>
    /// The {0} and {1} slots take the career level and child id. For example, level 2, child 3 uses
    /// key Quick_2_3_TIME.
    /// </summary>
    private readonly string QUICKMATCH_TIME_PATH = "Quick_{0}_{1}_TIME";
    private readonly string QUICKMATCH_STAR_PATH = "Quick_{0}_{1}_STAR";
    private readonly string QUICKMATCH_LOCK_PATH = "Quick_{0}_{1}_LOCK";
    private readonly string TOTAL_PLAY = "Quick_Total_Play";
    
    private static QuickMatchManager mInstance = null;
    
    /// <summary>
    /// Keyed by 1-based career level, and filled only by LoadTable.
    /// </summary>
    private System.Collections.Generic.Dictionary<int, CareerData> mDictLevel = new System.Collections.Generic.Dictionary<int, CareerData>();
    private CareerChildData mLastChanllengeData;
    
    private System.Collections.Generic.List<IUnlockAllLevel> mNotifyList = new System.Collections.Generic.List<IUnlockAllLevel>();
    private System.Collections.Generic.List<IUnlockAllLevel> mPendingDelList = new System.Collections.Generic.List<IUnlockAllLevel>();
    private bool mLockNotify;
    
    /// <summary>
    /// The order is significant: speed.csv is level 1, survival.csv level 2 and eliminate.csv level
    /// 3.
    /// </summary>
    private string[] config_name = new string[] {
        "speed.csv",
        "survival.csv",
        "eliminate.csv",
    };
    
    private bool mRemindUnlock;
    private int mTotalPlay;
}
