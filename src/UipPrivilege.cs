/*
 * Modal privilege offer dialog. SetupDialog copies only the title and text from a CallSysDialog,
 * picks the OK button texture by whether a first purchase is still available, then shows the page
 * modally. Cancel just fades out; any other button orders item 38613 when a first purchase is
 * available and fades out in either case. AnimCallBack hides the page once the Hide animation
 * finishes and sets alpha back to 1.
 */
using UnityEngine;
using System.Collections.Generic;				// 引用 List 的命名空间
using System;

/** 
 * @brief 特权借口界面.
 */
 [Serializable]
public class UipPrivilege : UiDialogValteLin
{
	public UiBox			mBg;
	public UiLabel			mTitle;
	public UiLabel			mContext;
	public UiBox			mLine;
	public UiBox			mLine2;
	public UiBoxButton		mBtnOK;
	public UiButton			mBtnCancel;
	
	public Texture2D		mOKTexture;
	public Texture2D 		mPurchaseTexture;
	
    public UipPrivilege()
    {
    }

    public override void CreateChild()
    {
		AddControl ( mBg );
		AddControl ( mLine );
		AddControl ( mLine2 );
		AddControl ( mTitle );
		AddControl ( mContext );
		
		AddControl ( mBtnCancel );
		AddControl ( mBtnOK );
	}
	
	public void SetupDialog(CallSysDialog csd)
	{
		// A null dialog leaves the page unshown.
		if (csd == null)
			return;
		
		mTitle.SetText(csd.mTitle);
		mContext.SetText(csd.mText);
		
		if (WalletManager.Instance().CanFristPurchase())
		{
			// The same CanFristPurchase test decides in PurchasePrivilege whether OK orders
			// anything, so this texture matches what OK will do.
			mBtnOK.mBox.SetTexture(mPurchaseTexture);
		}
		else
		{
			mBtnOK.mBox.SetTexture(mOKTexture);
		}
		
		ShowModal();
	}

	public override void OnShow()
	{
		// 框（淡入，大小变化）
		UiPageAnimationManager.AnimInfo ai = null;
		ai = G.UipAnimMgr.AnimPageFadeIn( this, "Show", UiPageAnimationManager.EaseType.linear);
		ai = G.UipAnimMgr.AnimScalePopup( this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
		ai.mDependsTime = false;
	}

	public override void AnimCallBack( UiPageAnimationManager.AnimInfo animInfo)
	{
		if( animInfo.mAnimName == "Hide" )
		{
			Hide();
			SetAlpha( 1f);
		}
	}

    public override void OnButtonClick(UiButton button, int type)
    {
        if (type == 0)
            DoButtonAction(button);
    }
	
	/// <summary>
	/// Every button other than mBtnCancel counts as OK.
	/// </summary>
	private void DoButtonAction(UiButton button)
    {
		if( button == mBtnCancel )
		{
			BeginHide();
			return;
		}
        else
        {
			PurchasePrivilege();
        }
	}
	
	private void PurchasePrivilege()
	{
		// 特权购买
		if (WalletManager.Instance().CanFristPurchase())
		{
		 	PurchaseManager.Instance().OrderItem( 38613);
		}
		
		BeginHide();
	}
		
	void BeginHide()
	{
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
