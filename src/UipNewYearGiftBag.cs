/*
 * Gift bag offer dialog with the same fade-and-scale show and hide as the item bag. Cancel only
 * closes it, while purchase closes it and orders a fixed item from PurchaseManager. The actual
 * Hide happens in AnimCallBack once the "Hide" animation finishes.
 */
using UnityEngine;

[System.Serializable]
public class UipNewYearGiftBag : UiDialogValteLin
{
	public UiBox mGiftBg;
	public UiBox mLine;
	public UiBox mLine2;
	public UiBox mGiftBg2;
	public UiBox mGiftBg3;
	public UiBox mGiftBg4;
	public UiLabel mGiftLabel;
	public UiLabel mGiftLabel2;
	public UiLabel mGiftLabel3;
	public UiLabel mGiftLabel4;
	public UiLabel mGiftLabel5;
	public UiButton mCancelBtn;
	public UiBoxButton mPurchaseBtn;

	public override void CreateChild()
	{
		AddControl(mGiftBg);
		AddControl(mLine);
		AddControl(mLine2);
		AddControl(mGiftBg2);
		AddControl(mGiftBg3);
		AddControl(mGiftBg4);
		AddControl(mGiftLabel);
		AddControl(mGiftLabel2);
		AddControl(mGiftLabel3);
		AddControl(mGiftLabel4);
		AddControl(mGiftLabel5);
		AddControl(mCancelBtn);
		AddControl(mPurchaseBtn);
	}


	public override void OnShow()
	{
		// Unlike in BeginHide, these show animations keep their default mDependsTime.
		G.UipAnimMgr.AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		G.UipAnimMgr.AnimScalePopup(this,"Show", UiPageAnimationManager.EaseType.easeInQuad,UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f );
		
		// mGiftLabel3 is shown only when CheatManager asks for it.
		mGiftLabel3.SetVisible(CheatManager.Instance().IsNeedShowAnim());
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if(type == (int)EUI_EVENT_CALLBACK.ON_PUSHED)
			if( mCancelBtn == button)
			{
				BeginHide();
			}
			else if(mPurchaseBtn == button)
			{
				BeginHide();
				// The item id is fixed in code; nothing on the page selects it.
				PurchaseManager.Instance().OrderItem(38610);
			}
	}
	
	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if(animInfo.mAnimName == "Hide")
		{
			Hide();
			// Resets alpha so the hidden page is not left at the faded-out value.
			SetAlpha(1);
		}
	}
	
	private void BeginHide()
	{
		UiPageAnimationManager.AnimInfo aniinfo = null;
		aniinfo = G.UipAnimMgr.AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
		aniinfo.mDependsTime = false;			
		// Reverse of the show popup sizes, from 30,30 to 80,60.
		aniinfo = G.UipAnimMgr.AnimScalePopup(this,"Hide", UiPageAnimationManager.EaseType.easeInQuad,UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f );
		aniinfo.mDependsTime = false;
	}


	public override void Main(){}	
}
