using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The client switches the game server sends (G2C_GetClientSwitch), and the purchase records sent
/// back to it. All of it goes through NetworkManager's thief client, which is connected when needed.
/// Switch bytes (1 = on): 0 rank match open, 1 show the gift-bag animation, 2..5 gift bags
/// 38609..38612 ordered without their confirm page. Before the server answers, rank match is
/// open and the rest off.
/// </summary>
[Serializable]
public class CheatManager
{
	public const int CMD_GET_CLIENT_SWITCH = 5008;
	public const int CMD_UPLOAD_CHEST_BAG = 5010;
	public const int CMD_UPLOAD_IAP = 5011;
	private const int SWITCH_RANK_MATCH = 0;
	private const int SWITCH_SHOW_ANIM = 1;
	private const int SWITCH_NO_CONFIRM = 2;
	private const int NO_CONFIRM_FIRST_ACTION = 38609;
	private const int NO_CONFIRM_LAST_ACTION = 38612;

	private static CheatManager mInstance;
	private ClientSwitchInfo mSwitch;
	private List<int> mSendCmdList = new List<int>();
	private List<NetData> mSendDataList = new List<NetData>();

	public static CheatManager Instance()
	{
		if(mInstance == null)
			mInstance = new CheatManager();
		return mInstance;
	}

	public virtual void ReceiveCheat(G2C_GetClientSwitch msg)
	{
		mSwitch = msg.kClientSwitch;
	}

	public virtual void RequestCheat()
	{
		Send(CMD_GET_CLIENT_SWITCH, new C2G_GetClientSwitch());
	}

	public virtual bool OpenRankMatch()
	{
		return mSwitch == null || mSwitch.ucaSwitchList[SWITCH_RANK_MATCH] != 0;
	}

	public virtual bool IsNeedShowAnim()
	{
		return mSwitch != null && mSwitch.ucaSwitchList[SWITCH_SHOW_ANIM] != 0;
	}

	public virtual bool IsNoConfirm(int action)
	{
		return mSwitch != null && action >= NO_CONFIRM_FIRST_ACTION && action <= NO_CONFIRM_LAST_ACTION
			&& mSwitch.ucaSwitchList[SWITCH_NO_CONFIRM + action - NO_CONFIRM_FIRST_ACTION] != 0;
	}

	/// <summary>
	/// The SMS order code of the gift bags (chest key and number), shown on the about page.
	/// </summary>
	public virtual string GetSMString()
	{
		if(mSwitch == null)
			return string.Empty;
		return (StringEx.FromUnicodeByte(mSwitch.ucaChestKey) + " " + StringEx.FromUnicodeByte(mSwitch.ucaChestNumber)).Trim();
	}

	/// <summary>
	/// A gift bag is being ordered: records it unpaid, with whether the player confirmed it.
	/// </summary>
	public virtual void OrderChestBag(int action)
	{
		UploadIAPCode((uint)action, 0u);
		PlayerInfoManager.Instance().ResetConfirmState();
	}

	/// <summary>
	/// A gift bag was paid: sends the SIM code with the order code it was bought through.
	/// </summary>
	public virtual void UploadChestBag(int action)
	{
		string key = mSwitch == null ? string.Empty : StringEx.FromUnicodeByte(mSwitch.ucaChestKey);
		string number = mSwitch == null ? string.Empty : StringEx.FromUnicodeByte(mSwitch.ucaChestNumber);
		Send(CMD_UPLOAD_CHEST_BAG, new C2G_UploadChestBag(PlayerRankerManager.Instance().GetIMSICode(), key, number));
	}

	public virtual void UploadIAPCode(uint action, uint money)
	{
		C2G_UploadIAPAction msg = new C2G_UploadIAPAction(action, money);
		msg.uchIsConfirm = (byte)(PlayerInfoManager.Instance().IsConfirm() ? 1 : 0);
		Send(CMD_UPLOAD_IAP, msg);
	}

	/// <summary>
	/// Queues the packet; it goes out at once on a connected thief client, else once one connects.
	/// A failed connection drops the queue.
	/// </summary>
	private void Send(int cmd, NetData data)
	{
		mSendCmdList.Add(cmd);
		mSendDataList.Add(data);
		GameClient_Thief client = G.NetworkMgr.GetThiefClient();
		if(client != null && client.IsConnected())
		{
			Flush();
		}
		else if(client == null)
		{
			ConnectToDo todo = new ConnectToDo();
			todo.mToDo = Flush;
			todo.mFailToDo = Clear;
			LoginManager.Instance().ConnectServerThief(todo);
		}
	}

	private void Flush()
	{
		GameClient_Thief client = G.NetworkMgr.GetThiefClient();
		for(int i = 0; client != null && i < mSendCmdList.Count; ++i)
			client.SendData(mSendCmdList[i], mSendDataList[i]);
		Clear();
	}

	private void Clear()
	{
		mSendCmdList.Clear();
		mSendDataList.Clear();
	}
}
