/*
 * Bridges the game to the Android activity and to in-game UI pages. One lazily created instance
 * calls Java methods for the SDK, orders, toasts and edit or choice dialogs, and shows the
 * UipSystemBlock and UipSystemDialog pages. It stores the current CallSysDialog, and the
 * On...CallBack methods, which UiCommunicator's Android handlers call, forward to that dialog's
 * callbacks and drop it once one returns true. A loading block opened by CreateLoadingDialog is
 * timed by Update and closed after MAX_LOADING_WAIT seconds.
 */
using System;
using UnityEngine;


[Serializable]
	public class SystemCaller {
    public const float MAX_LOADING_WAIT = 35f;
    private static SystemCaller mInstance;
    private AndroidJavaClass mJavaClass;
    /// <summary>
    /// This is the current activity, read from the Unity player class. Every Java call except
    /// SetOrderUnit goes through it and is skipped when it is null.
    /// </summary>
    private AndroidJavaObject mJavaObject;
    private AndroidJavaClass mOrderListClass;
    /// <summary>
    /// True while a loading block is up; it gates the timeout count in Update.
    /// </summary>
    private bool mShowLoading;
    private float mLoadingTimePass;
    /// <summary>
    /// Holds the dialog waiting for a Java callback. Only edit and choice dialogs are stored here,
    /// and a new one replaces the old; sys, alert and warning dialogs are not stored.
    /// </summary>
    private CallSysDialog mCallSysDialog;

    /// <summary>
    /// Resolves the activity and the order-list class once; Instance keeps the result, so every
    /// later call reuses them.
    /// </summary>
    public SystemCaller() {
        mJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mJavaObject = mJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
        mOrderListClass = new AndroidJavaClass("com.FendaVex.Purchase.OrderItemMap");
    }

    public static SystemCaller Instance() {
        if (mInstance == null) {
            mInstance = new SystemCaller();
        }
        return mInstance;
    }

    public virtual void SetAppInfo(int id) {
    }

    public virtual void InitSDK() {
        if (mJavaObject != null) {
            mJavaObject.Call("InitSDK");
        }
    }

    /// <summary>
    /// Passes one order entry to the Java class's static SetOrderUnit as five arguments in this
    /// order, with prices as a long.
    /// </summary>
    public virtual void SetupOrderList(int orderType, String orderName, String orderDesc, String orderNum, long prices) {
        if (mOrderListClass != null) {
            mOrderListClass.CallStatic("SetOrderUnit", new object[] {
                orderType, 
                orderName, 
                orderDesc, 
                orderNum, 
                prices});
        }
    }

    /// <summary>
    /// Counts up only while the loading block is shown and closes it at MAX_LOADING_WAIT. The
    /// deltaTime argument is not read: each call adds Time.fixedDeltaTime, so at 0.02 per call the
    /// count reaches 35 after 1750 calls.
    /// </summary>
    public virtual void Update(float deltaTime) {
        if (mShowLoading) {
            mLoadingTimePass += Time.fixedDeltaTime;
            if (mLoadingTimePass >= MAX_LOADING_WAIT) {
                CancelLoadingDialog();
                mLoadingTimePass = 0;
                mShowLoading = false;
            }
        }
    }

    public virtual void NoSIM() {
        if (mJavaObject != null) {
            mJavaObject.Call("WarningInitException");
        }
    }

    public virtual void OpenWebSite(String url) {
        if (mJavaObject != null) {
            mJavaObject.Call("OpenWebSite", new object[] {
                url});
        }
    }

    public virtual void RemindSMS(bool remind) {
        if (mJavaObject != null) {
            mJavaObject.Call("RemindSMS", new object[] {
                remind});
        }
    }

    /// <summary>
    /// Shows the block page only if it is hidden, but sets mShowLoading even when the page is
    /// missing, so Update still times out and calls CancelLoadingDialog. The timer is not reset
    /// here.
    /// </summary>
    public virtual void CreateLoadingDialog() {
        UipSystemBlock uip = (G.UiMgr.GetUiPage(typeof(UipSystemBlock)) as UipSystemBlock);
        if (uip && !uip.IsVisible()) {
            uip.ShowModal();
        }
        mShowLoading = true;
    }

    /// <summary>
    /// Calls CreateLoadingDialog first so the page is visible, then sets its text; a second call
    /// while the block is shown only changes the text and keeps the running timer.
    /// </summary>
    public virtual void ShowLoadingDialog(String text) {
        CreateLoadingDialog();
        UipSystemBlock uip = (G.UiMgr.GetUiPage(typeof(UipSystemBlock)) as UipSystemBlock);
        if (uip) {
            uip.mContext.SetText(text);
        }
    }

    /// <summary>
    /// Clears mShowLoading, so Update stops counting until the next CreateLoadingDialog.
    /// </summary>
    public virtual void CancelLoadingDialog() {
        // Hides the page only if it is visible; the timer is zeroed either way.
        UipSystemBlock uip = (G.UiMgr.GetUiPage(typeof(UipSystemBlock)) as UipSystemBlock);
        if (uip && uip.IsVisible()) {
            uip.BeginHide();
        }
        mLoadingTimePass = 0;
        mShowLoading = false;
    }

    /// <summary>
    /// Replaces any pending dialog, then asks Java for an edit dialog with only the title and text;
    /// the reply arrives through OnEditChangeCallBack. A null request or a missing activity leaves
    /// the previous dialog stored.
    /// </summary>
    public virtual void CreateEditDialog(CallSysDialog callSD) {
        if (mJavaObject != null && callSD != null) {
            if (mCallSysDialog != null) {
                ClearDialog();
            }
            mCallSysDialog = callSD;
            mJavaObject.Call("ShowEditDialog", new object[] {
                callSD.mTitle, 
                callSD.mText});
        }
    }

    /// <summary>
    /// Uses the in-game page in mode 0; if the page is already visible the request is dropped, so
    /// only one such dialog shows at a time.
    /// </summary>
    public virtual void CreateSysDialog(CallSysDialog callSD) {
        UipSystemDialog uip = (G.UiMgr.GetUiPage(typeof(UipSystemDialog)) as UipSystemDialog);
        if (uip && !uip.IsVisible()) {
            uip.SetupDialog(callSD, 0);
        }
    }

    /// <summary>
    /// Alert and warning both use mode 1 and follow the same visibility rule as CreateSysDialog.
    /// </summary>
    public virtual void CreateAlertDialog(CallSysDialog callSD) {
        UipSystemDialog uip = (G.UiMgr.GetUiPage(typeof(UipSystemDialog)) as UipSystemDialog);
        if (uip && !uip.IsVisible()) {
            uip.SetupDialog(callSD, 1);
        }
    }

    public virtual void CreateWarningDialog(CallSysDialog callSD) {
        UipSystemDialog uip = (G.UiMgr.GetUiPage(typeof(UipSystemDialog)) as UipSystemDialog);
        if (uip && !uip.IsVisible()) {
            uip.SetupDialog(callSD, 1);
        }
    }

    public virtual void GetSimCardSubscriberId() {
        if (mJavaObject != null) {
            mJavaObject.Call("GetSimCardSubscriberId");
        }
    }

    /// <summary>
    /// The constructor leaves mItemList null, so callers fill it before this call; the chosen item
    /// comes back through OnSingleChoiceCallBack.
    /// </summary>
    public virtual void CreateSingleChoiceDialog(CallSysDialog callSD) {
        if (mJavaObject != null && callSD != null) {
            if (mCallSysDialog != null) {
                ClearDialog();
            }
            mCallSysDialog = callSD;
            mJavaObject.Call("ShowSingleChoiceDialog", new object[] {
                mCallSysDialog.mTitle, 
                mCallSysDialog.mItemList});
        }
    }

    /// <summary>
    /// The overloads chain down with position 2 and time 2000 as defaults, so CreateToast("hi")
    /// sends ("hi", 2000, 2).
    /// </summary>
    public virtual void CreateToast(String str) {
        CreateToast(str, 2);
    }

    public virtual void CreateToast(String str, int type) {
        CreateToast(str, type, 2000);
    }

    public virtual void CreateToast(String str, int type, int time) {
        // Null or empty text ends the call; the CallSysToast overload does not test the text
        // itself.
        if (string.IsNullOrEmpty(str)) {
            return;
        }
        CallSysToast toast = new CallSysToast();
        toast.mText = str;
        toast.mTimes = time;
        toast.mShowPos = type;
        CreateToast(toast);
    }

    public virtual void CreateToast(CallSysToast toast) {
        if (mJavaObject != null && toast != null) {
            mJavaObject.Call("ShowToast", new object[] {
                toast.mText, 
                toast.mTimes, 
                toast.mShowPos});
        }
    }

    /// <summary>
    /// Both overloads call the Java method Order, one with an int action and one with two strings.
    /// </summary>
    public virtual void OrderItem(int action) {
        if (mJavaObject != null) {
            mJavaObject.Call("Order", new object[] {
                action});
        }
    }

    public virtual void OrderItem(String code, String platformStr) {
        if (mJavaObject != null) {
            mJavaObject.Call("Order", new object[] {
                code, 
                platformStr});
        }
    }

    /// <summary>
    /// Dropping the reference makes later callbacks do nothing until a new edit or choice dialog is
    /// stored.
    /// </summary>
    public virtual void ClearDialog() {
        mCallSysDialog = null;
    }

    public virtual void OnEditChangeCallBack(String str) {
        if (mCallSysDialog != null && mCallSysDialog.mEditChangeCallBack != null && mCallSysDialog.mEditChangeCallBack(str)) {
            ClearDialog();
        }
    }

    /// <summary>
    /// The callback receives mObject; true clears the dialog, while false keeps it so the same
    /// callback can fire again on the next button report.
    /// </summary>
    public virtual void OnOKButtonCallBack() {
        if (mCallSysDialog != null && mCallSysDialog.mOKCallBack != null && mCallSysDialog.mOKCallBack(mCallSysDialog.mObject)) {
            ClearDialog();
        }
    }

    public virtual void OnCancelButtonCallBack() {
        if (mCallSysDialog != null && mCallSysDialog.mCancelCallBack != null && mCallSysDialog.mCancelCallBack(mCallSysDialog.mObject)) {
            ClearDialog();
        }
    }

    /// <summary>
    /// Passes the chosen item string and mObject, with the same rule that true clears the dialog.
    /// </summary>
    public virtual void OnSingleChoiceCallBack(String choice) {
        if (mCallSysDialog != null && mCallSysDialog.mSingleChoiceCallBack != null && mCallSysDialog.mSingleChoiceCallBack(choice, mCallSysDialog.mObject)) {
            ClearDialog();
        }
    }
}
