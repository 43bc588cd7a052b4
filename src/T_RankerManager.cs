/*
 * Holds ranked-match state: the cached top list with its fetch time, rank info, the player's name
 * and best score, the SIM code and a stored challenge counter. Server requests go through
 * LoginManager.ConnectServer with success and failure callbacks. The public Receive and Upload
 * methods handle replies: they cancel the loading dialog, end the network client, cache the result
 * and notify IRanker listeners, holding back removals until the loop ends. BeginMatch starts a
 * race from the cached list's map and lap count, and UploadScore sends the score.
 */
using System;

[Serializable]
public class RankResult
{
    public G2C_TopList list;
    /// <summary>
    /// Set from UnityEngine.Time.realtimeSinceStartup when a list arrives, and compared against it
    /// in NeedRefreshList.
    /// </summary>
    public float getTime;
}

[Serializable]
public class UserUnit
{
    public uint mBestScore;
    public string mCharName;
}

[Serializable]
public class PlayerRankerManager 
{
    public PlayerRankerManager()
    {
        // Restores the challenge count saved by UpdateChanllengeTime.
        mChanllengeTimes = PlayerSettingsManager.Instance().GetUInt(RANKER_CHANLLENGE);
    }
    
    public static PlayerRankerManager Instance()
    {
        if (mInstance == null)
            mInstance = new PlayerRankerManager();

        return mInstance; 
    }

    public uint GetChanllengeTimes()
    {
        return mChanllengeTimes;
    }

    public void UpdateChanllengeTime()
    {
        // Increments the count before storing it, then saves immediately.
        PlayerSettingsManager.Instance().SetUInt(RANKER_CHANLLENGE, ++mChanllengeTimes);
        PlayerSettingsManager.Instance().Save();
    }

    public void SetRecorder(PlayerActionRecorder recorder)
    {
        mRecorder = recorder;
    }

    public PlayerActionRecorder GetRecorder()
    {
        return mRecorder;
    }

    public uint GetMapId()
    {
        // Each of these three getters returns 0 until a top list has been received.
        return (uint)(mResult.list!=null? mResult.list.GetMapId() : 0);
    }

    public int GetLap()
    {
        return mResult.list!=null? mResult.list.GetLap() : 0;
    }

    public int GetMaxRaceTime()
    {
        return mResult.list!=null? (int)mResult.list.GetRaceTime() : 0;
    }

    /// <summary>
    /// Does nothing unless CheatManager.OpenRankMatch allows it. Cached rank info is replayed at
    /// once through ReceiveRankInfo. Otherwise it connects, sends the request, and shows a warning
    /// dialog on failure.
    /// </summary>
    public void RequestInfo()
    {
        if (!CheatManager.Instance().OpenRankMatch())
            return;

        if (mRankInfo != null)
            ReceiveRankInfo(mRankInfo);
        else 
        {
            ConnectToDo todo = new ConnectToDo();
            todo.mToDo = () => RequestRankInfo();
            todo.mFailToDo = FailGetInfo;
            LoginManager.Instance().ConnectServer(todo);
        }

    }

    public void ReceiveRankInfo(G2C_RequestRankInfo rankInfo)
    {
        SystemCaller.Instance().CancelLoadingDialog();
        G.NetworkMgr.EndClient();
        mRankInfo = rankInfo;
        BeginNotify();
        for (int i = 0; i < mNotifyList.Count; ++i)
            mNotifyList[i].UpdateRankerText(rankInfo);
        EndNotify();
    }

    private void RequestRankInfo()
    {
        if (G.GameClient_GS != null)
        {
            C2G_RequestRankInfo requestInfo = new C2G_RequestRankInfo();
            ((GameClient)G.GameClient_GS).SendData(5007, requestInfo);

        }
    }

    public void FailGetInfo()
    {
        CallSysDialog param = new CallSysDialog();
        param.mTitle = GameMessageManager.Instance().GetString(1132);
        param.mText = GameMessageManager.Instance().GetString(1133);
        param.mOKText = GameMessageManager.Instance().GetString(1020);

        SystemCaller.Instance().CreateWarningDialog(param);
    }

    public bool NeedRefreshList()
    {
        // Refreshes when no list is cached or the cached one is at least 1800 seconds old. For
        // example, a list fetched at 100 s goes stale at 1900 s.
        return mResult.list == null || ((UnityEngine.Time.realtimeSinceStartup - mResult.getTime) >= GET_LIST_TIME_INTERVAL);
    }

