/*
 * A modal blocking panel with a background, two lines, a title, a context label and a loading
 * image. OnShow fades and scales it in and resets the loading image's rotation. BeginHide runs the
 * reverse animations under "Hide", and AnimCallBack hides the page when they finish.
 */
using Boo.Lang;

#pragma warning disable 219
#pragma warning disable 414
#region Define

public class UipSystemBlock : UiDialogValteLin
{
	public UiBox	mBg;
	
	public UiBox	mLoading;

	public UiBox	mLine;
	public UiBox	mLine2;

	public UiLabel	mTitle;
	public UiLabel	mContext;

	public override void CreateChild() 
	{
		AddControl( mBg );
		
		AddControl( mLoading );
		
		AddControl( mLine );
		AddControl( mLine2 );
		
		AddControl( mTitle );
		AddControl( mContext );
	}
	
	public override void Tick( float deltaTime )
	{
		// Copies the label's _Alpha into its text colour on every tick, so the text follows the
		// label's alpha.
		mContext._textColor.a = mContext._Alpha;
	}
	
	public override void OnShow()
	{
		UiPageAnimationManager.AnimInfo animInfo = null;
		
		animInfo = G.UipAnimMgr.AnimPageFadeIn( this, "Show", UiPageAnimationManager.EaseType.linear );
		animInfo.mDependsTime = false;
		
		animInfo = G.UipAnimMgr.AnimScalePopup( this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f );
		animInfo.mDependsTime = false;
		
        mLoading._AutoRotate.Reset();
    }

	public override void AnimCallBack( UiPageAnimationManager.AnimInfo animInfo )
	{
		if ( animInfo.mAnimName == "Hide" )
		{
			Hide();
			
			// Restores full alpha after the fade so the page is not left transparent.
			SetAlpha( 1.0f );
		}
	}

	public void BeginHide()
	{
		UiPageAnimationManager.AnimInfo animInfo = null;
		
		animInfo = G.UipAnimMgr.AnimPageFadeOut( this, "Hide", UiPageAnimationManager.EaseType.linear );
		animInfo.mDependsTime = false;
		
		// This is the same popup as in OnShow with the two size pairs swapped, so it plays that
		// popup in reverse.
		animInfo = G.UipAnimMgr.AnimScalePopup( this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f );
		animInfo.mDependsTime = false;
	}
	
	public override void Main() {}
}

#pragma warning restore 219
#pragma warning restore 414

#endregion
