using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The UI rules the jobs rest on, through the game's own pages in the hub: which control a tap reaches.</summary>
public class UiTests
{
	static void ToHub()
	{
		string data = GameStart.NewDataDir();
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"), "{\"PlayerInfoManager_IsFirstInGame\":[\"i\",\"0\"],\"Spring_Bag\":[\"i\",\"0\"]}");
		GameStart.Boot(data, 60);
		Press("UipFirstMain.mBtn");
		Press("UipSignIn.mSkip");
	}

	static void Press(string control) { Program.Press(control); Program.Frames(30); }
	static void Click(float x, float y) { Program.Click(x, y); Program.Frames(30); }
	static bool Shown(string page) { return Program.VisiblePages().Exists(p => p.GetType().Name == page); }
	static string Pages() { return string.Join(",", Program.VisiblePages().ConvertAll(p => p.GetType().Name)); }

	[Fact]
	public void TapReachesTheControlOfTheTopVisiblePageOnly()
	{
		ToHub();
		Press("UipDefaultBackGround.mSettingBtn");
		UipSystem system = (UipSystem)G.UiMgr.GetUiPage(typeof(UipSystem));
		UiCheckBox music = system.mMusicSetting;
		Press("UipSystem.mAbout");
		string pages = Pages();
		Click(400, 400);	// on the settings page and the hub, on no control
		Assert.Equal(pages, Pages());
		Click(225, 90);		// on the about page, on none of its controls: the settings' sound box below takes it
		Assert.False(system.mSoundSetting.IsCheck());
		Assert.Equal(pages, Pages());
		Click(640, 90);		// the about page's back button, over the settings' music box
		Assert.False(Shown("UipAbout"));
		Assert.True(music.IsCheck());
		Click(640, 90);		// the about page is hidden now: the music box takes the tap
		Assert.False(music.IsCheck() || Shown("UipAbout"));
	}

	[Fact]
	public void ModalDialogBlocksThePagesBehindUntilClosed()
	{
		ToHub();
		int car = PlayerPrefs.GetInt("GarageManager_Selected_Car_ID");
		Press("UipGarage.mBuyBtn");
		Assert.True(Shown("UipBuyItems"));
		Press("UipDefaultBackGround.mSettingBtn");
		Press("UipGarage.mRightBtn");
		Click(210, 370);	// the dialog, on no control
		Assert.True(Shown("UipBuyItems") && Shown("UipGarage") && !Shown("UipSystem"));
		Assert.Equal(car, PlayerPrefs.GetInt("GarageManager_Selected_Car_ID"));
		Press("UipBuyItems.mCancelButton");
		Assert.False(Shown("UipBuyItems"));
		Assert.Equal(250000u, WalletManager.Instance().GetCurrMoney());
		Press("UipDefaultBackGround.mSettingBtn");
		Assert.True(Shown("UipSystem"));
	}
}
