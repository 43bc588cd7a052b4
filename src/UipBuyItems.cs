using UnityEngine;
using System;

/// <summary>
/// The modal buy dialog: title, text, the extra (billing) text, a picture for the kind of offer and
/// OK / cancel buttons that answer through the CallSysDialog callbacks, then close with the popup
/// animation.
/// </summary>
[Serializable]
public class UipBuyItems : UiDialogValteLin
{
	public UiBox mBg;
	public UiBox mTypeLogo;
	public UiBox mIapTip;
	public UiLabel mTitle;
	public UiLabel mText;
	public UiLabel mExText;
	public UiButton mOKButton;
	public UiLabel mOKText;
	public UiButton mCancelButton;
	public UiLabel mCancelText;
	/// <summary>The pictures by offer kind, the third CreateWindow argument.</summary>
	public Texture2D[] mTypeTextures;

	private CallSysDialog mCallDialogParam;

	public override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mTypeLogo);
		AddControl(mIapTip);
		AddControl(mTitle);
		AddControl(mText);
		AddControl(mExText);
		AddControl(mOKButton);
		AddControl(mOKText);
		AddControl(mCancelButton);
		AddControl(mCancelText);
	}

	/// <summary>
	/// Shows the offer. isIap marks an offer paid for through the billing SDK; type picks the
	/// picture (0 props, 1 coins, 2 maps, 4 a car, 6 an upgrade...).
	/// </summary>
	public virtual void CreateWindow(CallSysDialog call, bool isIap, int type)
	{
		if (call == null)
			return;
		mCallDialogParam = call;
		mTitle.SetText(call.mTitle);
		mText.SetText(call.mText);
		mExText.SetText(call.mExText);
		mOKText.SetText(call.mOKText);
		mCancelText.SetText(call.mCancelText);
		mIapTip.SetVisible(isIap);
		if (mTypeTextures != null && type >= 0 && type < mTypeTextures.Length && mTypeTextures[type])
		{
			mTypeLogo.SetTexture(mTypeTextures[type]);
			mTypeLogo.Show();
		}
		else
		{
			mTypeLogo.Hide();
		}
		ShowModal();
	}

	public override void OnShow()
	{
		UiPageAnimationManager.AnimInfo animInfo = G.UipAnimMgr.AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		animInfo.mDependsTime = false;
		animInfo = G.UipAnimMgr.AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
		animInfo.mDependsTime = false;
	}

	public override void OnHide()
	{
		mCallDialogParam = null;
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type != 0)
			return;
		if (button == mOKButton)
		{
			// A callback returning true is done with the offer, so a second click during the
			// fade-out does not call it again.
			if (mCallDialogParam != null && mCallDialogParam.mOKCallBack != null && mCallDialogParam.mOKCallBack(mCallDialogParam.mObject))
				mCallDialogParam = null;
			BeginHide();
		}
		else if (button == mCancelButton)
		{
			if (mCallDialogParam != null && mCallDialogParam.mCancelCallBack != null && mCallDialogParam.mCancelCallBack(mCallDialogParam.mObject))
				mCallDialogParam = null;
			BeginHide();
		}
	}

	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if (animInfo.mAnimName == "Hide")
		{
			Hide();
			SetAlpha(1.0f);
		}
	}

	private void BeginHide()
	{
		UiPageAnimationManager.AnimInfo animInfo = G.UipAnimMgr.AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
		animInfo.mDependsTime = false;
		animInfo = G.UipAnimMgr.AnimScalePopup(this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
		animInfo.mDependsTime = false;
	}

	public override void Main() {}
}
