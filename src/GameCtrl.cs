using AOT;
using System;

/// <summary>
/// GameCtrl设置
/// </summary>
[System.Serializable]
public class GameCtrlSetting
{
	/// <summary>
	/// 是否开启退出按钮(UipGC)
	/// </summary>
	public bool mCanPause;
    /// <summary>
    /// 是否开启速度显示
    /// </summary>
    public bool mShowSpeed;
    /// <summary>
    /// 是否开启排名显示
    /// </summary>
    public bool mShowRank;
    /// <summary>
    /// 是否开启小地图
    /// </summary>
    public bool mShowSmallMap;
    /// <summary>
    /// 是否显示敌人位置
    /// </summary>
    public bool mShowEnemyPos;
    /// <summary>
    /// 是否开启比赛时间
    /// </summary>
    public bool mShowMatchTime;
    /// <summary>
    /// 是否开启圈数显示
    /// </summary>
    public bool mShowLap;
    /// <summary>
    /// 是否开启道具栏
    /// </summary>
    public bool mShowItemColumn;
    /// <summary>
    /// 是否显示氮气能量
    /// </summary>
    public bool mShowN2OPower;
    /// <summary>
    /// 是否开启重置车辆位置
    /// </summary>
    public bool mEnableReset;
    /// <summary>
    /// 是否开启区域动作检测
    /// </summary>
    public bool mEnableScreenCtrl;

    /// <summary>
    /// 构造函数
    /// </summary>
    public GameCtrlSetting()
    {
		// Everything defaults to on; a subclass turns off what it does not want before
		// ApplySetting runs.
		mCanPause       = true;
        mShowSpeed      = true;
        mShowRank       = true;
        mShowSmallMap   = true;
        mShowEnemyPos   = true;
        mShowMatchTime  = true;
        mShowLap        = true;
        mShowItemColumn = true;
        mShowN2OPower   = true;
        mEnableReset    = true;
        mEnableScreenCtrl = true;
    }
}

/// <summary>
/// 当前管理动作类
/// </summary>
[System.Serializable]
public class GameCtrl : IGameCtrl
{    
    /// <summary>
    /// 界面管理模式
    /// </summary>
    private EGameCtrlMode mMode;
    /// <summary>
    /// 是否读取场景
    /// </summary>
    private bool mLoadedScene;
    /// <summary>
    /// 介面设定
    /// </summary>
    protected GameCtrlSetting mSetting;
    /// <summary>
    /// 界面名称
    /// </summary>
    public string mOpenPageName;
    /// <summary>
    /// 构造函数
    /// </summary>
    public GameCtrl()
    {
        mOpenPageName = string.Empty;
        // Default mode; subclasses call SetMode in their own constructor to change it.
        mMode = EGameCtrlMode.NotPlaying;
        mLoadedScene = false;
        mSetting = new GameCtrlSetting();
    }

    /// <summary>
    /// 判断场景是否已经读取
    /// </summary>
    public virtual bool HasLoadedScene()
    {
        return mLoadedScene;
    }

    /// <summary>
    /// 设置场景是否读取
    /// </summary>
    public virtual void SetLoadedScene(bool loaded)
    {
        mLoadedScene = loaded;
    }

    /// <summary>
    /// 获得界面管理的模式
    /// </summary>
    public virtual EGameCtrlMode GetMode()
    {
        return mMode;
    }

    /// <summary>
    /// 设置界面管理的模式
    /// </summary>
    public virtual void SetMode(EGameCtrlMode gameMode)
    {
        mMode = gameMode;
    }

    /// <summary>
    /// 应用设置参数
    /// </summary>
    public virtual void ApplySetting()
    {
		// Pushes each flag to its manager; changing a field later has no effect until this is
		// called again.
		G.PauseMgr.SetActivity(mSetting.mCanPause);
        G.AccPanelMgr.SetActivity(mSetting.mShowSpeed);
        G.PlayerRankMgr.SetActivity(mSetting.mShowRank);
        G.SmallMapMgr.SetActivity(mSetting.mShowSmallMap);
        G.MatchTimeMgr.SetActivity(mSetting.mShowMatchTime);
        G.LapMgr.SetActivity(mSetting.mShowLap);
        G.ItemColumnMgr.SetActivity(mSetting.mShowItemColumn);
        G.CraftStatusMgr.EnableReset(mSetting.mEnableReset);
        // Switching screen control off here also resets the screen input state.
        ScreenControlManager.Instance().SetActivity(mSetting.mEnableScreenCtrl);
    }

    /// <summary>
    /// 游戏处理开始
    /// </summary>
    public virtual void OnGameLoaded()
    {

    }

    /// <summary>
    /// 游戏处理结束
    /// </summary>
    public virtual void OnGameDestroy()
    {

    }

    /// <summary>
    /// 每帧更新
    /// </summary>
    /// <param name="deltaTime">每帧时间</param>
    public virtual void OnUpdate(float deltaTime)
    {

    }

    /// <summary>
    /// 每帧更新
    /// </summary>
    /// <param name="deltaTime">每帧时间</param>
    public virtual void OnFixedUpdate(float deltaTime)
    {

    }

    /// <summary>
    /// 每帧延后处理（碰撞处理等）
    /// </summary>
    /// <param name="deltaTime">每帧时间</param>
    public virtual void OnLateUpdate(float deltaTime)
    {
    }

    /// <summary>
    /// Empty hooks: subclasses override only the events they handle.
    /// </summary>
    public virtual void OnRestartMatch()
    {

    }

    public virtual void OnAbortMatch()
    {

    }

    /// <summary>
    /// 事件执行区
    /// </summary>
    public virtual void OnNotifyGameCtrl(EGameCtrlNotify type, GameCtrlNotifyData data)
    {

    }

    /// <summary>
    /// 逻辑入口
    /// </summary>
    public virtual void Main()
    {
    }
}
