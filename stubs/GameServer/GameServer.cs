// Stands in for the game's directory server and game server: one TCP listener on 127.0.0.1 that answers
// the game's requests in the game's own packet format (its NetMessage/OnlinePacket/NetData classes and
// DataEncoder), one thread per client, everything kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class GameServer
{
	public const int DEFAULT_PORT = 9400;

	// Settings. The directory reply carries code 1004 and mOpType when mVersionMismatch is set; the top list
	// carries the rank race's map, laps and time limit (hundredths of a second); the other replies are the
	// game's own structs, sent as they are (mOpenChestCode 1003 = no award). mPromote (a toast unless set otherwise, null for none) follows every switch reply.
	public bool mVersionMismatch;
	public byte mOpType = (byte)_OP_TYPE.NoneUpdate;
	public string mWebSite = "http://localhost/update";
	public uint mMapId = 1;
	public byte mLap = 2;
	public uint mRaceTime = 18000;
	public uint mOpenChestCode = 1;
	public G2C_RequestRankInfo mRankInfo = new G2C_RequestRankInfo();
	public G2C_GetLotteryChestInfo mChestInfo = new G2C_GetLotteryChestInfo();
	public G2C_OpenLotteryChest mChestAward = new G2C_OpenLotteryChest();
	public G2C_GetClientSwitch mSwitch = new G2C_GetClientSwitch();
	public G2C_PromoteMsg mPromote = new G2C_PromoteMsg();

	// What it was sent (lock the server to read them while it runs). mBest: best score and name by device id.
	public readonly Dictionary<string, RankInfo> mBest = new Dictionary<string, RankInfo>();
	public readonly List<int> mRequests = new List<int>();
	public readonly List<byte[]> mScoreUploads = new List<byte[]>(), mUserInfos = new List<byte[]>(),
		mChestBags = new List<byte[]>(), mIAPActions = new List<byte[]>();

	private string mScoreKey;
	private TcpListener mListener;
	private int mPort;
	private readonly List<Socket> mClients = new List<Socket>();

	public GameServer()
	{
		mRankInfo.mTitleFontSize = 20;
		StringEx.ToUnicodeByte("Rank match", mRankInfo.caRankTitle);
		mRankInfo.mInfoFontSize = 16;
		StringEx.ToUnicodeByte("Beat the clock: the best scores top the list.", mRankInfo.caRankInfo);
		LotteryChestInfo chest = mChestInfo.kInfo;
		StringEx.ToUnicodeByte("Lucky chest", chest.caInfo);
		chest.ucNum = 1;
		mChestAward.unCoin = 1000;
		mChestAward.kAward.unId = 1;
		StringEx.ToUnicodeByte("1000 coins", mChestAward.kAward.caDes);
		mSwitch.kClientSwitch.ucaSwitchList[0] = 1;	// rank match open (CheatManager)
		mPromote.ucSwitch = 1;	// shown as a toast (dialog type 0)
		StringEx.ToUnicodeByte("Race week: double coins!", mPromote.caContent);
	}

	/// <summary>
	/// Listens on 127.0.0.1:port (0 picks a free port) and returns the bound port.
	/// </summary>
	public int Start(int port)
	{
		// NetData caches field lists in plain static dictionaries; filling them here keeps the client
		// threads (and a game running in the same process) from adding to them at the same time.
		foreach (Type t in typeof(NetData).Assembly.GetTypes())
			if (t.IsSubclassOf(typeof(NetData)))
				Warm.Fields(t);
		NetData.GetByteCount(typeof(RankInfo));
		mScoreKey = IEMKeysManager.Instance().GetKeys(23692);

		mListener = new TcpListener(IPAddress.Loopback, port);
		mListener.Start();
		mPort = ((IPEndPoint)mListener.LocalEndpoint).Port;
		new Thread(Accept) { IsBackground = true }.Start();
		return mPort;
	}

	public void Stop()
	{
		mListener?.Stop();
		lock (mClients)
		{
			foreach (Socket s in mClients)
				s.Close();
			mClients.Clear();
		}
	}

	private void Accept()
	{
		try
		{
			while (true)
			{
				Socket s = mListener.AcceptSocket();
				lock (mClients)
					mClients.Add(s);
				new Thread(() => Serve(s)) { IsBackground = true }.Start();
			}
		}
		catch (Exception) { }	// the listener was stopped
	}

	/// <summary>
	/// Reads frames (big-endian total length, then the encoded header and payload) until the client
	/// closes; a packet that does not decode or whose checksum is wrong closes the connection.
	/// </summary>
	private void Serve(Socket s)
	{
		try
		{
			using (NetworkStream ns = new NetworkStream(s, true))
			{
				byte[] head = new byte[NetMessage.HEAD_SIZE];
				while (true)
				{
					ns.ReadExactly(head, 0, head.Length);
					int total = IPAddress.NetworkToHostOrder(BitConverter.ToInt32(head, 0));
					if (total <= head.Length || total > OnlineGameClient.PROCESS_BUFF_SIZE)
						break;
					byte[] buf = new byte[total];
					Buffer.BlockCopy(head, 0, buf, 0, head.Length);
					ns.ReadExactly(buf, head.Length, total - head.Length);
					OnlinePacket p = new OnlinePacket(NetMessage.UnPackMessage(buf, 0, total));
					if (!p.Decode() || !p.UnPack() || DataEncoder.CGameEncode.CheckSum(p.GetBackData(), p.GetBackDataSize()) != p.GetKeyCode())
					{
						Console.WriteLine("GameServer: bad packet refused");
						break;
					}
					lock (this)
						Handle(ns, p);
				}
			}
		}
		catch (Exception) { }	// closed by either side
		lock (mClients)
			mClients.Remove(s);
	}

	private void Handle(Stream ns, OnlinePacket p)
	{
		int cmd = p.GetMsgId();
		string id = p.GetIMEICode();
		byte[] d = p.GetBackData();
		mRequests.Add(cmd);
		Console.WriteLine("GameServer: " + cmd + " from " + id);
		switch (cmd)
		{
			case 5001:
			{
				G2C_ServerInfo info = new G2C_ServerInfo();
				info.kServerInfo.ucaIp = ((IPEndPoint)mListener.LocalEndpoint).Address.GetAddressBytes();
				info.kServerInfo.ushPort = (ushort)mPort;
				StringEx.ToUnicodeByte(mWebSite, info.uchArrWebSite);
				info.uchOPType = mOpType;
				Send(ns, p, 10001, mVersionMismatch ? 1004u : 1u, info);
				break;
			}
			case 5002:
			{
				// The score counts only if its signature checks out (see Signed).
				mScoreUploads.Add(d);
				bool ok = Signed(d, mScoreKey);
				if (ok)
				{
					RankInfo best;
					if (!mBest.TryGetValue(id, out best))
						mBest[id] = best = new RankInfo();
					Buffer.BlockCopy(d, 0, best.caName, 0, C2G_UploadScore.caName_SIZE);
					best.unScore = Math.Max(best.unScore, BitConverter.ToUInt32(d, 34));
				}
				Send(ns, p, 10002, ok ? 1u : 1001u, null);
				break;
			}
			case 5003:
			{
				G2C_TopList top = new G2C_TopList();
				List<KeyValuePair<string, RankInfo>> order = mBest.OrderByDescending(e => e.Value.unScore).ToList();
				for (int i = 0; i < order.Count; ++i)
				{
					if (i < G2C_TopList.kaRanking_SIZE)
						top.kaRanking[i] = order[i].Value;
					if (order[i].Key == id)
					{
						top.unRank = (uint)(i + 1);
						top.caName = order[i].Value.caName;
						top.unScore = order[i].Value.unScore;
					}
				}
				top.mMapId = mMapId;
				top.mLap = mLap;
				top.mRaceTime = mRaceTime;
				Send(ns, p, 10003, 1, top);
				break;
			}
			case ChestManager.CMD_GET_CHEST_INFO:
				Send(ns, p, 10004, 1, mChestInfo);
				break;
			case ChestManager.CMD_OPEN_CHEST:
				Send(ns, p, 10005, mOpenChestCode, mChestAward);
				break;
			case 5006:
				mUserInfos.Add(d);
				break;
			case 5007:
				Send(ns, p, 10006, 1, mRankInfo);
				break;
			case CheatManager.CMD_GET_CLIENT_SWITCH:
				Send(ns, p, 10007, 1, mSwitch);
				if (mPromote != null)
					Send(ns, p, 10009, 1, mPromote);
				break;
			case CheatManager.CMD_UPLOAD_CHEST_BAG:
				mChestBags.Add(d);
				Send(ns, p, 10010, 1, null);
				break;
			case CheatManager.CMD_UPLOAD_IAP:
				mIAPActions.Add(d);
				Send(ns, p, 10011, 1, null);
				break;
		}
	}

	/// <summary>
	/// C2G_UploadScore on the wire: name[34], score, map, lap (byte), car, car level (byte), car score,
	/// four ushort counts, race time, verify[16]. The signature is MD5_16 of the numbers as decimal
	/// text followed by the key, as C2G_UploadScore.Encode makes it.
	/// </summary>
	private static bool Signed(byte[] d, string key)
	{
		if (d.Length != 80)
			return false;
		string s = BitConverter.ToUInt32(d, 34) + "" + BitConverter.ToUInt32(d, 38) + d[42] + BitConverter.ToUInt32(d, 43) + d[47]
			+ BitConverter.ToUInt32(d, 48) + BitConverter.ToUInt16(d, 52) + BitConverter.ToUInt16(d, 54) + BitConverter.ToUInt16(d, 56)
			+ BitConverter.ToUInt16(d, 58) + BitConverter.ToUInt32(d, 60) + key;
		byte[] v = new byte[C2G_UploadScore.caVerify_SIZE];
		Encrypt.ToMD5_16(s, v);
		return v.SequenceEqual(d.Skip(64));
	}

	/// <summary>
	/// Sends as OnlineGameClient does: header (echoing the device and sp ids) and payload, checksum of the
	/// payload, Pack, Encode, then the length-prefixed frame.
	/// </summary>
	private static void Send(Stream ns, OnlinePacket req, int cmd, uint code, NetData data)
	{
		byte[] body = data == null ? new byte[0] : data.GetBytes();
		OnlinePacket p = new OnlinePacket();
		p.SetMsgId(cmd);
		p.SetIMEICode(req.GetIMEICode());
		p.SetSpId(req.GetSPId());
		p.SetCode(code);
		p.SetBackData(body);
		p.SetKeyCode(DataEncoder.CGameEncode.CheckSum(body, body.Length));
		p.Pack();
		p.Encode();
		byte[] frame = p.PackMessage();
		ns.Write(frame, 0, frame.Length);
	}

	private class Warm : NetData
	{
		public static void Fields(Type t)
		{
			GetFieldInfo(t);
		}
	}

	/// <summary>
	/// GameServer [port [opType [website]]]: an opType answers the directory request with code 1004
	/// (version mismatch) and that operation type.
	/// </summary>
	public static void Main(string[] args)
	{
		GameServer server = new GameServer();
		if (args.Length > 1)
		{
			server.mVersionMismatch = true;
			server.mOpType = byte.Parse(args[1]);
		}
		if (args.Length > 2)
			server.mWebSite = args[2];
		int port = server.Start(args.Length > 0 ? int.Parse(args[0]) : DEFAULT_PORT);
		Console.WriteLine("GameServer listening on 127.0.0.1:" + port);
		Thread.Sleep(Timeout.Infinite);
	}
}
