using AOT;
using System;
using UnityEngine;

/// <summary>
/// 游戏屏幕控制系统
/// </summary>
[System.Serializable]
public class ScreenControlManager
{
    /// <summary>
    /// 单实例
    /// </summary>
    private static ScreenControlManager mInstance_ = null;

    /// <summary>
    /// 控制按钮活动开关
    /// </summary>
    private bool mActivity = false;

    /// <summary>
    /// 构造函数
    /// </summary>
    public ScreenControlManager()
    {
        mActivity = false;
    }

    /// <summary>
    /// 创建单实例
    /// </summary>
    public static ScreenControlManager Instance()
    {
        if (mInstance_ == null)
            mInstance_ = new ScreenControlManager();
        return mInstance_;
    }

    /// <summary>
    /// 删除单实例
    /// </summary>
    public static void DeleteInstance()
    {
        // After this, Instance() builds a fresh manager with the controls off.
        if (mInstance_ != null)
        {
            mInstance_ = null;
        }
    }

    /// <summary>
    /// 判断是否已加载
    /// </summary>
    static public bool IsLoadInstance()
    {
        return mInstance_ != null;
    }

    /// <summary>
    /// 设置活动开关
    /// </summary>
    public virtual void SetActivity(bool active)
    {
        // Store the flag before UpdateUI, which reads mActivity to set the page's visibility.
        mActivity = active;
        UpdateUI();
        // The screen input state is reset only when the controls are switched off.
        if(!active)
            InputManager.Instance().ResetScreenInputState();
    }

    /// <summary>
    /// 是否活动
    /// </summary>
    public virtual bool IsActivity()
    {
        return mActivity;
    }

    /// <summary>
    /// 更新UI处理
    /// </summary>
    public virtual void UpdateUI()
    {
        UipScreenControl Page = G.UiMgr.GetUiPage(typeof(UipScreenControl)) as UipScreenControl;
        // Unity's bool check treats a missing or destroyed page as false, so the call is skipped.
        if (Page)
            Page.SetVisible(mActivity);
    }

    /// <summary>
    /// 主循环
    /// </summary>
    public virtual void Main()
    {

    }
}
