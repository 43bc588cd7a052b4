/*
 * Each test boots the game afresh through the GameStart helpers on a new save folder seeded with
 * PlayerPrefs entries, presses controls named as page and field, runs a set number of frames, and
 * then checks visible pages, wallet coins, prop counts and saved prefs. A save without NoGift gets
 * the first-run gift when the title is pressed, so most hub tests start from 250000 coins and 20
 * props. Tests run one at a time, as the assembly sets, because the game's singletons live in
 * static fields that GameStart.Reset clears before each boot.
 */
using System;
using UnityEngine;
using Xunit;
using static GameStart;

/// <summary>The menu jobs, each from the start: title, sign-in, hub and its pages, rewards, purchases offered.</summary>
public class MenuTests
{
	/// <summary>
	/// Marks the first-run gift as already given, so coins start at zero and the sign-in rewards
	/// can be read straight off the wallet.
	/// </summary>
	static readonly string NoGift = Pref("PlayerInfoManager_IsPresentInitGift", 1, "i");
	/// <summary>
	/// Car 12001 stored as an already bought car; the list is kept as a string pref, as
	/// GarageBrowseBuyAndSelect also reads it.
	/// </summary>
	static readonly string OwnCar = Pref("GarageManager_Buy_Car_List", 12001);
	/// <summary>
	/// Date of the last sign-in, ago days back, written in the current culture's short date format;
	/// Days(0) means signed in today.
	/// </summary>
	static string Days(int ago) { return Pref("Days", DateTime.Now.AddDays(-ago).ToString("d")); }
	/// <summary>
	/// Total props over the kinds 1 to 4.
	/// </summary>
	static int Props() { int n = 0; for (int i = 1; i <= 4; i++) n += PlayerInfoManager.Instance().GetPropCount(i); return n; }

	[Fact]
	public void BootShowsTheTitle()
	{
		Start();
		Assert.True(Shown("UipFirstMain"));
	}

	[Fact]
	public void TitleLeadsToSignInUnlessSignedInToday()
	{
		Start();
		Press("UipFirstMain.mBtn");
		Assert.True(Shown("UipSignIn") && !Shown("UipFirstMain"));
		// A save signed in today skips the sign-in page and goes straight to the hub background
		// page.
		Start(Days(0));
		Press("UipFirstMain.mBtn");
		Assert.True(Shown("UipDefaultBackGround") && !Shown("UipSignIn"));
	}

	[Fact]
	public void HubTabsOpenTheirPages()
	{
		ToHub(NotFirst);
		Assert.True(Shown("UipGarage"));
		string[,] tabs = { { "mStroyBtn", "UipStroy" }, { "mQuickPlayBtn", "UipQuickMatch" }, { "mShopBtn", "UipShop" },
			{ "mSettingBtn", "UipSystem" }, { "mGarageBtn", "UipGarage" }, { "mRankBtn", "UipRankMatch" } };
		for (int i = 0; i < tabs.GetLength(0); i++)
		{
			Press("UipDefaultBackGround." + tabs[i, 0]);
			Assert.True(Shown(tabs[i, 1]), tabs[i, 1]);
		}
	}

	[Fact]
	public void SignInPaysTheDayOnce()
	{
		Start(NoGift);
		Press("UipFirstMain.mBtn");
		Press("UipSignIn.mSignIn");
		Assert.Equal(5000u, Money());
		Assert.Equal(2, Props());
		Assert.Equal(1, PlayerPrefs.GetInt("SIGIN"));
		Assert.True(SignInManager.Instance().IsTodaySignin());
		Page<UipSignIn>().Show();
		// The page is shown again by hand, and a second sign-in the same day must leave coins at
		// 5000 and the series at 1.
		Press("UipSignIn.mSignIn");
		Assert.Equal(5000u, Money());
		Assert.Equal(1, PlayerPrefs.GetInt("SIGIN"));
	}

	[Theory]
	[InlineData(1, 2, 3, 10000)]	// the series goes on from yesterday
	[InlineData(1, 6, 7, 15000)]	// the reward stops growing at day 5
	[InlineData(3, 4, 1, 5000)]		// a missed day starts the series again
	public void SignInSeries(int daysAgo, int series, int newSeries, int reward)
	{
		Start(NoGift, Days(daysAgo), Pref("SIGIN", series, "i"));
		Press("UipFirstMain.mBtn");
		Press("UipSignIn.mSignIn");
		Assert.Equal(newSeries, PlayerPrefs.GetInt("SIGIN"));
		// With NoGift the wallet starts empty, so the coins after signing in equal the day's
		// reward.
		Assert.Equal((uint)reward, Money());
	}

