/*
 * A settings page with checkboxes for sound, music, gravity and vibration, plus entries that open
 * the About and Help pages. OnShow loads each checkbox from the saved settings and looks up the
 * two sub-pages. A checkbox change applies the new value at once, and OnHide saves the player
 * settings and closes any sub-page left open.
 */
using UnityEngine;

using Boo.Lang;

#pragma warning disable 219
#pragma warning disable 414
#region Define

public class UipSystem : UiPageValteLin
{
    public UiBox				mBackground;
	public UiBox				mTitle;
	public UiBox				[]mBtnBg;
	public UiBox				[]mBtnContext;	
	
	public UiCheckBox			mSoundSetting;
	public UiCheckBox			mMusicSetting;
	public UiCheckBox			mGravitySetting;
    public UiCheckBox           mVibrateSetting;
    
    public UiCheckBox           mAbout;
	public UiCheckBox			mHelp;
	
	public UiCheckBox			mDeleteAll;
	
	private UipAbout			mAboutPage;
	private UipHelp				mHelpPage;
	
	public override void CreateChild() 
	{
		AddControl( mBackground );
		AddControl( mTitle );
		AddControl( mBtnBg );
		AddControl( mBtnContext );
		AddControl( mSoundSetting );
		AddControl( mMusicSetting );
		AddControl( mGravitySetting );
        AddControl(mVibrateSetting);
		AddControl( mAbout );
		AddControl( mHelp );
	}

    public override void OnShow()
    {
		mSoundSetting.SetCheck( PlayerSetting.GetSoundOn() );
		mMusicSetting.SetCheck( PlayerSetting.GetMusicOn() );
		mGravitySetting.SetCheck( GravityManager.Instance().GetGravity() );
        mVibrateSetting.SetCheck(PlayerSetting.GetVibrate());
		
		// The pages are looked up on each show, and the checks below handle a missing page.
		mAboutPage = ( UipAbout )G.UiMgr.GetUiPage( typeof( UipAbout ) );
		mHelpPage = ( UipHelp )G.UiMgr.GetUiPage( typeof( UipHelp ) );
    }
    
    public override void OnHide()
    {
		// Player settings are saved here on hide, while gravity is saved as soon as it changes.
		PlayerSettingsManager.Instance().Save();
		
		if ( mAboutPage && mAboutPage.IsVisible() )
			mAboutPage.Hide();
			
		if ( mHelpPage && mHelpPage.IsVisible() )
			mHelpPage.Hide();
    }

    void DoCheckBoxChange(UiCheckBox checkBox)
    {
        if (checkBox == null)
            return;

        if (checkBox == mSoundSetting)
        {
            DoChangeSoundSetting(checkBox.IsCheck());
        }
        else if (checkBox == mMusicSetting)
        {
            DoChangeMusicSetting(checkBox.IsCheck());
        }
        else if (checkBox == mGravitySetting)
        {
            DoChangeGravitySetting(checkBox.IsCheck());
        }
        else if (checkBox == mVibrateSetting)
        {
            DoChangeVibrateSetting(checkBox.IsCheck());
        }
        else if (checkBox == mAbout)
        {
            // About and Help act as buttons: a change in either direction opens the page if it is
            // hidden.
            if (mAboutPage && !mAboutPage.IsVisible())
                mAboutPage.Show();
        }
        else if (checkBox == mHelp)
        {
            if (mHelpPage && !mHelpPage.IsVisible())
                mHelpPage.Show();
        }
        else if (checkBox == mDeleteAll)
        {
            if (HotBloodRacing.Instance().IsDebug)
            {
            }
        }
    }

    bool ClearUp(object obj)
    {
        // Only when IsDebug is set, this wipes all saved player settings and quits; the method
        // always returns true.
        if (HotBloodRacing.Instance().IsDebug)
        {
            PlayerSettingsManager.Instance().DeleteAll();
            Application.Quit();
        }

        return true;
    }

    void DoChangeVibrateSetting(bool data)
    {
        PlayerSetting.SetVibrate(data);
        // One vibration runs right after the setting is stored.
        VibrateManager.Instance().Vibrate();
    }

    void DoChangeGravitySetting(bool data)
    {
        GravityManager.Instance().SetGravity(data);
        GravityManager.Instance().SaveGravity();
    }

    void DoChangeMusicSetting(bool data)
    {
        PlayerSetting.SetMusicOn(data);

        // Music on or off maps to volume 1 or 0, which is applied to the background player at
        // once.
        G.MusicMax = data ? 1 : 0;
        G.BgMusicPlayer.SetVolume( G.MusicMax );
    }

    void DoChangeSoundSetting(bool data)
    {
        PlayerSetting.SetSoundOn(data);

        // Only G.SoundMax changes here; no player volume is touched.
        G.SoundMax = data ? 1 : 0;
    }

	public override void OnCheckBoxChanged( UiCheckBox checkbox )
	{
	    DoCheckBoxChange(checkbox);
	}

	public override void Main() {}
}

#pragma warning restore 219
#pragma warning restore 414

#endregion
