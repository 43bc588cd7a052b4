/*
 * Each test starts the game afresh through ToHub on a PlayerPrefs save and works the named
 * controls in order. Device callbacks such as billing results, BACK and pause or resume are fed in
 * through AndroidDevice.Answer. The Money(), purchase-count and page-visibility readings taken
 * before and after each step are compared. Both AndroidDevice.Pays and the static
 * Scenes.CoreSettings entries are reset in finally blocks, so a failing assertion cannot carry
 * paying or a platform choice into the next test.
 */
using System;
using UnityEngine;
using Xunit;
using static GameStart;

/// <summary>The purchase and device jobs, each from the start: orders through the purchase pages, BACK, device pause.</summary>
public class PurchaseTests
{
	/// <summary>A player who has played the tutorial (the new year gift bag still on offer), owning the first car.</summary>
	static readonly string Played = Pref("PlayerInfoManager_IsFirstInGame", 0, "i") + "," + Pref("PlayerInfoManager_IsPresentInitGift", 1, "i") + ","
		+ Pref("GarageManager_Buy_Car_List", 12001) + "," + Pref("GarageManager_Own_Car_Count", 1, "i");

	/// <summary>Starts afresh on a save holding these PlayerPrefs entries and goes to the hub's garage.</summary>
	static void ToHub(params string[] prefs)
	{
		Start(prefs);
		Press("UipFirstMain.mBtn", "UipSignIn.mSkip");
	}

	/// <summary>
	/// This overload hides GameStart.Press inside this class, so ToHub and the tests reach it. It
	/// passes 40 with every control, one control after another in the order given.
	/// </summary>
	static void Press(params string[] controls)
	{
		foreach (string c in controls) GameStart.Press(c, 40);
	}

	static uint Bought() { return PurchaseManager.Instance().GetPurchaseCount(); }

	/// <summary>
	/// Orders are only paid while play runs. The finally block restores Pays to false even when an
	/// assertion inside play throws.
	/// </summary>
	static void Paying(Action play)
	{
		AndroidDevice.Pays = true;
		try { play(); }
		finally { AndroidDevice.Pays = false; }
	}

	[Theory]
	[InlineData(HotBloodRacing.EPLATFORM_TYPE.MM)]
	[InlineData(HotBloodRacing.EPLATFORM_TYPE.Ngsteam)]
	public void UnpaidOrdersGiveNothing(HotBloodRacing.EPLATFORM_TYPE platform)
	{
		// The platform is set just around ToHub and removed in finally, so it never outlives this
		// test, even when starting fails.
		Scenes.CoreSettings["mPlatformType"] = platform;
		try { ToHub(Played); }
		finally { Scenes.CoreSettings.Remove("mPlatformType"); }
		// Pays is false here, so none of these three orders is paid. Money, the purchase count and
		// the spring-bag offer stay as they were, and every purchase page closes.
		uint money = Money();
		Press("UipNewYearGiftBag.mPurchaseBtn", "UipDefaultBackGround.mAddMoneyBtn", "UipRecharge.mRechargeBtn[0]");
		Assert.Equal(money, Money());
		Assert.Equal(0u, Bought());
		Assert.True(PlayerInfoManager.Instance().IsSpringBag());
		Assert.False(Shown("UipPurchase") || Shown("UipRecharge") || Shown("UipNewYearGiftBag"));
	}

	[Fact]
	public void PaidPrivilegeGivesDoubleCoinsOnce()
	{
		ToHub(Played);
		Press("UipNewYearGiftBag.mCancelBtn", "UipDefaultBackGround.mAddMoneyBtn", "UipRecharge.mPrivilegeBtn");
		uint money = Money();
		// A paid privilege order adds 1000000 coins and leaves the purchase count at 200.
		Paying(() => Press("UipPrivilege.mBtnOK"));
		Assert.Equal(money + 1000000, Money());
		Assert.Equal(200u, Bought());
		// A billing callback arriving after the credit must not pay a second time: money stays
		// where it was and the first-purchase offer is gone.
		AndroidDevice.Answer("OnBillingFinish", "IAP38603@00000000000000000001");
		Assert.Equal(money + 1000000, Money());
		Assert.False(WalletManager.Instance().CanFristPurchase());
	}

	[Fact]
	public void AnOrderWithin15SecondsOfAPaidOneWaits()
	{
		ToHub(Played);
		Paying(() =>
		{
			uint money = Money();
			Press("UipNewYearGiftBag.mPurchaseBtn");
			Assert.Equal(money + 1000000, Money());
			Assert.False(PlayerInfoManager.Instance().IsSpringBag());
			// The recharge order comes right after the paid gift bag. It stays on UipPurchase and
			// credits nothing, even 600 frames later.
			Press("UipDefaultBackGround.mAddMoneyBtn", "UipRecharge.mRechargeBtn[2]");
			Assert.Equal(money + 1000000, Money());
			Assert.True(Shown("UipPurchase"));
			Program.Frames(600);
			Assert.Equal(money + 1000000, Money());
			// Once the SDK failure closes the purchase page, the held order goes through: 100
			// frames later the total rises by 500000 more.
			AndroidDevice.Answer("SDKInitFailed", "");
			Assert.False(Shown("UipPurchase"));
			Program.Frames(100);
			Assert.Equal(money + 1500000, Money());
		});
	}

	[Fact]
	public void BackInTheHubOffersToQuitAndRemindsOfTheHourlyGift()
	{
		// The last entry was 1830 s ago. If the gift is hourly, 3600 − 1830 = 1770 s, or 29.5
		// minutes, are left, and the expected text below shows this as 29.
		ToHub(Played, Pref("CheckIn_LastEnterGameTime", TimeHelper.GetTotalSecondsFromOrg() - 1830));
		Press("UipNewYearGiftBag.mCancelBtn");
		AndroidDevice.Answer("OnSystemKeyPress", "BACK");
		Program.Frames(30);
		// Confirming the quit dialog does not quit at once. It first shows the check-in reminder,
		// and only that page's OK requests the quit.
		Press("UipSystemDialog.mOKButton");
		UipRemindCheckIn remind = Page<UipRemindCheckIn>();
		Assert.True(remind.IsVisible());
		Assert.Contains("Come back in 29 minutes", remind.mText.GetText());
		Press("UipRemindCheckIn.mOKButton");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void DevicePauseAndBackInARaceStopItUntilThePlayerChooses()
	{
		ToHub(Played);
		Press("UipNewYearGiftBag.mCancelBtn", "UipDefaultBackGround.mQuickPlayBtn", "UipQuickMatch.mBtnChanllenge");
		Program.Frames(400);
		// A pause followed by a resume still leaves the race frozen with timeScale 0. Only tapping
		// the pause page's background sets it back to 1.
		AndroidDevice.Answer("OnProcessPause", "");
		AndroidDevice.Answer("OnProcessResume", "");
		Program.Frames(60);
		Assert.Equal(0f, Time.timeScale);
		Press("UipGamePause.mBgBox");
		Assert.Equal(1f, Time.timeScale);
		AndroidDevice.Answer("OnSystemKeyPress", "BACK");
		Program.Frames(30);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Leave Race", Page<UipSystemDialog>().mTitle.GetText());
		Press("UipSystemDialog.mOKButton");
		Program.Frames(200);
		Assert.Equal(EGameCtrlMode.NotPlaying, G.GameCtrlMgr.GetCurMode());
		Assert.True(Shown("UipQuickMatch"));
	}
}
