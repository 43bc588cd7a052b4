/*
 * Handles the game-server connection. Once connected it publishes itself as G.GameClient_GS, sends
 * the user data and runs the pending ConnectToDo. It routes decoded replies by message id to the
 * ranking, chest, switch and push managers. Each Process_ method fills the matching G2C message
 * from the payload with SetBytes and passes it on, and msgCode decides a few branches. Connect and
 * disconnect handling only act while an observer is registered, and both clear NetworkManager's
 * pending ConnectToDo whatever the outcome.
 */
using System;
using System.Net.Sockets;

using Boo.Lang.Runtime;

[System.Serializable]
public class GameClient_GameServer : OnlineGameClient
{
	public GameClient_GameServer() : base( OnlineGameClient.REV_BUFF_SIZE, OnlineGameClient.PROCESS_BUFF_SIZE )
	{
	}
	
	protected override void OnConnectStateChanged(EConnectState state)
	{
		// All handling, the callbacks included, is skipped when no observer is set, for example
		// after OnDisconnected has cleared it.
		if (mGameClientObserver != null)
		{
			mGameClientObserver.OnGameClientConnectState( state );
			
			switch (state)
			{
				case EConnectState.Succeed:
				{
					// Set before mToDo runs, so the callback can reach this client through
					// G.GameClient_GS.
					G.GameClient_GS = this;
					PlayerSettingsManager.Instance().SendUserData();
					
					ConnectToDo netToDo = G.NetworkMgr.GetConnectToDo();
					if (netToDo != null && netToDo.mToDo != null)
						netToDo.mToDo();
					
					break;
				}
				case EConnectState.Fail:
				{
					// The client is ended before the callback, so mFailToDo finds no game client
					// in NetworkManager.
					G.NetworkMgr.EndClient();
					SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1056));
					SystemCaller.Instance().CancelLoadingDialog();
					ConnectToDo netToDo = G.NetworkMgr.GetConnectToDo();
					if (netToDo != null && netToDo.mFailToDo != null)
						netToDo.mFailToDo();
					break;
				}
			}
			// Cleared after either branch, so a later state change does not run the same callback
			// again.
			G.NetworkMgr.SetConnectToDo( null );
		}
	}
	
	protected override void OnDisconnected(EDisconnectReason reason)
	{
		if (mGameClientObserver != null)
		{
			mGameClientObserver.OnGameClientDisconnected( reason );
			if (reason != EDisconnectReason.Self)
			{
				SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1057));
				SystemCaller.Instance().CancelLoadingDialog();
			}
			
			// Unlike in the directory client, the pending callback and G.GameClient_GS are cleared
			// for every reason, Self included.
			G.NetworkMgr.SetConnectToDo( null );
			G.GameClient_GS = null;
			mGameClientObserver = null;
		}
	}
	
	protected override void OnReceiveData(NetMessage message)
	{
		OnlinePacket packet = new OnlinePacket(message);
		// A packet that fails Decode is logged and dropped without trying UnPack. One that fails
		// UnPack logs its total message size.
		if (!packet.Decode())
		{
			DebugLog.Error("can't decode packet");
		}
		else if (!packet.UnPack())
		{
			DebugLog.Error("can't unpack packet!! size: " + message.GetTotalMessageSize());
		}
		else
		{
			ProcessCmd(packet.GetMsgId(), 
				packet.GetIMEICode(), 
				(uint)packet.GetCode(), 
				packet.GetBackData());
		}
	}
	
	protected virtual bool ProcessCmd(int cmd, string userId, uint msgCode, byte[] data)
	{
		// Returns false for any id not listed here; otherwise it returns the handler's result.
		bool ret = false;
		switch (cmd)
		{
			case (int)G2C.UPLOAD_SCORE:
				ret = Process_UploadScore(data, msgCode);
				break;
			case (int)G2C.TOP_LIST:
				ret = Process_TopList(data, msgCode);
				break;
			case (int)G2C.GET_LOTTERY_CHEST_INFO:
				ret = Process_GetChestInfo(data, msgCode);
				break;
			case (int)G2C.OPEN_LOTTERY_CHEST:
				ret = Process_OpenChest(data, msgCode);
				break;
			case (int)G2C.GET_RANK_INFO:
				ret = Process_RankInfo(data);
				break;
			case (int)G2C.GET_CLIENT_SWITCH:
				ret = Process_Switch(data, msgCode);
				break;
			case (int)G2C.G2C_GET_PROMOTE_MSG:
				ret = Process_GetGamePush(data, msgCode);
				break;
		}
		
		return ret;
	}
	
	bool Process_UploadScore(byte[] data, uint msgCode)
	{
		G2C_UploadScore retMsg = new G2C_UploadScore();
		retMsg.SetBytes( data );
		
		// Code 1 reports success and code 1001 reports failure to the ranker. Any other code does
		// nothing but still returns true.
		switch (msgCode)
		{
			case 1:
				PlayerRankerManager.Instance().UploadSuccess();
				break;
			case 1001u:
				PlayerRankerManager.Instance().UploadFail();
				break;
		}
		
		return true;
	}
	
	bool Process_TopList(byte[] data, uint msgCode)
	{
		G2C_TopList retMsg = new G2C_TopList();
		retMsg.SetBytes( data );
		
		// Code 1002 only adds a toast. The score, name and list are applied either way.
		if (1002u == msgCode)
			SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1058) );
		
		PlayerRankerManager.Instance().UpdateBestScore( retMsg.GetScore() );
		PlayerRankerManager.Instance().UpdateUserName( retMsg.GetName() );
		PlayerRankerManager.Instance().ReceiveTopList( retMsg );
		
		return true;
	}
	
	bool Process_GetChestInfo(byte[] data, uint msgCode)
	{
		G2C_GetLotteryChestInfo retMsg = new G2C_GetLotteryChestInfo();
		retMsg.SetBytes( data );
		
		ChestManager.Instance().ReceiveInfo( retMsg );
		
		return true;
	}

	bool Process_OpenChest(byte[] data, uint msgCode)
	{
		G2C_OpenLotteryChest retMsg = new G2C_OpenLotteryChest();
		retMsg.SetBytes( data );
		
		// The chest manager also receives msgCode, so it decides what each code means.
		ChestManager.Instance().ReceiveChestReward( retMsg, msgCode );
		
		return true;
	}
	
	bool Process_RankInfo(byte[] data)
	{
		G2C_RequestRankInfo retMsg = new G2C_RequestRankInfo();
		retMsg.SetBytes( data );
		
		PlayerRankerManager.Instance().ReceiveRankInfo( retMsg );
		
		return true;
	}
	
	bool Process_Switch(byte[] data, uint msgCode)
	{
		// Code 1005 returns false before parsing, so the payload is never read.
		if ( msgCode == 1005u )
			return false;
		
		G2C_GetClientSwitch retMsg = new G2C_GetClientSwitch();
		retMsg.SetBytes( data );
		
		CheatManager.Instance().ReceiveCheat( retMsg );
		return true;
	}
	
	bool Process_GetGamePush(byte[] data, uint msgCode)
	{
		// As with the switch reply, code 1006 returns false without parsing.
		if (msgCode == 1006u)
			return false;
		
		G2C_PromoteMsg retMsg = new G2C_PromoteMsg();
		retMsg.SetBytes( data );
		GamePusherManager.Instance().ReceivePushUnit( retMsg );
		return true;
	}
	
	public override void Main()
	{
		
	}
}
