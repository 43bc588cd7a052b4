/*
 * Carries one dialog request's texts, choice list, payload and callbacks; SystemCaller keeps it
 * and drops it once a callback returns true.
 */
using System;


[Serializable]
	public class CallSysDialog {
    /// <summary>
    /// Every text except mExText gets a non-empty default, while mItemList stays null.
    /// </summary>
    public CallSysDialog() {
        mTitle = "你好";
        mText = "坑";
        mOKText = "好的";
        mCancelText = "不是";
        mExText = string.Empty;
    }

    public String mTitle;

    public String mText;

    public String[] mItemList;

    public String mOKText;

    public String mCancelText;

    public String mExText;

    public Object mExOperatorType;

    public Object mObject;

    public Func<object, bool> mOKCallBack;

    public Func<object, bool> mCancelCallBack;

    public Func<string, object, bool> mSingleChoiceCallBack;

    public Func<string, bool> mEditChangeCallBack;
}
