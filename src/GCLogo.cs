using AOT;
using System;
using UnityEngine;

/// <summary>
/// logo流程控制
/// </summary>
[System.Serializable]
public class GCLogo : GameCtrl
{
    /// <summary>
    /// logo状态
    /// </summary>
    [System.Serializable]
    public enum EState
    {
        None = 0,
        LogoCGame,
        LogoValteLin,
        End,
        Max
    }

    /// <summary>
    /// logo当前状态
    /// </summary>
    private EState mState;
    /// <summary>
    /// 每个阶段的时间
    /// </summary>
    private float[] mStateLiftTime;
    /// <summary>
    /// 当前进度
    /// </summary>
    private float mCurProcess;

    private UipLogoCGame    mUipLogoCGame;

    /// <summary>
    /// 构造函数
    /// </summary>
    public GCLogo()
    {
        SetMode(EGameCtrlMode.NotPlaying);
        mState          = EState.None;
        // One slot per EState value, indexed by the enum's integer, so Max gives four slots; slots
        // not set stay 0.
        mStateLiftTime  = new float[(int)EState.Max];
        mCurProcess     = 0.0f;
        mUipLogoCGame   = null;
    }

    /// <summary>
    /// 游戏处理开始
    /// </summary>
    public override void OnGameLoaded()
    {
        GameModeManager.Instance().ChangeMode(EGameMode.None);
        // The logo page must already be registered; if it is not, GetLifeTime below is called on
        // null and throws.
        mUipLogoCGame = (UipLogoCGame)G.UiMgr.GetUiPage(typeof(UipLogoCGame));
        mStateLiftTime[0] = 0.0f;
        // Slot 1 is LogoCGame, whose duration comes from the logo page.
        mStateLiftTime[1] = mUipLogoCGame.GetLifeTime();
        mStateLiftTime[3] = 0.0f;
    }

    /// <summary>
    /// 游戏处理结束
    /// </summary>
    public override void OnGameDestroy()
    {
    }

    /// <summary>
    /// 每帧更新
    /// </summary>
    /// <param name="deltaTime">每帧时间</param>
    public override void OnUpdate( float deltaTime )
    {
        // Each logo state lasts its slot of mStateLiftTime; reaching End loads the main menu scene,
        // whose StandaloneMainLoader queues the main menu controller.
        if (GetState() != EState.None && GetState() != EState.End && (mCurProcess += deltaTime) >= mStateLiftTime[(int)GetState()])
        {
            mCurProcess = 0.0f;
            SetState(GetState() + 1);
            if (GetState() == EState.End) Application.LoadLevel("StandaloneMain");
        }
        if (GetState() == EState.None)
        {
            mUipLogoCGame.Show();
            SetState(EState.LogoCGame);
            return;
        }
        else if (GetState() == EState.LogoCGame)
        {
            return; // logo阶段不做任何事情
        }
        else if (GetState() == EState.LogoValteLin)
        {
            return;
        }
        else if( GetState() == EState.End)
        {
            return ;
        }
    }

    /// <summary>
    /// 每帧延后处理（碰撞处理等）
    /// </summary>
    /// <param name="deltaTime">每帧时间</param>
    public override void OnLateUpdate(float deltaTime)
    {
       
    }

    /// <summary>
    /// 设置logo状态
    /// </summary>
    /// <param name="state">logo状态</param>
    private void SetState(EState state)
    {
        mState = state;
    }

    /// <summary>
    /// 获得logo当前状态
    /// </summary>
    /// <returns>logo状态</returns>
    private EState GetState()
    {
        return mState;
    }    
	
	/// <summary>
    /// 逻辑入口
    /// </summary>
    public override void Main()
	{
		
	}
}
