/*
 * Shows a modal confirmation for a pending purchase order that arrives inside a CallSysDialog, and
 * picks its message from the order type. On OK it queues all orders, and on cancel it settles the
 * bill. SetupDialog must run first, because it stores the request in mCSD and both button handlers
 * read it back. Showing and hiding run through the page animation manager, and the real Hide
 * happens only when the "Hide" animation reports back in AnimCallBack.
 */
using System;
using UnityEngine;

[Serializable]
public class UipPurchaseConfirm : UiDialogValteLin
{
	public UiBox mBg;

	public UiLabel mContext;

	public UiBox mLine;

	public UiBox mLine2;

	public UiButton mCancel;

	public UiBoxButton mOK;

	/// <summary>
	/// Request passed to SetupDialog; its mObject must be an OrderUnit for either button to do
	/// anything.
	/// </summary>
	private CallSysDialog mCSD;

	public override void CreateChild()
	{
		((UiPage)this).AddControl((UiControl)(object)mBg);
		((UiPage)this).AddControl((UiControl)(object)mLine);
		((UiPage)this).AddControl((UiControl)(object)mLine2);
		((UiPage)this).AddControl((UiControl)(object)mContext);
		((UiPage)this).AddControl((UiControl)(object)mCancel);
		((UiPage)this).AddControl((UiControl)(object)mOK);
	}

	public void SetupDialog(CallSysDialog call)
	{
		if (call == null)
		{
			return;
		}
		mCSD = call;
		OrderUnit orderUnit = mCSD.mObject as OrderUnit;
		// A payload of any other type hides the dialog instead of displaying it.
		if (orderUnit == null)
		{
			((UiDialogValteLin)this).Hide();
			return;
		}
		string text = null;
		switch (orderUnit.mOrderType)
		{
		case 28601:
			text = GameMessageManager.Instance().GetString(1128);
			break;
		case 28602:
			text = GameMessageManager.Instance().GetString(1129);
			break;
		// Seven consecutive order types share one message; any type not listed here falls to the
		// default text.
		case 38609:
		case 38610:
		case 38611:
		case 38612:
		case 38613:
		case 38614:
		case 38615:
			text = GameMessageManager.Instance().GetString(1130);
			break;
		default:
			text = GameMessageManager.Instance().GetString(1131);
			break;
		}
		mContext.SetText(text);
		((UiDialogValteLin)this).ShowModal();
	}

	public override void OnShow()
	{
		UiPageAnimationManager.AnimInfo animInfo = null;
		animInfo = G.UipAnimMgr.AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		animInfo.mDependsTime = false;
		animInfo = G.UipAnimMgr.AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
		animInfo.mDependsTime = false;
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		UipPurchaseConfirm uipPurchaseConfirm = this;
		if (type == 0)
		{
			uipPurchaseConfirm.DoButtonAction(button);
		}
	}

	private bool DoButtonAction(UiControl button)
	{
		UipPurchaseConfirm uipPurchaseConfirm = this;
		checked
		{
			// The clicked control is matched by reference against this page's own buttons; any
			// other control does nothing, and true is returned either way.
			if (button == uipPurchaseConfirm.mCancel)
			{
				uipPurchaseConfirm.DoCancelButton();
				uipPurchaseConfirm.BeginHide();
			}
			else if (button == uipPurchaseConfirm.mOK)
			{
				uipPurchaseConfirm.DoOKButton();
				uipPurchaseConfirm.BeginHide();
			}
			return true;
		}
	}

	private void DoOKButton()
	{
		UipPurchaseConfirm uipPurchaseConfirm = this;
		if (mCSD != null)
		{
			OrderUnit orderUnit = mCSD.mObject as OrderUnit;
			if (orderUnit == null)
			{
				((UiDialogValteLin)this).Hide();
				return;
			}
			// The purchase page is brought up modally, if it exists and is hidden, before the
			// queued orders are placed.
			UipPurchase uipPurchase = (UipPurchase)(object)G.UiMgr.GetUiPage(typeof(UipPurchase));
			if ((bool)uipPurchase && !((UiPage)uipPurchase).IsVisible())
			{
				((UiDialogValteLin)uipPurchase).ShowModal();
			}
			PurchaseManager.Instance().OrderAllQueue();
			uipPurchaseConfirm.BeginHide();
		}
	}

	private void DoCancelButton()
	{
		UipPurchaseConfirm uipPurchaseConfirm = this;
		if (mCSD != null)
		{
			OrderUnit orderUnit = mCSD.mObject as OrderUnit;
			if (orderUnit == null)
			{
				((UiDialogValteLin)this).Hide();
				return;
			}
			// Cancel settles the bill with a string built from the unit code, an "@" separator and
			// a fixed literal, so code "A1" gives "A1@" followed by that literal.
			PurchaseManager.Instance().ProcessBill(orderUnit.mUnit.mCode + "@" + "00000000000000000000");
			uipPurchaseConfirm.BeginHide();
		}
	}

	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		// Only the end of the "Hide" animation leads to a real Hide; alpha is reset to 1 so the
		// fade-out does not leave the page transparent for its next ShowModal.
		if (animInfo.mAnimName == "Hide")
		{
			((UiDialogValteLin)this).Hide();
			((UiPage)this).SetAlpha(1f);
		}
	}

	private void BeginHide()
	{
		UiPageAnimationManager.AnimInfo animInfo = null;
		// Fade and scale both run under the name "Hide", with the scale arguments swapped from
		// OnShow, so AnimCallBack can recognise when hiding has finished.
		animInfo = G.UipAnimMgr.AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
		animInfo.mDependsTime = false;
		animInfo = G.UipAnimMgr.AnimScalePopup(this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
		animInfo.mDependsTime = false;
	}

	public override void Main()
	{
	}
}