    public string GetUserName()
    {
        return mUserUnit == null ? string.Empty : mUserUnit.mCharName;
    }

    /// <summary>
    /// A null or empty name is replaced by a message prefix plus the device id with its first 12
    /// characters removed.
    /// </summary>
    public void UpdateUserName(string str)
    {
        if (mUserUnit != null) 
        {
            if (!string.IsNullOrEmpty(str))
                mUserUnit.mCharName = str;
            else mUserUnit.mCharName = GameMessageManager.Instance().GetString(1047) + SysInfo.GetDeviceId().Remove(0, 12);
        }
    }

    public uint GetBestScore()
    {
        return mUserUnit == null ? (uint)0 : mUserUnit.mBestScore;
    }

    public void UpdateBestScore(uint score)
    {
        if (mUserUnit != null) mUserUnit.mBestScore = score;
    }

    public void GetTopList()
    {
        // A fresh cached list is replayed through ReceiveTopList, so listeners are notified the
        // same way as for a network reply.
        if (!NeedRefreshList())
            ReceiveTopList(mResult.list);
        else GetTopListImmediate();
    }

    public void GetTopListImmediate()
    {
        ConnectToDo todo = new ConnectToDo();
        todo.mToDo = RequestList;
        todo.mFailToDo = FailGetList;
        LoginManager.Instance().ConnectServer(todo);
    }

    /// <summary>
    /// rankSum counts calls in memory only. From the second call onward, a reminder is raised when
    /// car 12003 is not bought and both PlayerInfoManager checks pass.
    /// </summary>
    public void CheckRankSum()
    {
        ++rankSum;

        if (rankSum >= 2 && !GarageManager.Instance().IsBuyCar(12003) && PlayerInfoManager.Instance().IsHighCarBag() && PlayerInfoManager.Instance().IsRemindCar())
            PlayerInfoManager.Instance().RemindCar();
    }

    private void RequestList()
    {
        if (G.GameClient_GS != null)
        {
            C2G_TopList topList = new C2G_TopList();
            ((GameClient)G.GameClient_GS).SendData(5003, topList);
        }
    }

    private void FailGetList()
    {
        CallSysDialog param = new CallSysDialog();
        param.mTitle = GameMessageManager.Instance().GetString(1132);
        param.mText = GameMessageManager.Instance().GetString(1134);
        param.mOKText = GameMessageManager.Instance().GetString(1020);

        SystemCaller.Instance().CreateWarningDialog(param);
    }

    public void ReceiveTopList(G2C_TopList topList)
    {
        SystemCaller.Instance().CancelLoadingDialog();
        G.NetworkMgr.EndClient();
        mResult.list = topList;
        mResult.getTime = UnityEngine.Time.realtimeSinceStartup;
        BeginNotify();
        for (int i = 0; i < mNotifyList.Count; ++i)
            mNotifyList[i].UpdateRanker(topList);
        EndNotify();
    }

    /// <summary>
    /// An empty code triggers the no-SIM prompt and leaves state unchanged. Otherwise the code and
    /// the device id are stored and listeners are told.
    /// </summary>
    public void SetIMSICode(string str)
    {
        UnityEngine.Debug.Log("imsi-"+str);
        if (string.IsNullOrEmpty(str))
        {
            SystemCaller.Instance().NoSIM();
            return;
        }
        mIMSICode = string.Copy(str);
        mIMEICode = SysInfo.GetDeviceId();
        NotifyGetCode();
    }

    public string GetIMSICode()
    {
        return mIMSICode;
    }

    public bool IsGetCode()
    {
        return !string.IsNullOrEmpty(mIMSICode);
    }

    public void BeginMatch()
    {
        // A cached top list is required, since map and lap come from it.
        if (mResult.list == null)
            return;
        // The mode is set before the level lookup, so it stays Rank even if no level data is
        // found.
        G.GameCtrlMgr.GetDataMainMenu().SetMode(EGameCtrlMode.Rank);

        LevelData data = G.LevelDataMgr.GetData((int)GetMapId());
        if (data == null)
            return;

        RankGameData rec = new RankGameData();
        rec.mTotalLap = GetLap();
        rec.mUseHinder = true;

        GameCtrlData dt = new GameCtrlData();
        dt.SetObject("Rank", rec);
        G.GameCtrlMgr.GetDataMainMenu().SetOpenPage(typeof(UipRankList));
        if (!G.GameCtrlMgr.BeginNewMatch(data, dt))
            UnityEngine.Debug.Log("Cant start Match-"+data.GetLevelID());

        // The challenge is counted even when BeginNewMatch reports failure.
        UpdateChanllengeTime();
    }

