/*
 * Item bag offer dialog. OnShow fades and scales it in, the cancel and purchase buttons start a
 * fade-and-shrink hide, and AnimCallBack finishes the hide when the "Hide" animation ends.
 * Purchase orders the item bag through PlayerInfoManager. Cancel, during a game that allows going
 * back, returns the item that was waiting to be bought.
 */
using UnityEngine;

[System.Serializable]
public class UipItemBag : UiDialogValteLin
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
		UiPageAnimationManager.AnimInfo aniinfo = null;
		aniinfo = G.UipAnimMgr.AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		aniinfo.mDependsTime = false;			
		 aniinfo = G.UipAnimMgr.AnimScalePopup(this,"Show", UiPageAnimationManager.EaseType.easeInQuad,UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f );
		aniinfo.mDependsTime = false;

		// mGiftLabel3 is visible only when CheatManager asks for it.
		mGiftLabel3.SetVisible(CheatManager.Instance().IsNeedShowAnim());
		
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if(type == (int)EUI_EVENT_CALLBACK.ON_PUSHED)
			if( mCancelBtn == button)
			{
				// Applies only while a game mode is active and going back is allowed.
				if(G.GameCtrlMgr.GetCurMode() != EGameCtrlMode.NotPlaying  && G.GameCtrlMgr.IsCanBack())
					PlayerInfoManager.Instance().PopBuyProp(PlayerInfoManager.Instance().GetToBuyItem());
				
				BeginHide();
			}
			else if( mPurchaseBtn == button)
			{
				// The hide animation starts first, then the bag is ordered.
				BeginHide();
				PlayerInfoManager.Instance().OrderItemBag(true);
			}
	}
	
	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if(animInfo.mAnimName == "Hide")
		{
			Hide();
			// The page hides after the fade-out, and alpha goes back to 1 so it is not left faded.
			SetAlpha(1);
		}
	}
	
	private void BeginHide()
	{
		UiPageAnimationManager.AnimInfo aniinfo = null;
		aniinfo = G.UipAnimMgr.AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
		aniinfo.mDependsTime = false;			
		// The scale values run in reverse of the show popup, from 30,30 back to 80,60.
		aniinfo = G.UipAnimMgr.AnimScalePopup(this,"Hide", UiPageAnimationManager.EaseType.easeInQuad,UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f );
		aniinfo.mDependsTime = false;
	}


	public override void Main(){}	
}
