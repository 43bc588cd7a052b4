/*
 * A loading screen with a progress bar, loading text and a tip chosen for the current game mode.
 * StartShow takes the bar texture for a loading type from G.LoadingBgMgr, falls back to
 * mDefaultFill, and hides the bar when neither exists. It then resets progress and the dot counter
 * and shows the page. SetLoadBarValue moves the bar, Tick steps the dot counter, and HideFade
 * fades the page out before AnimCallBack hides it.
 */
using UnityEngine;

using Boo.Lang;

#pragma warning disable 219
#pragma warning disable 414
#region Define

public class UipLoadingScene : UiPage
{
	public UiProcessBar		mLoadBar;
	public UiBox			mLoadingText;
	public UiBox			mBox;
	public UiLabel			mLoadingTips;
	
	public Texture2D mDefaultDot;

	public Texture2D mDefaultFill;
	public UiOffset mDefaultFillPos;

    /// <summary>
    /// The dot counter cycles through 0..MAX_DOT_COUNT, stepping once every DOT_INV seconds.
    /// </summary>
    private readonly int MAX_DOT_COUNT = 3;
    private readonly float DOT_INV = 0.5f;
    private int mCurCount;
    private float mEscapedTime = 0f;
    private float mRotate;

    public UipLoadingScene()
    {
        mCurCount = MAX_DOT_COUNT;
    }

	public override void CreateChild() 
	{
		AddControl( mBox );
        AddControl(mLoadingTips);
	    AddControl(mLoadingText);
	}

	public override void Init()
	{
		// The bar works in percent, with values from 0 to 100.
		mLoadBar.SetMinValue( 0 ); 
		mLoadBar.SetMaxValue( 100 );
        mRotate = 0;
    }
    
    public override void OnShow()
    {
        // The tip depends on the current game-control mode, which CareerManager converts to a
        // match type.
        mLoadingTips.SetText(HelpTipsManager.Instance().GetLoadingTips(CareerManager.Instance().ChangeGCModeToMatchType((int)G.GameCtrlMgr.GetCurMode())));
    }
    
    public override void Tick(float deltaTime)
    {
        mEscapedTime += deltaTime;

        if (mEscapedTime >= DOT_INV)
        {
            // Any overshoot is dropped, not carried over: with 0.4 s ticks, the step comes at 0.8
            // s and the timer restarts at 0. Starting from 3, the count steps to 4 and wraps to 0,
            // so the cycle runs 3, 0, 1, 2, 3.
            mEscapedTime = 0;
            mCurCount++;
            if (mCurCount > MAX_DOT_COUNT) mCurCount = 0;
        }
    }

	protected override void DrawPage( UiRenderState renderState )
	{
        base.DrawPage(renderState);

        if (Event.current.type != EventType.Repaint)
            return;
    }

	public void SetLoadBarValue( int val )
	{
		// Calls are ignored while the bar is hidden, which is its state when no bar texture was
		// found.
		if ( mLoadBar.IsVisible() )
			mLoadBar.SetCurValue( ( uint ) val );
	}

	public void StartShow( int type )
	{
        UiBox bar = null;

        LoadingBgData curData = G.LoadingBgMgr.GetData(type);

        if (curData != null)
        {
            Texture2D loadBar = curData.GetBarTexture();
            if (loadBar == null)
            {
                mLoadBar.Hide();
            }
            else
            {
                // The bar and its fill box both take the texture's width and height, so the fill
                // is drawn at the texture's own size.
                Vector2 barPos = curData.GetBarPos();
                mLoadBar.SetPos((int)barPos.x, (int)barPos.y);
                mLoadBar.SetWidth(loadBar.width);
                mLoadBar.SetHeight(loadBar.height);

                bar = mLoadBar.GetFillBox();
                bar.SetWidth(loadBar.width);
                bar.SetHeight(loadBar.height);
                bar.SetTexture(loadBar);

                mLoadBar.Show();
            }
        }
        else
        {
            if (mDefaultFill != null)
            {
                mLoadBar.SetPos(mDefaultFillPos.x, mDefaultFillPos.y);
                mLoadBar.SetWidth(mDefaultFill.width);
                mLoadBar.SetHeight(mDefaultFill.height);

                bar = mLoadBar.GetFillBox();
                bar.SetWidth(mDefaultFill.width);
                bar.SetHeight(mDefaultFill.height);
                bar.SetTexture(mDefaultFill);

                mLoadBar.Show();
            }
            else
            {
                mLoadBar.Hide();
            }
        }
       	
		// Progress restarts at 0 on every show, whichever branch ran.
		mLoadBar.SetCurValue( 0 );
		
        mCurCount = MAX_DOT_COUNT;
        mEscapedTime = 0;
       	
		Show();
	}

	public void HideFade()
	{
		G.UipAnimMgr.AnimPageFadeOut( this, "HideFade", UiPageAnimationManager.EaseType.easeOutQuad );
	}

	public override void AnimCallBack( UiPageAnimationManager.AnimInfo animInfo )
	{
		if ( animInfo.mAnimName == "HideFade" )
		{
			Hide();
			
			SetAlpha( 1.0f );
		}
	}

	public override void Main() {}
}

#pragma warning restore 219
#pragma warning restore 414

#endregion
