/*
 * Pause overlay: a full-screen black button that resumes the game by setting Time.timeScale back
 * to 1, but only when tapped after a short lockout.
 */
using UnityEngine;

[System.Serializable]
public class UipGamePause : UiDialogValteLin
{
	public UiButton mBgBox;
	public UiLabel mPause;

	public float mTotalTime = 1.0f;
	private float mTimePass;
	private bool mCanClick;

	public override void CreateChild()
	{
		AddControl(mBgBox);
		AddControl(mPause);
	}

	public override void OnShow()
	{
		mBgBox.SetTextureNormal(G.UiMgr.GetBlackTexture());
		mBgBox.SetTexturePressed(G.UiMgr.GetBlackTexture());

		mCanClick = false;

		mTimePass = 0;
	}

	public override void Tick(float deltaTime)
	{
		// Ignores deltaTime and adds the fixed physics step; with a 0.02 step and mTotalTime 1,
		// clicks unlock after 50 ticks.
		mTimePass += Time.fixedDeltaTime;

		if(mTimePass >= mTotalTime)
			mCanClick = true;
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if(type == (int)EUI_EVENT_CALLBACK.ON_PUSHED &&
			button == mBgBox && mCanClick)
		{
			Hide();

			Time.timeScale = 1;
			mCanClick = false ; // just incase player click a littler quick
			mTimePass = 0;
		}	
	}

	public override void Main(){}

}
