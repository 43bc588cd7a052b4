/*
 * Pauses by setting Time.timeScale to 0 and showing the pause page modally, and resumes by setting
 * it back to 1. Pause acts only when the game control mode is not NotPlaying, and Resume only when
 * it is.
 */
using UnityEngine;
using System;

[Serializable]
public class PauseManager
{    
    private bool mActivity;
    public PauseManager()
    {
        mActivity = true;
    }

    //暂停
    public virtual void Pause()
    {
        if (G.GameCtrlMgr.GetCurMode() != EGameCtrlMode.NotPlaying)
        {
            Time.timeScale = 0;
            UipGamePause lPs = (UipGamePause)G.UiMgr.GetUiPage(typeof(UipGamePause));
            // The page is shown only if it is found and not already visible, so repeated Pause
            // calls do not reopen it.
            if (lPs && !lPs.IsVisible())
                lPs.ShowModal();

        }      
    }
    //继续
    public virtual void Resume()
    {
        if (G.GameCtrlMgr.GetCurMode() == EGameCtrlMode.NotPlaying)
            Time.timeScale = 1.0f;
    }

    //控制暂停游戏的进度条的显示和隐藏
    public virtual void SetActivity(bool active)
    {
        mActivity = active;
        UpdateUI();
    }
    public virtual bool IsActivity()
    {
        return mActivity;
    }
    public virtual void UpdateUI()
    {
        //暂无
    }
}
