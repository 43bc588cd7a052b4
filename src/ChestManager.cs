using UnityEngine;
using System;

/// <summary>
/// The lottery chest: chests won in races (PlayerInfoManager's ChestCount) are opened through the
/// game server, which tells what is on offer (C2G_GetLotteryChestInfo) and draws the award
/// (C2G_OpenLotteryChest). An award is coins (unCoin) and/or a prop (unItemType 1..4, unCnt of it).
/// </summary>
[Serializable]
public class ChestManager
{
	public const int CMD_GET_CHEST_INFO = 5004;
	public const int CMD_OPEN_CHEST = 5005;
	private const string OPEN_CHEST_TIMES = "ChestManager_Open_Chest_Times";
	private static ChestManager mInstance;
	private uint mOpenChestTimes;

	public ChestManager()
	{
		mOpenChestTimes = PlayerSettingsManager.Instance().GetUInt(OPEN_CHEST_TIMES);
	}

	public static ChestManager Instance()
	{
		if(mInstance == null)
			mInstance = new ChestManager();
		return mInstance;
	}

	public virtual uint GetOpenChestTimes()
	{
		return mOpenChestTimes;
	}

	/// <summary>
	/// The chest-won animation after a won race.
	/// </summary>
	public virtual void PopChest()
	{
		UipPopChest page = G.UiMgr.GetUiPage(typeof(UipPopChest)) as UipPopChest;
		if(page && !page.IsVisible())
			page.ShowModal();
	}

	/// <summary>
	/// Needs the SIM code first: it is asked for, and the pages' GetIMSI call back here once it comes.
	/// </summary>
	public virtual void ShowChestPage()
	{
		if(!PlayerRankerManager.Instance().IsGetCode())
		{
			PlayerRankerManager.Instance().LoadIMSICode();
			return;
		}
		ConnectToDo todo = new ConnectToDo();
		todo.mToDo = RequestInfo;
		LoginManager.Instance().ConnectServer(todo);
	}

	public virtual void ReceiveInfo(G2C_GetLotteryChestInfo msg)
	{
		SystemCaller.Instance().CancelLoadingDialog();
		G.NetworkMgr.EndClient();
		CallSysDialog csd = new CallSysDialog();
		csd.mTitle = GameMessageManager.Instance().GetString(1039);
		csd.mText = msg.kInfo.GetInfo();
		csd.mOKText = GameMessageManager.Instance().GetString(1020);
		// With no chest held, or none on offer, the info is only shown.
		if(PlayerInfoManager.Instance().GetChestCount() == 0 || msg.kInfo.GetNum() == 0)
		{
			SystemCaller.Instance().CreateWarningDialog(csd);
			return;
		}
		csd.mCancelText = GameMessageManager.Instance().GetString(1066);
		csd.mOKCallBack = OpenChest;
		SystemCaller.Instance().CreateSysDialog(csd);
	}

	/// <summary>
	/// Code 1003 means no award: the chest is kept. Otherwise one chest is spent and the award paid.
	/// </summary>
	public virtual void ReceiveChestReward(G2C_OpenLotteryChest msg, uint code)
	{
		SystemCaller.Instance().CancelLoadingDialog();
		G.NetworkMgr.EndClient();
		LCAwardUnit unit = msg.GetUnit();
		if(code != 1003u)
		{
			PlayerInfoManager.Instance().ChestAddition(-1);
			++mOpenChestTimes;
			PlayerSettingsManager.Instance().SetUInt(OPEN_CHEST_TIMES, mOpenChestTimes);
			PlayerSettingsManager.Instance().Save();
			if(msg.GetCoin() > 0)
				WalletManager.Instance().MoneyAddition((int)msg.GetCoin());
			if(unit.GetItemType() != 0)
				PlayerInfoManager.Instance().PropAddition((int)unit.GetItemType(), (int)unit.GetCnt());
		}
		SystemCaller.Instance().CreateToast(unit.GetDesc());
	}

	private bool OpenChest(object obj)
	{
		ConnectToDo todo = new ConnectToDo();
		todo.mToDo = RequestOpen;
		LoginManager.Instance().ConnectServer(todo);
		return true;
	}

	private void RequestInfo()
	{
		if(G.GameClient_GS != null)
			G.GameClient_GS.SendData(CMD_GET_CHEST_INFO, new C2G_GetLotteryChestInfo());
	}

	private void RequestOpen()
	{
		if(G.GameClient_GS != null)
			G.GameClient_GS.SendData(CMD_OPEN_CHEST, new C2G_OpenLotteryChest(WalletManager.Instance().GetCurrMoney()));
	}
}
