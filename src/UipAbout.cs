/*
 * An about page with a title, a text label, a code label and a back button that hides the page.
 * Each show refills the code label from CheatManager.Instance().GetSMString(). FadePageOut starts
 * a fade named "Goto", and AnimCallBack ends it by hiding the page.
 */
using Boo.Lang;

#pragma warning disable 219
#pragma warning disable 414
#region Define

public class UipAbout : UiPage
{
	public override void CreateChild() 
	{
		AddControl(mTitle);
		AddControl(mText);
		AddControl(mSpCode);
		AddControl(mBack);
	}
	
	public UiLabel mText;
	
	public UiLabel mSpCode;
	
	public UiBox mTitle;
	
	public UiButton mBack;

    bool DoButtonAction(UiControl button)
    {
        if(button == mBack)
            Hide();

        return true;
    }
	
	public override void OnShow()
	{
		mSpCode.SetText(CheatManager.Instance().GetSMString());
	}

	public override void OnButtonClick( UiButton button, int type )
	{
        if (type == 0)
            DoButtonAction(button);
	}
	
	public override void AnimCallBack( UiPageAnimationManager.AnimInfo animInfo )
	{
		if ( animInfo.mAnimName == "Goto" )
		{
			Hide();
			
			// Restores full opacity after the fade so the page is visible when it is next shown.
			SetAlpha( 1.0f );
		}
	}
	
	void FadePageOut()
	{
		G.UipAnimMgr.AnimPageFadeOut( this, "Goto", UiPageAnimationManager.EaseType.easeOutQuad );
		
		// If the system page exists but is hidden, it is shown one z-order below this page so it
		// lies underneath while this one fades.
		UiPage page = G.UiMgr.GetUiPage( typeof( UipSystem ) );
		if ( page && page.IsVisible() == false )
		{
			page.Show();
			page.SetZOrder( GetZOrder() - 1 );
		}
	}

	public override void Main() {}
}

#pragma warning restore 219
#pragma warning restore 414

#endregion
