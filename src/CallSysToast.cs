/*
 * Toast request: text, display time (2000 by default) and position code.
 */
using System;


[Serializable]
	public class CallSysToast {
    public CallSysToast() {
        mText = string.Empty;
        mTimes = 2000;
        mShowPos = 2;
    }

    public String mText;

    public int mTimes;

    public int mShowPos;
}
