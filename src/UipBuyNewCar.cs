/*
 * A confirmation dialog for buying a car. It registers its gift boxes, labels and two buttons as
 * children, and fades and scales itself in when shown. Either button starts a fade-out and
 * scale-down tagged "Hide". The page is only really hidden once the animation manager reports that
 * "Hide" animation in AnimCallBack.
 */
using UnityEngine;

[System.Serializable]
public class UipBuyNewCar : UiDialogValteLin 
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
		UiPageAnimationManager.AnimInfo info = null;		
		info = G.UipAnimMgr.AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);		
		info.mDependsTime = false;
		info = G.UipAnimMgr.AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad,
						80, 60, 30, 30, 0.2f, 0.2f);
		info.mDependsTime = false;
		
		// The third gift label follows CheatManager's animation flag, and the flag is checked
		// again on every show.
		mGiftLabel3.SetVisible(CheatManager.Instance().IsNeedShowAnim());
	}
	
	public override void OnButtonClick(UiButton button, int type)
	{
		if (type == 0)
		{
			//do button action
			if (mCancelBtn == button)
				BeginHide();
			else if (mPurchaseBtn == button)
			{
				BeginHide();
				
				// The order is placed as soon as the hide animation starts, while the dialog is
				// still fading.
				PlayerInfoManager.Instance().OrderCarBag(true);
			}
		}
	}
	
	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if (animInfo.mAnimName == "Hide")
		{
			Hide();
			// The fade-out leaves the page faded, so alpha is restored to 1 once it is hidden.
			SetAlpha(1.0f);
		}
	}
	
	private void BeginHide()
	{
		UiPageAnimationManager.AnimInfo info = null;		
		info = G.UipAnimMgr.AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);		
		info.mDependsTime = false;
		// The scale values run in the reverse order from OnShow (30,30 to 80,60). The "Hide" name
		// is the one AnimCallBack matches.
		info = G.UipAnimMgr.AnimScalePopup(this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad,
						30, 30, 80, 60, 0.2f, 0.2f);
		info.mDependsTime = false;
	}
}
//End of class UipBuyNewCar