    public uint GetRaceTime()
    {
        return mRaceTime;
    }

    /// <summary>
    /// Stores the time ×100 in mRaceTime, then gives 1000 points for each whole hundred units of
    /// the list's race time left over. For example, max 9000 and time 60.5 give mRaceTime 6050,
    /// then 2950/100 = 29, so 29000 points. No time left scores 0.
    /// </summary>
    public int GetRaceTimeScore(float time)
    {
        mRaceTime = (uint)(time*100);
        int leftTime = (int)(GetMaxRaceTime() - (int)mRaceTime)/100;
        return leftTime>0? leftTime*1000 : 0;
    }

    public uint GetCurScore()
    {
        return mCurScore;
    }

    public void SetCurScore(uint score)
    {
        mCurScore = score;
    }

    /// <summary>
    /// Nothing is sent when the score equals the stored best; the player just gets a toast. The
    /// connect request sets no failure callback.
    /// </summary>
    public void UploadScore()
    {
        if (mUserUnit == null)
            mRecorder = null;
        else if (mUserUnit.mBestScore == mCurScore)
        {
            mRecorder = null;
            SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1048));
        }
        else
        {
            ConnectToDo todo = new ConnectToDo();
            todo.mToDo = UploadData;
            LoginManager.Instance().ConnectServer(todo);
        }
    }

    public void UploadSuccess()
    {
        SystemCaller.Instance().CancelLoadingDialog();
        G.NetworkMgr.EndClient();
        mRecorder = null;
        UpdateBestScore(mCurScore);
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1049));
        // Stores the uploaded score as the new best, then fetches a new list at once, bypassing
        // the cache age check.
        GetTopListImmediate();
    }

    public void UploadFail()
    {
        SystemCaller.Instance().CancelLoadingDialog();
        G.NetworkMgr.EndClient();
        SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1050));
    }

    private void UploadData()
    {
        if (G.GameClient_GS != null && mUserUnit != null)
        {
            C2G_UploadScore rankPack = new C2G_UploadScore();
            rankPack.SetData(mUserUnit.mCharName, mCurScore);

            // The packet is encoded with keys from IEMKeysManager before it is sent.
            rankPack.Encode(IEMKeysManager.Instance().GetKeys(23692));
            ((GameClient)G.GameClient_GS).SendData(5002, rankPack);
        }
    }

    public void RegisterNotify(IRanker notify)
    {
        if (!mNotifyList.Contains(notify))
            mNotifyList.Add(notify);
    }

    public void UnRegisterNotify(IRanker notify)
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

    private void NotifyGetCode()
    {
        BeginNotify();
        for (int i = 0; i < mNotifyList.Count; ++i)
            mNotifyList[i].GetIMSI(mIMSICode);
        EndNotify();
    }

    private void BeginNotify()
    {
        mLockNotify = true;
    }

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

    /// <summary>
    /// Requests the subscriber id only while no device id has been stored, which SetIMSICode sets
    /// once a code arrives.
    /// </summary>
    public void LoadIMSICode()
    {
        if (string.IsNullOrEmpty(mIMEICode)) SystemCaller.Instance().GetSimCardSubscriberId();
    }
    
    public void Main()
    {
        
    }
    
    /// <summary>
    /// Measured in seconds: 30 × 60 = 1800.
    /// </summary>
    private readonly int GET_LIST_TIME_INTERVAL = 30*60;
    
    private static PlayerRankerManager mInstance = null;
    
    private string mIMSICode = string.Empty;
    private string mIMEICode = string.Empty;

    private System.Collections.Generic.List<IRanker> mNotifyList = new System.Collections.Generic.List<IRanker>();
    private System.Collections.Generic.List<IRanker> mPendingDelList = new System.Collections.Generic.List<IRanker>();
    private bool mLockNotify;

    private RankResult mResult = new RankResult();
    /// <summary>
    /// Created non-null here, so the null checks in the name and score methods only matter if it is
    /// later cleared.
    /// </summary>
    private UserUnit mUserUnit = new UserUnit();
    private G2C_RequestRankInfo mRankInfo;

    private PlayerActionRecorder mRecorder = null;

    private readonly string RANKER_CHANLLENGE = "Ranker_Times";
    private uint mChanllengeTimes;

    private int rankSum;

    private uint mCurScore;
    /// <summary>
    /// Holds the last race time ×100 as set by GetRaceTimeScore.
    /// </summary>
    private uint mRaceTime;
}
