/*
 * Plays a fade-and-scale popup that closes itself. It becomes skippable by any touch after
 * mCanClickTime and starts hiding at mTotalTime. BeginHide only starts the fade-out; AnimCallBack
 * hides the page when the Hide animation ends and restores full alpha for the next show.
 */
using UnityEngine;
using System;

/**
 * @brief 	UI 层新手任务成功击后弹出的宝箱层.
 */

[Serializable]
public class UipPopChest : UiDialogValteLin
{
	public UiBox	mBox;
	public UiBox	mChest;
	public UiLabel	mLabel;
	public float 	mTotalTime		= 2f;	// 动画播放总时间（默认2秒）
	public	float 	mCanClickTime	= 1f;	// 可以点击的时间（默认1秒）
	
	private float 	mTimePass;
	private bool 	mCanClick;	// 是否可以点击
	private bool	mPlay 			= true;
    // 创建子窗口
    public override void CreateChild()
    { 
		AddControl( mBox);
		AddControl( mChest);
		AddControl( mLabel);
    }

	public override void OnShow()
	{
		// Reset on every show, so both timers start over.
		mTimePass	= 0f;
		mCanClick	= false;
		mPlay		= true;
		// 框（淡入，大小变化）
		UiPageAnimationManager.AnimInfo ai = null;
		ai = G.UipAnimMgr.AnimPageFadeIn( this, "Show", UiPageAnimationManager.EaseType.linear);
		ai = G.UipAnimMgr.AnimScalePopup( this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
		ai.mDependsTime = false;
	}
	
	public override void Tick(float deltaTime)
	{
		// 有点击的动作, 当经过了 mCanClickTime 秒, 之后可以点击跳过动画
		if( mPlay )
		{
			// Elapsed time grows by Time.fixedDeltaTime per Tick call rather than by deltaTime.
			// With Unity's default of 0.02, the click time of 1 is reached after 50 calls.
			mTimePass	+= Time.fixedDeltaTime;
			if( mTimePass >= mCanClickTime )		mCanClick	= true;
			if( mTimePass >= mTotalTime ) 			{	BeginHide();	mPlay = false;	}
			if( mCanClick && InputManager.Instance().IsAnyTouch() )
			{
				BeginHide();
				mPlay = false;
			}
		}
	}
	
	public override void AnimCallBack( UiPageAnimationManager.AnimInfo animInfo)
	{
		if( animInfo.mAnimName == "Hide" )
		{
			Hide();
			SetAlpha( 1f);
		}
	}
		
	void BeginHide(){
		// 框（淡出，大小变化）
		UiPageAnimationManager.AnimInfo ai = null;
		ai = G.UipAnimMgr.AnimPageFadeOut( this, "Hide", UiPageAnimationManager.EaseType.linear);
		ai.mDependsTime = false;
		ai = G.UipAnimMgr.AnimScalePopup( this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
		ai.mDependsTime = false;
	}
    public override void Main()
    {
    }
}