	[Fact]
	public void HourlyReturnReward()
	{
		// Last entry 600 seconds ago, under an hour, gives no props; 3700 seconds ago gives 2 to 4
		// props and a dialog, and the stored entry time is then renewed to within 60 seconds of
		// now.
		Start(Pref("CheckIn_LastEnterGameTime", TimeHelper.GetTotalSecondsFromOrg() - 600));
		Assert.Equal(0, Props());
		Start(Pref("CheckIn_LastEnterGameTime", TimeHelper.GetTotalSecondsFromOrg() - 3700));
		Assert.InRange(Props(), 2, 4);
		Assert.True(Shown("UipSystemDialog"));
		Assert.InRange(TimeHelper.GetTotalSecondsFromOrg() - (long)PlayerSettingsManager.Instance().GetUInt("CheckIn_LastEnterGameTime"), 0, 60);
	}

	[Fact]
	public void FirstRunGiftIsGivenOnce()
	{
		// Days(0) skips the sign-in, so only the gift pays: 250000 coins and 20 props. Booting the
		// same folder again must not pay it a second time.
		string data = Start(Days(0));
		Press("UipFirstMain.mBtn");
		Assert.Equal(250000u, Money());
		Assert.Equal(20, Props());
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerInfoManager_IsPresentInitGift"));
		Boot(data);
		Press("UipFirstMain.mBtn");
		Assert.Equal(250000u, Money());
	}

	[Fact]
	public void HubCoinCountFollowsTheWallet()
	{
		ToHub(NotFirst);
		UipDefaultBackGround hub = Page<UipDefaultBackGround>();
		// The hub count is read only after 60 frames following each change; paying out 50000 of
		// 250000 must bring it to 200000.
		Program.Frames(60);
		Assert.Equal(250000, hub.mUserMoney.GetCurValue());
		WalletManager.Instance().MoneyAddition(-50000);
		Program.Frames(60);
		Assert.Equal(200000, hub.mUserMoney.GetCurValue());
	}

	[Fact]
	public void GarageBrowseBuyAndSelect()
	{
		ToHub(NotFirst);
		Press("UipGarage.mRightBtn");
		Assert.Equal(12002, PlayerPrefs.GetInt("GarageManager_Selected_Car_ID"));
		Press("UipGarage.mLeftBtn");
		// The right button selects 12002 and saves it, and the left button returns to 12001;
		// buying it takes 250000 down to 50000, so the car costs 200000.
		Press("UipGarage.mBuyBtn");
		Press("UipBuyItems.mOKButton");
		Assert.Equal(50000u, Money());
		Assert.Equal("12001", PlayerPrefs.GetString("GarageManager_Buy_Car_List"));
		Assert.Equal(1, PlayerPrefs.GetInt("GarageManager_Own_Car_Count"));
		Press("UipGarage.mSelectBtn");
		Assert.True(Shown("UipShop"));
	}

	[Fact]
	public void GarageOffersTheMoneyPackWhenCoinsAreShort()
	{
		ToHub(NotFirst);
		Press("UipGarage.mRightBtn");
		Press("UipGarage.mBuyBtn");
		// Car 12002 costs more than the 250000 held, so the dialog shows the text of the money
		// pack, IAP unit 38603; confirming buys nothing in this run.
		Assert.Contains(PurchaseManager.Instance().GetIAPUnit(38603).mDesc, Page<UipBuyItems>().mExText.GetText());
		Press("UipBuyItems.mOKButton", 60);
		Assert.Equal(250000u, Money());
		Assert.False(GarageManager.Instance().IsBuyCar(12002));
	}

	[Fact]
	public void GarageUpgradeOffersThePurchase()
	{
		ToHub(NotFirst, OwnCar);
		int level = GarageManager.Instance().GetCurrCarLevel(12001);
		Press("UipGarage.mUpgradeBtn");
		Assert.True(Shown("UipBuyItems"));
		Press("UipBuyItems.mOKButton", 60);
		// The upgrade dialog is confirmed, but the car's level stays as it was.
		Assert.Equal(level, GarageManager.Instance().GetCurrCarLevel(12001));
	}

