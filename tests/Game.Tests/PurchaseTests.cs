using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The purchase and device jobs, each from the start: orders through the purchase pages, BACK, device pause.</summary>
public class PurchaseTests
{
	/// <summary>Starts a player who has played the tutorial (the new year gift bag still on offer) and goes to the hub's garage.</summary>
	static void ToHub(string prefs = "")
	{
		string data = GameStart.NewDataDir();
		File.WriteAllText(Path.Combine(data, "PlayerPrefs.json"), "{\"PlayerInfoManager_IsFirstInGame\":[\"i\",\"0\"],\"PlayerInfoManager_IsPresentInitGift\":[\"i\",\"1\"],"
			+ prefs + "\"GarageManager_Buy_Car_List\":[\"s\",\"12001\"],\"GarageManager_Own_Car_Count\":[\"i\",\"1\"]}");
		GameStart.Boot(data, 60);
		Press("UipFirstMain.mBtn", "UipSignIn.mSkip");
	}

	static void Press(params string[] controls)
	{
		foreach (string c in controls)
		{
			Program.Press(c);
			Program.Frames(40);
		}
	}

	static bool Shown(string page) { return Program.VisiblePages().Exists(p => p.GetType().Name == page); }
	static uint Money() { return WalletManager.Instance().GetCurrMoney(); }
	static uint Bought() { return PurchaseManager.Instance().GetPurchaseCount(); }

	static void Paying(Action play)
	{
		AndroidDevice.Pays = true;
		try { play(); }
		finally { AndroidDevice.Pays = false; }
	}

	[Fact]
	public void UnpaidOrdersGiveNothing()
	{
		ToHub();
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
		ToHub();
		Press("UipNewYearGiftBag.mCancelBtn", "UipDefaultBackGround.mAddMoneyBtn", "UipRecharge.mPrivilegeBtn");
		uint money = Money();
		Paying(() => Press("UipPrivilege.mBtnOK"));
		Assert.Equal(money + 1000000, Money());
		Assert.Equal(200u, Bought());
		AndroidDevice.Answer("OnBillingFinish", "IAP38603@00000000000000000001");
		Assert.Equal(money + 1000000, Money());
		Assert.False(WalletManager.Instance().CanFristPurchase());
	}

	[Fact]
	public void AnOrderWithin15SecondsOfAPaidOneWaits()
	{
		ToHub();
		Paying(() =>
		{
			uint money = Money();
			Press("UipNewYearGiftBag.mPurchaseBtn");
			Assert.Equal(money + 1000000, Money());
			Assert.False(PlayerInfoManager.Instance().IsSpringBag());
			Press("UipDefaultBackGround.mAddMoneyBtn", "UipRecharge.mRechargeBtn[2]");
			Assert.Equal(money + 1000000, Money());
			Assert.True(Shown("UipPurchase"));
			Program.Frames(600);
			Assert.Equal(money + 1000000, Money());
			AndroidDevice.Answer("SDKInitFailed", "");
			Assert.False(Shown("UipPurchase"));
			Program.Frames(100);
			Assert.Equal(money + 1500000, Money());
		});
	}

	[Fact]
	public void BackInTheHubOffersToQuitAndRemindsOfTheHourlyGift()
	{
		ToHub("\"CheckIn_LastEnterGameTime\":[\"s\",\"" + (TimeHelper.GetTotalSecondsFromOrg() - 1830) + "\"],");
		Press("UipNewYearGiftBag.mCancelBtn");
		AndroidDevice.Answer("OnSystemKeyPress", "BACK");
		Program.Frames(30);
		Press("UipSystemDialog.mOKButton");
		UipRemindCheckIn remind = (UipRemindCheckIn)G.UiMgr.GetUiPage(typeof(UipRemindCheckIn));
		Assert.True(remind.IsVisible());
		Assert.Contains("Come back in 29 minutes", remind.mText.GetText());
		Press("UipRemindCheckIn.mOKButton");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void DevicePauseAndBackInARaceStopItUntilThePlayerChooses()
	{
		ToHub();
		Press("UipNewYearGiftBag.mCancelBtn", "UipDefaultBackGround.mQuickPlayBtn", "UipQuickMatch.mBtnChanllenge");
		Program.Frames(400);
		AndroidDevice.Answer("OnProcessPause", "");
		AndroidDevice.Answer("OnProcessResume", "");
		Program.Frames(60);
		Assert.Equal(0f, Time.timeScale);
		Press("UipGamePause.mBgBox");
		Assert.Equal(1f, Time.timeScale);
		AndroidDevice.Answer("OnSystemKeyPress", "BACK");
		Program.Frames(30);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Leave Race", ((UipSystemDialog)G.UiMgr.GetUiPage(typeof(UipSystemDialog))).mTitle.GetText());
		Press("UipSystemDialog.mOKButton");
		Program.Frames(200);
		Assert.Equal(EGameCtrlMode.NotPlaying, G.GameCtrlMgr.GetCurMode());
		Assert.True(Shown("UipQuickMatch"));
	}
}
