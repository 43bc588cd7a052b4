/*
 * Forwards dialog button results, billing results, an IMSI string, key presses and pause or resume
 * events to SystemCaller and the game's managers. Awake keeps the first instance alive across
 * scene loads and destroys later copies. A BACK key pauses the game and opens a dialog, offering
 * to leave the match while playing or to quit otherwise, and each dialog's callbacks resume the
 * game or end the session.
 */
using System;
using UnityEngine;


[Serializable]
	public  class UiCommunicator : MonoBehaviour  {
    /// <summary>
    /// Set by the first Awake; later Awake calls find it set and destroy their own object.
    /// </summary>
    private static UiCommunicator mInstance;
    private GameObject mInstanceGameObject;

    public static UiCommunicator Instance() {
        if (mInstance == null) {
            mInstance = new UiCommunicator();
        }
        return mInstance;
    }

    public static bool IsLoadInstance() {
        if (mInstance != null) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The first copy registers itself and survives scene loads; any later copy is disabled and its
    /// whole GameObject destroyed at once, so a scene that re-creates it still keeps a single
    /// receiver.
    /// </summary>
    public void Awake() {
        if (IsLoadInstance()) {
            this.enabled = false;
            DestroyImmediate(gameObject, true);
            return;
        }
        mInstance = (this);
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Dialog results go to SystemCaller's pending CallSysDialog; with none stored they do nothing.
    /// </summary>
    public void AndroidCancelBack() {
        SystemCaller.Instance().OnCancelButtonCallBack();
    }

    public void AndroidOKBack() {
        SystemCaller.Instance().OnOKButtonCallBack();
    }

    public void AndroidSingleChoiceBack(String choice) {
        SystemCaller.Instance().OnSingleChoiceCallBack(choice);
    }

    public void AndroidEditBack(String str) {
        SystemCaller.Instance().OnEditChangeCallBack(str);
    }

    public void OnBillingFinish(String str) {
        PurchaseManager.Instance().ProcessBill(str);
    }

    public void SetIMSICode(String str) {
        PlayerRankerManager.Instance().SetIMSICode(str);
    }

    /// <summary>
    /// BACK is ignored in Tutorial mode or when IsCanBack is false. During play it offers to leave
    /// the match, in NotPlaying it offers to quit, and any other code is ignored.
    /// </summary>
    public void OnSystemKeyPress(String code) {
        if (code == "BACK" && EGameCtrlMode.Tutorial != G.GameCtrlMgr.GetCurMode()) {
            if (EGameCtrlMode.NotPlaying != G.GameCtrlMgr.GetCurMode() && G.GameCtrlMgr.IsCanBack()) {
                LeaveGame();
            } else if (G.GameCtrlMgr.IsCanBack()) {
                QuitGame();
            }
        }
    }

    /// <summary>
    /// Only in NotPlaying mode, this hides the purchase page if it is showing.
    /// </summary>
    public void SDKInitFailed() {
        if (EGameCtrlMode.NotPlaying == G.GameCtrlMgr.GetCurMode()) {
            UiPage page = G.UiMgr.GetUiPage(typeof(UipPurchase));
            if (page && page.IsVisible()) {
                page.Hide();
            }
        }
    }

    /// <summary>
    /// The game pause is skipped in Tutorial mode or when back is not allowed, but the UI manager
    /// is told about the pause either way.
    /// </summary>
    public virtual void OnProcessPause() {
        if (G.GameCtrlMgr.GetCurMode() != EGameCtrlMode.Tutorial && G.GameCtrlMgr.IsCanBack()) {
            G.PauseMgr.Pause();
        }
        if (G.UiMgr != null) {
            G.UiMgr.OnProcessPause();
        }
    }

    /// <summary>
    /// Resume runs unconditionally, even if OnProcessPause skipped Pause; the screen is then set to
    /// 800 by 480 fullscreen.
    /// </summary>
    public virtual void OnProcessResume() {
        G.PauseMgr.Resume();
        Screen.SetResolution(800, 480, true);
        if (G.UiMgr != null) {
            G.UiMgr.OnProcessResume();
        }
    }

    /// <summary>
    /// Pauses first so the game stays frozen behind the dialog, whose texts come from the message
    /// manager.
    /// </summary>
    private void QuitGame() {
        G.PauseMgr.Pause();
        CallSysDialog callSD = new CallSysDialog();
        callSD.mTitle = GameMessageManager.Instance().GetString(1000);
        callSD.mOKText = GameMessageManager.Instance().GetString(1004);
        callSD.mText = GameMessageManager.Instance().GetString(1005);
        callSD.mCancelText = GameMessageManager.Instance().GetString(1006);
        callSD.mOKCallBack = new Func<object, bool>(OnPauseQuitGameOKBack);
        callSD.mCancelCallBack = new Func<object, bool>(OnPauseQuitGameCancelBack);
        SystemCaller.Instance().CreateSysDialog(callSD);
    }

    /// <summary>
    /// Same flow as QuitGame with leave-match callbacks; the title and OK button share one message
    /// id.
    /// </summary>
    private void LeaveGame() {
        G.PauseMgr.Pause();
        CallSysDialog callSD = new CallSysDialog();
        callSD.mTitle = GameMessageManager.Instance().GetString(1001);
        callSD.mOKText = GameMessageManager.Instance().GetString(1001);
        callSD.mText = GameMessageManager.Instance().GetString(1002);
        callSD.mCancelText = GameMessageManager.Instance().GetString(1003);
        callSD.mOKCallBack = new Func<object, bool>(OnPauseGameOKBack);
        callSD.mCancelCallBack = new Func<object, bool>(OnPauseGameCancelBack);
        SystemCaller.Instance().CreateSysDialog(callSD);
    }

    /// <summary>
    /// Leaves the game paused and hands off to CheckInManager.
    /// </summary>
    private bool OnPauseQuitGameOKBack(object obj) {
        Singleton<CheckInManager>.Instance().CheckLeaveGame();
        return true;
    }

    /// <summary>
    /// Cancel only resumes, undoing the Pause made in QuitGame.
    /// </summary>
    private bool OnPauseQuitGameCancelBack(object obj) {
        G.PauseMgr.Resume();
        return true;
    }

    /// <summary>
    /// Resumes, forces timeScale to 1, clears car effects and aborts the match, in that order.
    /// </summary>
    private bool OnPauseGameOKBack(object obj) {
        G.PauseMgr.Resume();
        Time.timeScale = 1.0F;
        CarEffectManager.Instance().Clear();
        G.GameCtrlMgr.AbortMatch();
        return true;
    }

    private bool OnPauseGameCancelBack(object obj) {
        G.PauseMgr.Resume();
        return true;
    }
}