	[Fact]
	public void ShopSellsTenPropsForCoinsThenRemindsOfTheItemBag()
	{
		ToHub(NotFirst);
		WalletManager.Instance().MoneyAddition(1000000);
		Press("UipDefaultBackGround.mShopBtn");
		Press("UipShop.mShieldPropBtn");
		Press("UipBuyItems.mOKButton");
		// 250000 plus 1000000 is 1250000; ten shield props at 300000 leave 950000, and the count
		// grows from the gift's 5 to 15.
		Assert.Equal(950000u, Money());
		Assert.Equal(15, PlayerInfoManager.Instance().GetPropCount(4));
		Assert.Equal(15, Page<UipShop>().mShieldPropCount.GetCurValue());
		// A second press opens the item bag offer instead of another purchase.
		Press("UipShop.mShieldPropBtn");
		Assert.True(Shown("UipItemBag") && !Shown("UipBuyItems"));
	}

	[Fact]
	public void ShopOffersTheMoneyPackWhenCoinsAreShort()
	{
		ToHub(NotFirst);
		Press("UipDefaultBackGround.mShopBtn");
		Press("UipShop.mAccPropBtn");
		Assert.True(Page<UipBuyItems>().mIapTip.IsVisible());
		Press("UipBuyItems.mOKButton", 60);
		Assert.Equal(250000u, Money());
		// Accelerate props are offered only through the money pack here; confirming leaves coins
		// at 250000 and the count at the gift's 5.
		Assert.Equal(5, PlayerInfoManager.Instance().GetPropCount(1));
	}

	[Fact]
	public void PropsCostLessAfterTheFirstPurchase()
	{
		ToHub(NotFirst, Pref("PurchaseCount", 1));
		WalletManager.Instance().MoneyAddition(1000000);
		Press("UipDefaultBackGround.mShopBtn");
		Press("UipShop.mShieldPropBtn");
		Press("UipBuyItems.mOKButton");
		// With one earlier purchase the ten shield props cost 264000 instead of 300000, that is 12
		// percent less.
		Assert.Equal(1250000u - 264000u, Money());
	}

	[Fact]
	public void StoryFleetsTalkMapsAndChallenge()
	{
		// Map 0 of fleet 1 has 2 stars and a best time of 95.5, and map 1 is unlocked; map 2 has
		// no lock pref and must stay locked.
		ToHub(NotFirst, OwnCar, Pref("Career_1_0_STAR", 2, "i"), Pref("Career_1_0_TIME", 95.5, "f"), Pref("Career_1_1_LOCK", 0, "i"));
		Press("UipDefaultBackGround.mStroyBtn");
		UipStroy stroy = Page<UipStroy>();
		Assert.Equal("Harbor Fleet", stroy.mFleetName.GetText());
		Assert.True(stroy.mBlueProgressLabel.IsEnable() && !stroy.mPurpleProgressLabel.IsEnable());
		Press("UipStroy.mBattleBtn");
		Assert.True(Shown("UipTalking"));
		Press("UipTalking.mInvisibleBtn");
		Press("UipTalking.mInvisibleBtn");
		Assert.True(Shown("UipCareer") && !Shown("UipTalking"));
		UiMapScrollView maps = Page<UipCareer>().mMapBoxList;
		Assert.Equal(2, maps.GetData(0).mStarCount);
		Assert.Equal(95.5f, maps.GetData(0).mBestTime);
		Assert.False(maps.GetData(1).mIsLock);
		Assert.True(maps.GetData(2).mIsLock);
		// Only 5 frames are run, so the loading page can still be seen.
		Press("UipCareer.mBtnChanllenge", 5);
		Assert.Equal(EGameCtrlMode.NormalSpeed, G.GameCtrlMgr.GetDataMainMenu().mSetMode);
		Assert.True(Shown("UipLoadingScene"));
		Assert.Equal(1, PlayerPrefs.GetInt("Career_Total_Play"));
	}

