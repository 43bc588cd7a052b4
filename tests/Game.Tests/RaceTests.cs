/*
 * Each test plays one race from the hub, feeding keys, tilt and touches into Input frame by frame.
 * Drive aims the host car at a checkpoint ahead, or behind, and advances one frame at a time.
 * Quick, Story and DriveToResult chain page presses and driving together to get from the hub
 * through to a result. Afterwards the tests check the managers' state: rank, race info, wallet,
 * and career or quick-match stars and locks. Drive releases every input before it returns, so a
 * later step or a later test starts with nothing held.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameStart;

/// <summary>The race jobs, each from the start: the tutorial, story and quick races of each mode, driving, pause, reset.</summary>
public class RaceTests
{
	/// <summary>
	/// A returning player who owns and has selected car 12005, with the init-gift flag set.
	/// </summary>
	static readonly string Played = NotFirst + "," + Pref("PlayerInfoManager_IsPresentInitGift", 1, "i") + "," + Pref("GarageManager_Buy_Car_List", 12005)
		+ "," + Pref("GarageManager_Selected_Car_ID", 12005, "i");
	/// <summary>
	/// Turns tilt control off. Drive then steers with the arrow keys alone, because it only writes
	/// acceleration when GravityManager reports gravity on.
	/// </summary>
	static readonly string Keys = Pref("Gravity_Control", 0, "i");

	/// <summary>Starts afresh on a save holding these PlayerPrefs entries, seeds the draws the game seeded from the clock, and goes
	/// to the hub.</summary>
	static void ToHub(params string[] prefs)
	{
		Start(prefs);
		UnityEngine.Random.seed = 0;
		Press("UipFirstMain.mBtn", "UipSignIn.mSkip");
	}

	/// <summary>
	/// This overload hides GameStart.Press inside this class. It passes 40 with each control, in
	/// order.
	/// </summary>
	static void Press(params string[] controls)
	{
		foreach (string c in controls) GameStart.Press(c, 40);
	}

	/// <summary>Taps a map box of a map list.</summary>
	static void Map(UiMapScrollView list, int i)
	{
		// Program.Click takes the rect's own coordinates here. Touches in Hold, by contrast, need
		// y flipped.
		Rect r = list.GetControlByIndex(i).GetGlobalRect();
		Program.Click(r.x + r.width / 2, r.y + r.height / 2);
		Program.Frames(40);
	}

	/// <summary>Starts a quick match of a mode (the mode's button on the quick match page) on its first map.</summary>
	static void Quick(string modeButton)
	{
		Press("UipDefaultBackGround.mQuickPlayBtn", "UipQuickMatch." + modeButton);
		Map(Page<UipQuickMatch>().mMapBoxList, 0);
		Press("UipQuickMatch.mBtnChanllenge");
	}

	static void Story(int map)
	{
		// The two taps on UipTalking step past its dialogue before the career map list is reached.
		Press("UipDefaultBackGround.mStroyBtn", "UipStroy.mBattleBtn", "UipTalking.mInvisibleBtn", "UipTalking.mInvisibleBtn");
		Map(Page<UipCareer>().mMapBoxList, map);
		Press("UipCareer.mBtnChanllenge");
	}

	static Player Host() { return G.PlayerMgr.GetHostPlayer(); }
	static int Cp(Player p) { return p.GetRaceInfo().GetCurCheckPointID(); }

	/// <summary>
	/// Drives the host for some frames as a player would: tilt, or the arrow keys when tilt is off, towards the checkpoint after
	/// next (or back towards the previous one). Stops early once until() holds.
	/// </summary>
	static void Drive(int frames, bool wrongWay = false, Func<bool> until = null)
	{
		// until is checked before every frame, so if it already holds, no frame runs at all.
		for (int i = 0; i < frames && (until == null || !until()); i++)
		{
			Level lv = G.LevelMgr.GetCurrentLevel();
			// While the level or the host is missing, no input is written, but the frame still
			// advances.
			if (lv != null && Host() != null)
			{
				CheckPoint cp = lv.GetCpData(Cp(Host()));
				// Driving forward, the car aims at the checkpoint after next rather than the
				// nearest one. Driving the wrong way, it aims at the previous one.
				CheckPoint to = wrongWay ? lv.GetCpData(cp.GetPrevPointId(0)) : lv.GetCpData(lv.GetCpData(cp.GetNextPointId(0)).GetNextPointId(0));
				Transform car = Host().GetPlayerCraft().GetNative();
				Vector3 d = to.GetPoint() - car.position;
				// This is the signed angle to the target divided by 20 and clamped to ±1. A
				// positive cross-product y means the target lies to the right. For example, 10° to
				// the right gives 0.5, so RightArrow is held; 3° gives 0.15, so no arrow is held;
				// 20° or more gives full lock.
				float steer = Mathf.Clamp(Vector3.Angle(car.forward, d) * Mathf.Sign(Vector3.Cross(car.forward, d).y) / 20f, -1, 1);
				// With tilt on, the steer also goes to the accelerometer, scaled by 1/4.5. UpArrow
				// and the arrows are set either way.
				if (GravityManager.Instance().GetGravity())
					Input.SetAcceleration(new Vector3(0, -steer / 4.5f, -0.5f));
				Input.SetKey(KeyCode.UpArrow, true);
				Input.SetKey(KeyCode.LeftArrow, steer < -0.2f);
				Input.SetKey(KeyCode.RightArrow, steer > 0.2f);
			}
			Program.Frames(1);
		}
		// Releasing everything here stops held keys or tilt from driving the car on through later
		// frames.
		Input.SetKey(KeyCode.UpArrow, false);
		Input.SetKey(KeyCode.LeftArrow, false);
		Input.SetKey(KeyCode.RightArrow, false);
		Input.SetAcceleration(Vector3.zero);
	}

	/// <summary>Drives until the result page shows, then waits for the chest pop-up over it to go.</summary>
	static void DriveToResult()
	{
		Drive(12000, false, () => Shown("UipGameResult"));
		// Both waits are bounded: up to 300 frames for the chest pop-up to appear, then up to 1000
		// for it to close. A race that shows no chest therefore cannot hang the test.
		for (int i = 0; i < 300 && !Shown("UipPopChest"); i++) Program.Frames(1);
		for (int i = 0; i < 1000 && Shown("UipPopChest"); i++) Program.Frames(1);
		Program.Frames(30);
	}

	[Fact]
	public void FirstRunTutorialRaceEndsOnItsResultAndLeavesTheTutorial()
	{
		// No prefs means a first-run save, so the hub opens with the tutorial.
		ToHub();
		Press("UipTutorial.mBtn", "UipTutorial.mBtn", "UipGarage.mBuyBtn", "UipGarage.mSelectBtn", "UipTutorial.mBtn", "UipTutorial.mBtn",
			"UipShop.mGoOnBtn", "UipTutorial.mBtn", "UipTutorial.mBtn", "UipStroy.mBattleBtn");
		Assert.IsType<GCTutorial>(G.GameCtrlMgr.GetCurGameCtrl());
		uint coins = Money();
		DriveToResult();
		Assert.True(Host().GetRaceInfo().IsFinish());
		Assert.True(Page<UipGameResult>().mWinTitle.IsVisible());
		// The wallet grows by exactly the coins the host collected during the race.
		Assert.Equal(coins + (uint)Host().GetMoney(), Money());
		Assert.Equal(1u, PlayerInfoManager.Instance().GetChestCount());
		Press("UipGameResult.mBtnMainMenu");
		Program.Frames(100);
		Assert.IsType<GCStandaloneMain>(G.GameCtrlMgr.GetCurGameCtrl());
		Assert.False(PlayerInfoManager.Instance().GetIsFirstInGame());
		Assert.True(Shown("UipStroy"));
	}

	[Fact]
	public void StorySpeedRaceWonByKeysPaysStarsAndUnlocksTheNextMap()
	{
		ToHub(Played, Keys);
		Story(0);
		Assert.IsType<GCNormalSpeed>(G.GameCtrlMgr.GetCurGameCtrl());
		Assert.True(Shown("UipInGame"));
		uint coins = Money();
		DriveToResult();
		Assert.Equal(1, G.PlayerRankMgr.GetHostPlayerRank());
		// A won race ends with the lap counter at 2.
		Assert.Equal(2, Host().GetRaceInfo().GetCurLap());
		// The story win pays a fixed 30000 on top of the coins picked up.
		Assert.Equal(coins + 30000 + (uint)Host().GetMoney(), Money());
		Assert.Equal(3, CareerManager.Instance().GetStarCount(1, 0));
		Assert.Equal(Host().GetRaceInfo().GetTotalFinishTime(), CareerManager.Instance().GetBestTime(1, 0));
		Assert.False(CareerManager.Instance().GetCareerChildIsLock(1, 1));
		// The next map in the story is a survival race.
		Press("UipGameResult.mBtnNext");
		Program.Frames(100);
		Assert.IsType<GCSurvival>(G.GameCtrlMgr.GetCurGameCtrl());
	}

	[Fact]
	public void StorySurvivalRaceFinishedInTimeGetsThreeStars()
	{
		// Unlocking map (1, 1) in the save lets Story(1) start it directly.
		ToHub(Played, Pref("Career_1_1_LOCK", 0, "i"));
		Story(1);
		Assert.IsType<GCSurvival>(G.GameCtrlMgr.GetCurGameCtrl());
		uint coins = Money();
		DriveToResult();
		Assert.True(Host().GetRaceInfo().IsFinish());
		Assert.Equal(coins + 40000 + (uint)Host().GetMoney(), Money());
		Assert.Equal(3, CareerManager.Instance().GetStarCount(1, 1));
		Assert.False(CareerManager.Instance().GetCareerChildIsLock(1, 2));
	}

	[Fact]
	public void QuickSurvivalRunsOutOfTimeWhenTheHostStandsAndRetryStartsAgain()
	{
		ToHub(Played, Keys);
		Quick("mBtnSurvival");
		Assert.IsType<GCSurvival>(G.GameCtrlMgr.GetCurGameCtrl());
		// The host is never driven, so the survival timer runs out within these frames.
		Program.Frames(5200);
		Assert.True(Page<UipGameResult>().mLostTitle.IsVisible());
		Assert.False(Host().GetRaceInfo().IsFinish());
		Assert.Equal(0, QuickMatchManager.Instance().GetStarCount(1, 0));
		Program.Frames(100);
		// A restart builds a fresh survival race with its own HUD and no result page.
		Press("UipGameResult.mBtnRestart");
		Program.Frames(100);
		Assert.IsType<GCSurvival>(G.GameCtrlMgr.GetCurGameCtrl());
		Assert.True(Shown("UipSurvival") && !Shown("UipGameResult"));
	}

	[Fact]
	public void QuickEliminationDropsTheLastCarEachTimeUntilTheHostWins()
	{
		ToHub(Played);
		Quick("mBtnEliminate");
		Assert.IsType<GCEliminate>(G.GameCtrlMgr.GetCurGameCtrl());
		List<Player> dropped = new List<Player>();
		List<Player> ranked = null;
		Drive(20000, false, () =>
		{
			List<Player> now = G.PlayerRankMgr.GetRankEnablePlayerList();
			// Every frame, the ranked list must be ordered by rest distance, smallest first.
			for (int i = 1; i < now.Count; i++)
				Assert.True(now[i - 1].GetRaceInfo().GetRestDistance() <= now[i].GetRaceInfo().GetRestDistance());
			// Whenever the list shrinks, it must shrink by exactly one, and the car removed must
			// be the one ranked last in the previous frame.
			if (ranked != null && now.Count < ranked.Count)
			{
				Assert.Equal(ranked.Count - 1, now.Count);
				Assert.False(now.Contains(ranked[ranked.Count - 1]));
				dropped.Add(ranked[ranked.Count - 1]);
			}
			ranked = now;
			return Shown("UipGameResult");
		});
		Assert.Equal(2, dropped.Count);
		Assert.DoesNotContain(Host(), dropped);
		Assert.All(dropped, p => Assert.False(p.IsEnable()));
		Assert.Equal(1, G.PlayerRankMgr.GetHostPlayerRank());
		Assert.Equal(3, QuickMatchManager.Instance().GetStarCount(3, 0));
	}

	[Fact]
	public void WrongWayDrivingUndoesTheLapAndResetsTheCarFacingForward()
	{
		ToHub(Played, Keys);
		Quick("mBtnNormalSpeed");
		// The host drives forward until it reaches checkpoint 3 on lap 1.
		Drive(3000, false, () => Cp(Host()) == 3);
		Assert.Equal(1, Host().GetRaceInfo().GetCurLap());
		bool lapUndone = false;
		Vector3 before = Host().GetPosition();
		Drive(600, true, () =>
		{
			// The flag is kept once seen, because a later frame may move the lap counter again.
			lapUndone |= Host().GetRaceInfo().GetCurLap() == 0;
			// The loop stops when the car has no speed-up and has moved more than 10 units from
			// where the wrong-way driving began.
			return Host().GetPlayerCraft().GetCarAi().SPEED_UP == 0 && Vector3.Distance(before, Host().GetPosition()) > 10;
		});
		Assert.True(lapUndone);
		CheckPoint cp = G.LevelMgr.GetCurrentLevel().GetCpData(Cp(Host()));
		Assert.True(Vector3.Distance(cp.GetPoint(), Host().GetPosition()) < 1);
		// A dot product above 0.99 means the car faces within about 8° of the checkpoint's
		// direction.
		Assert.True(Vector3.Dot(cp.GetDirection(), Host().GetPlayerCraft().GetNative().forward) > 0.99f);
	}

	[Fact]
	public void DrivingOverCoinsAndBoostPadsPaysAndSpeedsTheCarUp()
	{
		ToHub(Played);
		Quick("mBtnNormalSpeed");
		bool boosted = false;
		// The |= runs first on every frame, so boosted stays true once any boost is seen. The loop
		// stops only when a boost has been seen and the host holds some money.
		Drive(1500, false, () => (boosted |= Host().GetPlayerCraft().GetCarAi().IsSpeedUp) && Host().GetMoney() > 0);
		Assert.True(boosted);
		Assert.True(Host().GetMoney() >= 100);
	}

	static float Yaw() { return Host().GetPlayerCraft().GetNative().eulerAngles.y; }

	/// <summary>Holds a finger on a control for some frames; returns the change of the car's heading, in degrees.</summary>
	static float Hold(UiControl pad, int frames)
	{
		Rect r = pad.GetGlobalRect();
		// Touch positions have y running up from the bottom of a 480-high screen, so the rect's y
		// is flipped.
		Vector2 at = new Vector2(r.x + r.width / 2, 480 - r.y - r.height / 2);
		float yaw = Yaw();
		for (int i = 0; i < frames; i++)
		{
			// The first frame begins the touch and the later frames hold it stationary. After the
			// loop, the touch is ended and then cleared, so no touch lingers.
			Input.SetTouches(new Touch(0, at, i == 0 ? TouchPhase.Began : TouchPhase.Stationary));
			Program.Frames(1);
		}
		Input.SetTouches(new Touch(0, at, TouchPhase.Ended));
		Program.Frames(1);
		Input.SetTouches();
		// Adding 540 keeps the difference positive before % 360, so the result falls in −180..180.
		// For example, going from 350° to 10° gives (10 − 350 + 540) % 360 − 180 = 20.
		return (Yaw() - yaw + 540) % 360 - 180;
	}

	[Fact]
	public void WithTiltOffTheScreenPadAcceleratesAndSteers()
	{
		ToHub(Played, Keys);
		Quick("mBtnNormalSpeed");
		Program.Frames(450);
		// After 450 frames the car already has speed, with no key held.
		Assert.True(Host().GetPlayerCraft().GetCarAi().SPEED_UP > 0);
		UipScreenControl pad = Page<UipScreenControl>();
		Assert.True(pad.IsVisible());
		Assert.True(Hold(pad.mRightTouch, 30) > 5);
		Assert.True(Hold(pad.mLeftTouch, 30) < -5);
		Assert.True(Hold(pad.mRight2Touch, 30) > 5);
	}

	[Fact]
	public void PauseFromTheDeviceHoldsTheRaceUntilThePauseIsTapped()
	{
		ToHub(Played);
		Quick("mBtnNormalSpeed");
		Drive(600);
		AndroidDevice.Answer("OnProcessPause", "");
		// Five frames let the pause take hold before the frozen position is recorded.
		Program.Frames(5);
		Vector3 at = Host().GetPosition();
		Program.Frames(100);
		Assert.True(Shown("UipGamePause"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(at, Host().GetPosition());
		Press("UipGamePause.mBgBox");
		Assert.False(Shown("UipGamePause"));
		Assert.Equal(1, Time.timeScale);
		Assert.NotEqual(at, Host().GetPosition());
	}

	[Fact]
	public void HudFiresThePickedUpPropSpendsAShopPropAndOffersToBuyWhenNoneIsLeft()
	{
		// The save holds one shop prop of type 1, the prop that mAccProp spends.
		ToHub(Played, Pref("PlayerInfoManager_User_Prop_Count_1", 1));
		Quick("mBtnNormalSpeed");
		UipInGame hud = Page<UipInGame>();
		Drive(3000, false, () => Host().mStoreProps != null);
		Assert.True(hud.mPropIcon.IsVisible());
		// Standing until a car passes and the boost is over, so that any prop can be used (a missile needs a car ahead).
		for (int i = 0; i < 3000 && (G.PlayerRankMgr.GetHostPlayerRank() == 1 || Host().GetPlayerCraft().GetCarAi().IsSpeedUp); i++)
			Program.Frames(1);
		Press("UipInGame.mPropIcon");
		Assert.Null(Host().mStoreProps);
		Assert.False(hud.mPropIcon.IsVisible());
		// The first tap spends the only shop prop and starts a boost.
		Press("UipInGame.mAccProp");
		Assert.Equal(0, PlayerInfoManager.Instance().GetPropCount(1));
		Assert.True(Host().GetPlayerCraft().GetCarAi().IsSpeedUp);
		Assert.Null(Host().mStoreProps);
		// With no shop prop left, the tap opens the buy dialog over a paused race.
		Press("UipInGame.mAccProp");
		Assert.True(Shown("UipBuyItems") && Shown("UipGamePause"));
		Assert.Equal(0, Time.timeScale);
	}
}
