/*
 * Title page shown first: it plays a firework effect, applies the saved sound and music switches,
 * and reveals the tap prompt once mTotalTime seconds of ticks have passed. Pressing the button
 * connects to the server, then goes to the default background page if today's sign-in is done and
 * to the sign-in page if not.
 */
using UnityEngine;

[System.Serializable]
public class UipFirstMain : UiPageValteLin
{
	public UiBox mBg;
	public UiEffectViewport mEffect;
	public UiBox mTapButton;
	public UiButton mBtn;
	public float mTotalTime = 1.0f;

	private float mTimePass;

	public override void CreateChild()
	{
		AddControl(mBg);
		AddControl(mEffect);
		AddControl(mTapButton);
		AddControl(mBtn);
	}

	public override void Init()
	{
	}

	public override void OnHide()
	{
		mEffect.Release();
	}

	protected override void OnPageDestroy()
	{
		mEffect.Destroy();
	}

	public override void Tick(float deltaTime)
	{
		// OnShow does not reset mTimePass, so the delay counts from the page's first tick.
		mTimePass += deltaTime;
		if(mTimePass < mTotalTime)
			mTapButton.Hide();
		else
			mTapButton.Show();
	}

	public override void OnShow()
	{
		// SoundMax and MusicMax become 0 or 1 switches, and background music volume follows
		// MusicMax, so the music is silent when it is turned off.
		if(PlayerSetting.GetMusicOn() || PlayerSetting.GetSoundOn())
			G.SoundMgr.SetVolume(1.0f);
		G.SoundMax = ((!PlayerSetting.GetSoundOn()) ? 0 : 1);
		G.MusicMax = ((!PlayerSetting.GetMusicOn()) ? 0 : 1);
		G.BgMusicPlayer.SetVolume(G.MusicMax);

		mEffect.ShowEffect("Effect/UI/firework");
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if(type == (int)EUI_EVENT_CALLBACK.ON_PUSHED)
			DoButtonAction(button);	
	}
	
	private void DoButtonAction(UiButton button)
	{
		if(button == mBtn)
		{
			FirstManager.Instance().ConnectToServer();

			if(SignInManager.Instance().IsTodaySignin())
			{
				UipDefaultBackGround uipdefaultbg = (UipDefaultBackGround) G.UiMgr.GetUiPage(typeof(UipDefaultBackGround));
				if(uipdefaultbg)
				{
					uipdefaultbg.Show();
					// This page hides only when the target page exists.
					Hide();	
				}	
			}
			else
			{
				UipSignIn uipsignin = (UipSignIn) G.UiMgr.GetUiPage(typeof(UipSignIn));
				if(uipsignin)
				{
					uipsignin.Show();
					Hide();	
				}	
			}		
		}
	}

	public override void Main(){}
}
