/*
 * A modal message dialog whose button set is fixed by mStyle when its children are created: OK,
 * OK/Cancel, Yes/No or Yes/No/Cancel, each placed from its style's offsets. ShowMsg stores the
 * text, message id, user data and callback, then shows the dialog modally. A type-0 click on one
 * of the buttons is mapped to EMsgDlgBtn and passed to the callback, whose result decides whether
 * G.UiMgr closes the dialog.
 */
using Boo.Lang;

#pragma warning disable 219
#pragma warning disable 414
#region Define

public class UipMsgDialog : UiDialogValteLin
{
    // OK 
    [System.Serializable]
	public class Style_OK
	{
		public UiOffset	mPos_OK;
	}
	
    // OKCANCEL
    [System.Serializable]
	public class Style_OKCANCEL
	{
		public UiOffset	mPos_OK;
        public UiOffset mPos_CANCEL;
	}
	
	// YESNO
	[System.Serializable]
    public class Style_YESNO
    {
        public UiOffset mPos_YES;
        public UiOffset mPos_NO;
    }
	
	// YESNOCANCEL
    [System.Serializable]
	public class Style_YESNOCANCEL
	{
        public UiOffset mPos_YES;
        public UiOffset mPos_NO;
        public UiOffset mPos_CANCEL;
	}

    public Style_OK mStyle_OK;
    public Style_OKCANCEL mStyle_OKCANCEL;
    public Style_YESNO mStyle_YESNO;
    public Style_YESNOCANCEL mStyle_YESNOCANCEL; 

    public UiButton mOkButton;
    public UiButton mCancclButton;
    public UiButton mYesButton;
    public UiButton mNoButton;

    public UiBox mLogo;
    public UiLabel mText;

    private EMsgDlg mStyle = EMsgDlg.OK;
    private int mMsgId = 0;
    private object mUserData;
    private IUipMsgDlgCallback mCallback;

	public override void CreateChild() 
	{
        // Only a style set through InitStyleBeforeCreate, before this runs, decides the layout;
        // setting mStyle later in ShowMsg does not re-add buttons.
        if (mStyle == EMsgDlg.OK)
        {
            // Buttons outside the chosen style are set to null so that a click can never map to
            // them.
            mCancclButton = null;
            mYesButton = null;
            mNoButton = null;

            AddControl(mOkButton);
            mOkButton.SetPos(mStyle_OK.mPos_OK);
        }
        else if (mStyle == EMsgDlg.OKCANCEL)
        {
            mYesButton = null;
            mNoButton = null;

            AddControl(mOkButton);
            AddControl(mCancclButton);
            mOkButton.SetPos(mStyle_OKCANCEL.mPos_OK);
            mCancclButton.SetPos(mStyle_OKCANCEL.mPos_CANCEL);
        }
        else if (mStyle == EMsgDlg.YESNO)
        {
            mOkButton = null;
            mCancclButton = null;

            AddControl(mYesButton);
            AddControl(mNoButton);
            mYesButton.SetPos(mStyle_YESNO.mPos_YES);
            mNoButton.SetPos(mStyle_YESNO.mPos_NO);
        }
        else if (mStyle == EMsgDlg.YESNOCANCEL)
        {
            // In this style Yes, No and Cancel all stay, and only OK is dropped.
            mOkButton = null;
            AddControl(mYesButton);
            AddControl(mNoButton);
            AddControl(mCancclButton);
            mYesButton.SetPos(mStyle_YESNOCANCEL.mPos_YES);
            mNoButton.SetPos(mStyle_YESNOCANCEL.mPos_NO);
            mCancclButton.SetPos(mStyle_YESNOCANCEL.mPos_CANCEL);
        }

        AddControl(mLogo);
	    AddControl(mText);
	}

    protected override void OnPageDestroy()
    {
    }

    public void InitStyleBeforeCreate(EMsgDlg style)
    {
        mStyle = style;
    }

	public void ShowMsg( IUipMsgDlgCallback callback, string text, EMsgDlg style )
	{
        // The short form passes message id 0 and no user data.
        ShowMsg(callback, text, 0, style, null);
	}

    public void ShowMsg(IUipMsgDlgCallback callback, string text, int msgId, EMsgDlg style, object userData)
    {
        mText.SetText(text);
        mMsgId = msgId;
        mUserData = userData;
        mCallback = callback;
        mStyle = style; 
        ShowModal();
    }

    public override void OnButtonClick(UiButton button, int type)
    {
        if (type != 0) 
            return;

        // This check matters because the dropped button fields are null; without it, a null button
        // would equal them and be reported as a press.
        if (button == null)
        {
            return;
        }

        if (button == mOkButton || button == mYesButton || button == mNoButton || button == mCancclButton)
        {
            int iBtn = 0;
            if (button == mOkButton) iBtn = (int)EMsgDlgBtn.OK;
            else if (button == mYesButton) iBtn = (int)EMsgDlgBtn.YES;
            else if (button == mNoButton) iBtn = (int)EMsgDlgBtn.NO;
            else if (button == mCancclButton) iBtn = (int)EMsgDlgBtn.CANCEL;

            // With no callback set, any of the buttons closes the dialog.
            if (mCallback != null)
            {
                // A true result closes the dialog; false keeps it open.
                if (mCallback.OnMsgDlgCallback(this, mMsgId, (EMsgDlgBtn)iBtn, mUserData))
                {
                    G.UiMgr.CloseMsgDlg(this);
                }
            }
            else
                G.UiMgr.CloseMsgDlg(this);
        }
    }

	public override void Main() {}
}

#pragma warning restore 219
#pragma warning restore 414

#endregion
