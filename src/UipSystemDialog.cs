/*
 * A system dialog that shows a title and text from a CallSysDialog, with either OK and Cancel or
 * OK only. SetupDialog stores the call and shows the dialog modally, and OnShow lays out the
 * buttons for mDialogType and plays the fade and popup. A button press runs the matching callback,
 * then BeginHide animates the dialog out. AnimCallBack then hides the page, and OnHide drops the
 * stored call.
 */
using Boo.Lang;

#pragma warning disable 219
#pragma warning disable 414
#region Define

public partial class UipSystemDialog : UiDialogValteLin
{
	[System.Serializable]
	public class OKCANCEL_STYLE
	{
		public UiOffset	mOKPos;
		
		public UiOffset	mCancelPos;
	}
	
	[System.Serializable]
	public class OK_STYLE
	{
		public UiOffset	mOKPos;
	}

    public UiBox mBg;
	
	public UiLabel		  	mTitle;
	
	public UiBox			mLine;
	public UiBox			mLine2;
	
	public UiLabel			mText;

	public UiBoxButton		mOKButton;
	
	public UiBoxButton		mCancelButton;
	
	public OKCANCEL_STYLE	mOKCancelStyle;
	public OK_STYLE			mOKStyle;
	
	public SystemDialogType	mDialogType = SystemDialogType.OKCANCEL;
	private CallSysDialog	mCallDialogParam;

	public override void CreateChild() 
	{
        AddControl( mBg );

		AddControl( mLine );
		AddControl( mLine2 );
		AddControl( mTitle );
		AddControl( mText );
		AddControl( mOKButton );
		AddControl( mCancelButton );
	}
	
	public void SetupDialog( CallSysDialog call, int showType )
	{
		// A null call leaves the dialog hidden and the previous setup unchanged.
		if ( call == null )
			return;
		
		// The int is cast straight to SystemDialogType; a value outside the handled cases makes
		// OnShow hide the dialog at once.
		mDialogType = ( SystemDialogType )showType;

		mTitle.SetText( call.mTitle );
		
		mText.SetText( call.mText );
		
		mCallDialogParam = call;
		
		ShowModal();
	}

	public override void OnHide()
	{
		// The call is cleared on every hide, so no callback from an earlier dialog can run later.
		mCallDialogParam = null;
	}

    public override void OnShow()
    {
		switch( mDialogType )
		{
			default:	
			{
				// Unknown types close the dialog immediately and skip the show animation.
				Hide();
				return;
			}

			case SystemDialogType.OKCANCEL:
			{
				SetupOKCancelStyle();
			}
			break;
			
			case SystemDialogType.OK:
			{
				SetupOKStyle();
			}
			break;
		}
	
		UiPageAnimationManager.AnimInfo animInfo = null;
		
		animInfo = G.UipAnimMgr.AnimPageFadeIn( this, "Show", UiPageAnimationManager.EaseType.linear );
		animInfo.mDependsTime = false;

		animInfo = G.UipAnimMgr.AnimScalePopup( this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f );
		animInfo.mDependsTime = false;
    }
    
    public override void OnButtonClick( UiButton button, int type )
    {
        if (type == 0)
            DoButtonAction(button);
    }

    bool DoButtonAction(UiControl button)
    {
		if ( button == mCancelButton )
		{
			DoCancelButton();
			
			// The dialog hides after a press whatever the callback returns.
			BeginHide();
		}
		else if ( button == mOKButton )
		{
			DoOKButton();
			
			BeginHide();
		}
		
		return true;
    }
	
	void DoOKButton()
	{
		// Each part of the condition guards the next; a true result from the callback clears the
		// stored call, while a false one keeps it until OnHide.
		if( mCallDialogParam != null && mCallDialogParam.mOKCallBack != null && mCallDialogParam.mOKCallBack( mCallDialogParam.mObject ) ) 
			mCallDialogParam = null;
	}
	
	void DoCancelButton()
	{
		if( mCallDialogParam != null && mCallDialogParam.mCancelCallBack != null && mCallDialogParam.mCancelCallBack( mCallDialogParam.mObject ) ) 
			mCallDialogParam = null;
	}

	void SetupOKCancelStyle()
	{
		mOKButton.Show();
		mCancelButton.Show();
		
		mOKButton.SetPos( mOKCancelStyle.mOKPos.x, mOKCancelStyle.mOKPos.y );
		mCancelButton.SetPos( mOKCancelStyle.mCancelPos.x, mOKCancelStyle.mCancelPos.y );
	}

	void SetupOKStyle()
	{
		mOKButton.Show();
		// Cancel is hidden in this style, and only OK is positioned.
		mCancelButton.Hide();
		
		mOKButton.SetPos( mOKStyle.mOKPos.x, mOKStyle.mOKPos.y );
	}

	public override void AnimCallBack( UiPageAnimationManager.AnimInfo animInfo )
	{
		if ( animInfo.mAnimName == "Hide" )
		{
			Hide();
			
			SetAlpha( 1.0f );
		}
	}

	void BeginHide()
	{
		UiPageAnimationManager.AnimInfo animInfo = null;
		
		animInfo = G.UipAnimMgr.AnimPageFadeOut( this, "Hide", UiPageAnimationManager.EaseType.linear );
		animInfo.mDependsTime = false;
		
		animInfo = G.UipAnimMgr.AnimScalePopup( this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f );
		animInfo.mDependsTime = false;
	}

	public override void Main() {}
}

#pragma warning restore 219
#pragma warning restore 414

#endregion
