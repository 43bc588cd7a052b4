/*
 * Runs the game's online flows end to end against a GameServer hosted in the test process, with
 * each test starting from a Reset game and with console output captured. Each test sets the
 * server's public fields before starting it. Serve then registers the server's address as the
 * known game server, while a Start on IPManager's port lets the game find it through the
 * directory. Assertions read the request codes the server recorded, the captured log and the
 * visible pages. Frame and PacketRoundTrip build and read an OnlinePacket frame through the same
 * steps the game uses.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using UnityEngine;
using Xunit;
using static GameStart;

/// <summary>The online jobs, each from the start, against the server stand-in run inside the test.</summary>
public class OnlineTests : IDisposable
{
	readonly GameServer mServer = new GameServer();
	readonly StringWriter mLog = new StringWriter();
	/// <summary>
	/// Dispose restores this writer, so later tests in the same process do not keep writing into
	/// this test's log.
	/// </summary>
	readonly TextWriter mOut = Console.Out;

	/// <summary>A fresh game: the managers (G's and the singletons) dropped, no game server address known.</summary>
	public OnlineTests()
	{
		Reset();
		// The game reports toasts and website openings as "[Android] ..." lines on the console,
		// which Log lets the tests search.
		Console.SetOut(mLog);
	}

	public void Dispose()
	{
		Console.SetOut(mOut);
		mServer.Stop();
	}

	/// <summary>The server on a free port, known to the game as its game server (so no directory).</summary>
	void Serve()
	{
		NetAddr addr = new NetAddr();
		addr.ucaIp = new byte[] { 127, 0, 0, 1 };
		// Starting on port 0 leaves the choice of port to the server, and the port it returns is
		// the one the game is told about.
		addr.ushPort = (ushort)mServer.Start(0);
		NetworkManager.SetGSAddr(addr);
	}

	/// <summary>What the game (and the server's threads) printed; Console's writer locks itself while writing.</summary>
	string Log()
	{
		// Server threads may write while the test reads, so the read locks the same object the
		// writer locks.
		lock (Console.Out) return mLog.ToString();
	}

	int[] Requests()
	{
		// Server threads add to mRequests, so the test takes a copy under the server's lock and
		// asserts against that snapshot.
		lock (mServer) return mServer.mRequests.ToArray();
	}

	static T Page<T>() where T : UiPage
	{
		// Find yields null when no visible page is of type T, so the waits can use Page<T>() ==
		// null as their condition.
		return (T)Program.VisiblePages().Find(p => p is T);
	}

	/// <summary>Presses, then waits out the loading block (while the server answers) and the fades.</summary>
	static void Press(string control)
	{
		GameStart.Press(control, 5);
		Until(() => Page<UipSystemBlock>() == null, 5);
		Program.Frames(30);
	}

	/// <summary>A player past the tutorial, owning the first car and chests, taps the title and skips the sign-in.</summary>
	static void ToHub(int chests = 0)
	{
		Program.Start(Save(NotFirst, Pref("GarageManager_Buy_Car_List", 12001), Pref("GarageManager_Own_Car_Count", 1, "i"), Pref("ChestCount", chests, "i")));
		ToTitle();
		Press("UipFirstMain.mBtn");
		Press("UipSignIn.mSkip");
	}

	/// <summary>Full throttle, tilting towards the checkpoint two ahead of the nearest one.</summary>
	static void Drive()
	{
		Player p = G.PlayerMgr.GetHostPlayer();
		Level level = G.LevelMgr.GetCurrentLevel();
		if (p != null && level != null)
		{
			CheckPoint[] cps = level.GetCheckpointList();
			Vector3 pos = p.GetPlayerCraft().GetPosition();
			// Squared distances are enough to find the nearest checkpoint, so no square root is
			// taken.
			int near = 0;
			for (int i = 1; i < cps.Length; i++)
				if ((cps[i].GetPoint() - pos).sqrMagnitude < (cps[near].GetPoint() - pos).sqrMagnitude) near = i;
			// The target wraps around the lap. For example, with 10 checkpoints and the nearest at
			// index 9, the car aims at index 1.
			Vector3 to = (cps[(near + 2) % cps.Length].GetPoint() - pos).normalized;
			// The sign of the y component of forward × target tells which side of the car the
			// target lies on.
			float side = Vector3.Cross(p.GetPlayerCraft().GetRotation() * Vector3.forward, to).y;
			Input.SetKey(KeyCode.UpArrow, true);
			// Steering is -2·side, clamped: a side of 0.3 gives -0.6, and a side of 0.8 saturates
			// at -1.
			Input.SetAcceleration(new Vector3(0, Mathf.Clamp(-2 * side, -1, 1), 0));
		}
		// A frame passes even with no player or level, so the driving loop in the race test keeps
		// the game moving while the race loads.
		Program.Frames(1);
	}

	[Fact]
	public void TitleReachesTheGameServerThroughTheDirectory()
	{
		int port = mServer.Start(IPManager.Instance().GetPort());
		mServer.mSwitch.kClientSwitch.ucaSwitchList[0] = 0;
		ToHub();
		Assert.True(Until(() => !CheatManager.Instance().OpenRankMatch(), 5));
		// The order matters: 5001 first, then 5008, and nothing else.
		Assert.Equal(new[] { 5001, 5008 }, Requests());
		Assert.Equal(port, NetworkManager.GetGSAddr().ushPort);
		Assert.NotNull(Page<UipDefaultBackGround>());
	}

	[Fact]
	public void RankMatchRaceUploadsASignedScoreThatTopsTheList()
	{
		mServer.mLap = 1;
		Serve();
		ToHub();
		Press("UipDefaultBackGround.mRankBtn");
		Assert.True(Until(() => Page<UipRankMatch>().mContext.GetText() == "Rank match", 5));
		Press("UipRankMatch.mConfirmBtn");
		Assert.True(Until(() => Page<UipRankList>() != null, 5));
		Assert.True(Page<UipRankList>().mNoRank.IsVisible());
		Press("UipRankList.mChallengeBtn");
		// The loop is capped at 5000 driven frames while it waits for the result page.
		for (int i = 0; i < 5000 && Page<UipRankResult>() == null; i++)
			Drive();
		Input.SetKey(KeyCode.UpArrow, false);
		Program.Frames(150);
		uint score = PlayerRankerManager.Instance().GetCurScore();
		Assert.True(score > 0);
		Assert.Equal("1", PlayerPrefs.GetString("Ranker_Times"));
		Press("UipRankResult.mBtnUpLoad");
		Press("UipSystemDialog.mOKButton");
		// Confirming the rank match already sends one 5003, as UsageIsUploadedOncePerRun shows, so
		// two 5003 requests are awaited here.
		Assert.True(Until(() => PlayerRankerManager.Instance().GetBestScore() == score && Requests().Count(c => c == 5003) == 2, 5));
		Assert.Contains("[Android] ShowToast(Score uploaded!", Log());
		Press("UipRankResult.mBtnMenu");
		Assert.True(Until(() => Page<UipRankList>() != null, 5));
		UipRankList list = Page<UipRankList>();
		Assert.Equal(1, list.mMyRankLabel.GetCurValue());
		Assert.Equal(score.ToString(), list.mRankList.msgItems[0]._score.GetText());
	}

	[Theory]
	[InlineData(1u, 1000u, 0u)]
	[InlineData(1003u, 0u, 1u)]
	public void ChestOpensThroughTheServerAndPaysItsAward(uint code, uint paid, uint chestsLeft)
	{
		mServer.mOpenChestCode = code;
		Serve();
		ToHub(1);
		uint money = Money();
		Press("UipDefaultBackGround.mShopBtn");
		Press("UipShop.mChest");
		Assert.True(Until(() => Page<UipSystemDialog>() != null, 5));
		Assert.Equal("Lucky chest", Page<UipSystemDialog>().mText.GetText());
		Press("UipSystemDialog.mOKButton");
		Assert.True(Until(() => Log().Contains("ShowToast(1000 coins"), 5));
		Assert.Equal(money + paid, Money());
		Assert.Equal(chestsLeft, PlayerInfoManager.Instance().GetChestCount());
	}

	[Theory]
	[InlineData(_OP_TYPE.RemindUpdate, "mCancelButton")]
	[InlineData(_OP_TYPE.RemindUpdate, "mOKButton")]
	[InlineData(_OP_TYPE.ForceUpdate, "mOKButton")]
	[InlineData(_OP_TYPE.ForceQuit, "mOKButton")]
	public void VersionMismatchIsAnsweredByTheGamesDialogs(_OP_TYPE op, string button)
	{
		mServer.mVersionMismatch = true;
		mServer.mOpType = (byte)op;
		mServer.Start(IPManager.Instance().GetPort());
		ToHub();
		Assert.True(Until(() => Page<UipSystemDialog>() != null, 5));
		Assert.Equal(op == _OP_TYPE.RemindUpdate ? "A new version is out. Update now?" : "This version is no longer supported. Please update the game.",
			Page<UipSystemDialog>().mText.GetText());
		Assert.Equal(op == _OP_TYPE.RemindUpdate, Page<UipSystemDialog>().mCancelButton.IsVisible());
		Press("UipSystemDialog." + button);
		bool later = button == "mCancelButton";
		// Only the cancel button skips opening the update site.
		Assert.Equal(!later, Log().Contains("[Android] OpenWebSite(" + mServer.mWebSite + ")"));
		Assert.Equal(op == _OP_TYPE.ForceQuit, EngineHost.QuitRequested);
		// When the expected value is false, Until runs out its full limit before the assertion
		// holds.
		Assert.Equal(later, Until(() => Requests().Contains(5006), 5));
	}

	[Fact]
	public void SwitchesAndPromotionsComeFromTheServer()
	{
		// Switch 0 is cleared, so rank match stays closed and 5003 must never be requested, as
		// checked at the end.
		mServer.mSwitch.kClientSwitch.ucaSwitchList[0] = 0;
		mServer.mPromote = new G2C_PromoteMsg();
		mServer.mPromote.ucSwitch = 1;
		mServer.mPromote.ucDialogType = 1;
		StringEx.ToUnicodeByte("Race week", mServer.mPromote.caTitle);
		StringEx.ToUnicodeByte("Double coins this week!", mServer.mPromote.caContent);
		StringEx.ToUnicodeByte("http://localhost/week", mServer.mPromote.caLink);
		Serve();
		ToHub();
		Assert.True(Until(() => !CheatManager.Instance().OpenRankMatch(), 5));
		Press("UipDefaultBackGround.mShopBtn");
		Assert.Equal("Double coins this week!", Page<UipSystemDialog>().mText.GetText());
		Press("UipSystemDialog.mOKButton");
		Assert.Contains("[Android] OpenWebSite(http://localhost/week)", Log());
		Program.Frames(30);
		Press("UipDefaultBackGround.mRankBtn");
		Press("UipRankMatch.mConfirmBtn");
		Assert.Equal("Could not get the rank match info.", Page<UipSystemDialog>().mText.GetText());
		Assert.DoesNotContain(5003, Requests());
	}

	[Fact]
	public void UsageIsUploadedOncePerRun()
	{
		Serve();
		ToHub();
		Press("UipDefaultBackGround.mRankBtn");
		Press("UipRankMatch.mConfirmBtn");
		Assert.True(Until(() => Requests().Contains(5003), 5));
		byte[] sent;
		// Single throws unless exactly one user-info upload was recorded, and that single upload
		// is what "once per run" means here.
		lock (mServer) sent = mServer.mUserInfos.Single();
		Assert.Equal(new C2G_UploadUserInfo().GetBytes(), sent);
	}

	[Fact]
	public void WithTheServerStoppedTheGameSaysSoAndPlaysOffline()
	{
		mServer.Start(IPManager.Instance().GetPort());
		// The server is stopped right after starting, so nothing answers on the directory port.
		mServer.Stop();
		ToHub();
		Assert.True(Until(() => Log().Contains("[Android] ShowToast(Cannot connect to the server."), 5));
		Press("UipDefaultBackGround.mRankBtn");
		Assert.True(Until(() => Page<UipSystemDialog>() != null, 5));
		Assert.Equal("Could not get the rank match info.", Page<UipSystemDialog>().mText.GetText());
		Press("UipSystemDialog.mOKButton");
		Press("UipDefaultBackGround.mQuickPlayBtn");
		Assert.NotNull(Page<UipQuickMatch>());
	}

	[Fact]
	public void ALoadingBlockOpenedAfterAnAnsweredOneWaitsItsFullTime()
	{
		Serve();
		ToHub();
		Press("UipDefaultBackGround.mRankBtn");
		// A loading block has been opened and then closed by a server answer before the new block
		// is created.
		Assert.True(Until(() => Page<UipRankMatch>() != null && Page<UipSystemBlock>() == null, 5));
		Program.Frames(1500);
		SystemCaller.Instance().CreateLoadingDialog();
		Program.Frames(500);
		Assert.NotNull(Page<UipSystemBlock>());
	}

	/// <summary>
	/// This builds a frame the way the client does. The key code is the checksum of the plain body,
	/// Pack puts the header in front, Encode transforms the bytes, and PackMessage adds the length
	/// prefix last.
	/// </summary>
	static byte[] Frame(int cmd, NetData data)
	{
		byte[] body = data.GetBytes();
		OnlinePacket p = new OnlinePacket();
		p.SetMsgId(cmd);
		p.SetIMEICode("device-1");
		p.SetSpId(3);
		p.SetCode(1004);
		p.SetBackData(body);
		p.SetKeyCode((ushort)(DataEncoder.CGameEncode.CheckSum(body, body.Length)));
		p.Pack();
		p.Encode();
		return p.PackMessage();
	}

	[Fact]
	public void PacketRoundTrip()
	{
		G2C_RequestRankInfo info = new G2C_RequestRankInfo();
		StringEx.ToUnicodeByte("Rank match", info.caRankTitle);
		byte[] frame = Frame(10006, info);
		// The big-endian prefix counts the whole frame, including its own 4 bytes.
		Assert.Equal(frame.Length, IPAddress.NetworkToHostOrder(BitConverter.ToInt32(frame, 0)));
		// After Encode, the title's UTF-16 bytes no longer appear anywhere in the frame.
		Assert.True(frame.AsSpan().IndexOf(System.Text.Encoding.Unicode.GetBytes("Rank match")) < 0);
		byte[] behind = new byte[frame.Length + 3];
		// A 3-byte offset checks that UnPackMessage reads from beginIndex and not from the start
		// of the buffer.
		frame.CopyTo(behind, 3);
		Assert.NotNull(NetMessage.UnPackMessage(behind, 3, frame.Length));
		// The copy constructor drops the header, so Decode and UnPack must both run before the
		// header fields can be read.
		OnlinePacket q = new OnlinePacket(NetMessage.UnPackMessage(frame, 0, frame.Length));
		Assert.True(q.Decode() && q.UnPack());
		Assert.True(q.IsReady());
		// A second UnPack fails because the packet is already Ready.
		Assert.False(q.UnPack());
		Assert.Equal((10006, "device-1", 3u, 1004u), (q.GetMsgId(), q.GetIMEICode(), q.GetSPId(), q.GetCode()));
		Assert.Equal(DataEncoder.CGameEncode.CheckSum(q.GetBackData(), q.GetBackDataSize()), q.GetKeyCode());
		G2C_RequestRankInfo back = new G2C_RequestRankInfo();
		back.SetBytes(q.GetBackData());
		Assert.Equal("Rank match", back.GetTitle());
		long[] big = new long[1];
		// 2^53+1 is the smallest positive integer a double cannot represent, so this shows that
		// Raw_SetBytes keeps all 64 bits of a long.
		RawNetData.Raw_SetBytes(BitConverter.GetBytes((1L << 53) + 1), new RawNetData.SetBytesParam(0), big);
		Assert.Equal((1L << 53) + 1, big[0]);
	}
}