	[Fact]
	public void LockedFleetsAndMapsOfferTheUnlockInsteadOfARace()
	{
		ToHub(NotFirst, OwnCar, Pref("Career_2_LOCK", 0, "i"));
		Press("UipDefaultBackGround.mStroyBtn");
		UipStroy stroy = Page<UipStroy>();
		Assert.True(stroy.mPurpleProgressLabel.IsEnable() && !stroy.mOrangeProgressLabel.IsEnable());
		Press("UipStroy.mFleetOrangeBtn");
		Assert.True(Shown("UipBuyItems"));
		Press("UipBuyItems.mCancelButton");
		Press("UipStroy.mBattleBtn");
		Press("UipTalking.mInvisibleBtn");
		Press("UipTalking.mInvisibleBtn");
		// Map 2 is tapped at the centre of its global rectangle, since it is picked by its place
		// in the scroll list and not by a named control.
		Rect r = Page<UipCareer>().mMapBoxList.GetControlByIndex(2).GetGlobalRect();
		Program.Click(r.x + r.width / 2, r.y + r.height / 2);
		Program.Frames(30);
		Press("UipCareer.mBtnChanllenge");
		// A locked map gives the unlock offer, and no race loads.
		Assert.True(Shown("UipBuyItems") && !Shown("UipLoadingScene"));
	}

	[Fact]
	public void QuickMatchModesMapsAndChallenge()
	{
		ToHub(NotFirst, OwnCar);
		Press("UipDefaultBackGround.mQuickPlayBtn");
		UipQuickMatch quick = Page<UipQuickMatch>();
		// The selected mode's button is disabled, so pressing survival disables that one.
		Assert.False(quick.mBtnNormalSpeed.IsEnable());
		Press("UipQuickMatch.mBtnSurvival");
		Assert.False(quick.mBtnSurvival.IsEnable());
		// The scroll list must hold one map for each child of career 2.
		Assert.Equal(QuickMatchManager.Instance().GetCareer(2).mChildCount, Count(quick.mMapBoxList));
		Press("UipQuickMatch.mBtnChanllenge", 5);
		Assert.True(Shown("UipLoadingScene"));
		Assert.Equal(1, PlayerPrefs.GetInt("Quick_Total_Play"));
	}

	/// <summary>
	/// Counts the maps by reading indices until GetData gives null.
	/// </summary>
	static int Count(UiMapScrollView maps) { int n = 0; while (maps.GetData(n) != null) n++; return n; }

	[Fact]
	public void SettingsAreSavedAndOpenAboutAndHelp()
	{
		ToHub(NotFirst);
		Press("UipDefaultBackGround.mSettingBtn");
		foreach (string box in new[] { "mSoundSetting", "mMusicSetting", "mVibrateSetting", "mGravitySetting" })
			Press("UipSystem." + box);
		Press("UipSystem.mAbout");
		Assert.True(Shown("UipAbout"));
		Press("UipAbout.mBack");
		Press("UipSystem.mHelp");
		Assert.True(Shown("UipHelp") && !Shown("UipAbout"));
		Press("UipDefaultBackGround.mGarageBtn");
		Assert.False(Shown("UipHelp"));
		// Each box was pressed once; the default of 1 makes a 0 prove that the off state was
		// saved.
		foreach (string key in new[] { "Sound", "Music", "Vibrate", "Gravity_Control" })
			Assert.Equal(0, PlayerPrefs.GetInt(key, 1));
		Assert.Equal(0f, G.SoundMax + G.MusicMax);
	}

	[Fact]
	public void GiftBagsAreOfferedAndOrderedUnpaid()
	{
		// The save leaves out Spring_Bag, so the new year bag is offered on reaching the hub.
		ToHub(Pref("PlayerInfoManager_IsFirstInGame", 0, "i"));
		Assert.True(Shown("UipNewYearGiftBag"));
		Press("UipNewYearGiftBag.mPurchaseBtn", 60);
		Assert.True(PlayerInfoManager.Instance().IsSpringBag());
		Press("UipGarage.mCarBtn");
		Assert.True(Shown("UipBuyNewCar"));
		Press("UipBuyNewCar.mPurchaseBtn", 60);
		Assert.False(GarageManager.Instance().IsBuyCar(12003));
		Press("UipDefaultBackGround.mShopBtn");
		Press("UipShop.mItemGiftBtn");
		Assert.True(Shown("UipItemBag"));
		Press("UipItemBag.mPurchaseBtn", 60);
		Assert.True(PlayerInfoManager.Instance().IsItemBag());
		// The bags are marked as bought, but coins stay at 250000, props at 20, and car 12003
		// stays unbought.
		Assert.Equal(250000u, Money());
		Assert.Equal(20, Props());
	}
}
