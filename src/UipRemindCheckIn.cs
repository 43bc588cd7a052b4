/*
 * Modal reminder dialog filled from a CallSysDialog. SetupDialog copies its title and text, keeps
 * the object and shows the page modally, with a fade-and-scale animation on show. The OK button
 * runs the stored callback with the stored object and then starts the hide animation, and
 * AnimCallBack performs the actual Hide when that animation ends. Hiding forgets the stored
 * CallSysDialog.
 */
using UnityEngine;

[System.Serializable]
public class UipRemindCheckIn : UiDialogValteLin
{	
	
	public UiBox mBg;
	public UiLabel mTitle;
	public UiBox mLine;
	public UiBox mLine2;
	public UiLabel mText;
	public UiBoxButton mOKButton;


	private CallSysDialog mCallDialogParam = null;
	
	public override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mLine);
		AddControl(mLine2);

		AddControl(mTitle);
		AddControl(mText);
		AddControl(mOKButton);


	}
	
	public void SetupDialog(CallSysDialog call)
	{
		// A null call leaves the dialog unshown and any earlier call in place.
		if(call == null) return;
		mTitle.SetText(call.mTitle);
		mText.SetText(call.mText);
		mCallDialogParam = call;
		ShowModal();
	}

	public override void OnHide()
	{
		mCallDialogParam = null;
	}
	
	public override void OnShow()
	{
		UiPageAnimationManager.AnimInfo aniinfo = null;
		aniinfo = G.UipAnimMgr.AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
		aniinfo.mDependsTime = false;			
		aniinfo = G.UipAnimMgr.AnimScalePopup(this,"Show", UiPageAnimationManager.EaseType.easeInQuad,UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f );
		aniinfo.mDependsTime = false;
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if(type == (int)EUI_EVENT_CALLBACK.ON_PUSHED)	
			DoButtonAction(button);		
	}	
	
	private bool DoButtonAction(UiControl button)
	{	
		if(button == mOKButton)
		{
			DoOKButton();
			BeginHide();
			
		}
		
		// Returns true whatever was clicked.
		return true;
	}
	
	private void DoOKButton()
	{
		// Runs the callback only when one is set; a true result clears the stored call at once,
		// and a false one keeps it until OnHide.
		if(mCallDialogParam != null && mCallDialogParam.mOKCallBack != null)
		if(mCallDialogParam.mOKCallBack(mCallDialogParam.mObject))
			mCallDialogParam = null;
	}

	public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
		if(animInfo.mAnimName == "Hide")
		{
			Hide();
			// Restores alpha so the hidden dialog is not left faded.
			SetAlpha(1);
		}
	}
	
	private void BeginHide()
	{
		UiPageAnimationManager.AnimInfo aniinfo = null;
		aniinfo = G.UipAnimMgr.AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
		aniinfo.mDependsTime = false;			
		aniinfo = G.UipAnimMgr.AnimScalePopup(this,"Hide", UiPageAnimationManager.EaseType.easeInQuad,UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f );
		aniinfo.mDependsTime = false;
	}
	
	public override void Main(){}
	
}
