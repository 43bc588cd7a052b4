using UnityEngine;
using Xunit;
using static GameStart;

/// <summary>The UI rules the jobs rest on, through the game's own pages in the hub: which control a tap reaches.</summary>
public class UiTests
{
	static void Click(float x, float y) { Program.Click(x, y); Program.Frames(30); }
	static string Pages() { return string.Join(",", Program.VisiblePages().ConvertAll(p => p.GetType().Name)); }

	[Fact]
	public void TapReachesTheControlOfTheTopVisiblePageOnly()
	{
		ToHub(NotFirst);
		Press("UipDefaultBackGround.mSettingBtn");
		UipSystem system = Page<UipSystem>();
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
		ToHub(NotFirst);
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
		Assert.Equal(250000u, Money());
		Press("UipDefaultBackGround.mSettingBtn");
		Assert.True(Shown("UipSystem"));
	}

	[Fact]
	public void HubCoinFieldDrawsOneCellPerDigitOfTheWallet()
	{
		ToHub(NotFirst);
		Program.Frames(60);
		Rect field = Page<UipDefaultBackGround>().mUserMoney.GetGlobalRect();
		var cells = EngineHost.Drawn.FindAll(d => d.rect.width == 16 && field.Contains(new Vector2(d.rect.x, d.rect.y)));
		Assert.Equal(Money().ToString().Length, cells.Count);
		Assert.Equal(field.x + 16 * (cells.Count - 1), cells[cells.Count - 1].rect.x);
	}

	[Fact]
	public void AFlashThatEndsLeavesItsTargetAlphaOnTheControl()
	{
		UiControl box = new UiControl();
		box._FadeAnimInfo.mAnimType = UiControl.EFADE_ANIMATION.Flash;
		box._FadeAnimInfo.mTo = 0;
		box._FadeAnimInfo.Init();
		box.PlayFadeAnim();
		box.DoUpdate(1.1f);
		Assert.Equal(0, box._Alpha);
	}
}
