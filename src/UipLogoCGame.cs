/*
 * A splash page that draws mLogo centred and runs a fade-in, hold and fade-out cycle from Tick.
 * OnShow resets it to FadeIn at alpha 0. Each phase advances mProcess from 0 to 1 and then hands
 * over to the next, ending in None.
 */
using UnityEngine;

using Boo.Lang;

#pragma warning disable 219
#pragma warning disable 414
#region Define

public class UipLogoCGame : UiPage
{
    public enum EState
    {
        None = 0, 
        FadeIn,
        Normal,
        FadeOut
    }

	public Texture2D mLogo;
    public UiSize mLogoSize;
    public float mLifeTime = 0;
    public float mFadeInTime = 0;
    public float mFadeOutTime = 0;

    private EState mState;
    private float mProcess = 0;

	public override void CreateChild() 
	{
        
	}

	public override void Init()
	{
        
    }

    public override void OnShow()
    {
        mState = EState.FadeIn;
        mProcess = 0;
        SetAlpha(0);
    }


	protected override void DrawPage( UiRenderState renderState )
	{
		base.DrawPage( renderState );

        if (renderState.GetCurEvent() != EventType.Repaint)
            return;

        if ( mLogo != null )
        {
	        Rect drawRect = new Rect();

            // The configured size is used only when both sides are non-zero; otherwise the
            // texture's own size is used.
            if (mLogoSize.width != 0 && mLogoSize.height != 0)
            {
                drawRect.width = mLogoSize.width;
                drawRect.height = mLogoSize.height;
            }
            else
            {
                drawRect.width = mLogo.width;
                drawRect.height = mLogo.height;
            }
	
	        // Centring: a 200-wide logo on an 800-wide page gets x = 300.
	        drawRect.x = ( GetWidth() - drawRect.width ) / 2;
	        drawRect.y = ( GetHeight() - drawRect.height ) / 2;
	
	        GUI.DrawTexture( drawRect, mLogo, ScaleMode.StretchToFill, true );
        }
    }
    
    public override void Tick(float deltaTime)
    {
        if (IsVisible() == false)
            return;

        float alpha;

        if (mState == EState.FadeIn)
        {
            // mFadeInTime acts as a rate, so the fade lasts 1/mFadeInTime seconds: a value of 2
            // gives 0.5 s. With the default of 0, mProcess never grows and the page stays at alpha
            // 0.
            mProcess += deltaTime * mFadeInTime;
            alpha = MathExf.EaseLinear(0, 1, mProcess);
            SetAlpha(alpha);

            if (mProcess >= 1.0f)
            {
                mState = EState.Normal;
                mProcess = 0;
            }
        }
        else if (mState == EState.Normal)
        {
            // The hold rate is mLifeTime minus both fade values: 4, 1 and 1 give a rate of 2,
            // which is a 0.5 s hold.
            mProcess += deltaTime * (mLifeTime - mFadeInTime - mFadeOutTime);
            SetAlpha(1);
            if (mProcess >= 1.0f)
            {
                mState = EState.FadeOut;
                mProcess = 0;
            }
        }
        else if (mState == EState.FadeOut)
        {
            mProcess += deltaTime * mFadeOutTime;
            alpha = MathExf.EaseLinear(1, 0, mProcess);
            SetAlpha(alpha);

            if (mProcess >= 1.0f)
            {
                // In None, no branch runs, so Tick changes nothing until OnShow restarts the
                // cycle.
                mState = EState.None;
                mProcess = 0;
            }
        }
    }
    
    public float GetLifeTime()
    {
        return mLifeTime;
    }

	public override void Main() {}
}

#pragma warning restore 219
#pragma warning restore 414

#endregion
