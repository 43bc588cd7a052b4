/*
 * Handles a side connection to the game-server address, reporting to its own IThiefClientObserver
 * instead of the shared game-client observer. Connect results run the pending Thief ConnectToDo
 * from NetworkManager, and a failure also ends this client. The pending entry is cleared
 * afterwards in both cases. Packets are decoded like in the other clients and routed by raw
 * message id: 10007 and 10009 reach the switch and push handlers, while 10010 and 10011 just
 * return true.
 */
using System;
using System.Net.Sockets;

[System.Serializable]
public class GameClient_Thief : OnlineGameClient
{
	protected IThiefClientObserver mThiefClientObserver;
	
	public GameClient_Thief() : base( OnlineGameClient.REV_BUFF_SIZE, OnlineGameClient.PROCESS_BUFF_SIZE ) 
	{
	}
	
	/// <summary>
	/// Holds a single observer; registering again replaces it.
	/// </summary>
	public virtual bool RegisterThiefNotify(IThiefClientObserver notify)
	{
		mThiefClientObserver = notify;
		return true;
	}
	
	/// <summary>
	/// Clears the observer whatever argument is passed.
	/// </summary>
	public virtual bool UnregisterThiefNotify(IThiefClientObserver notify)
	{
		mThiefClientObserver = null;
		return true;
	}
	
	protected override void OnConnectStateChanged(EConnectState state)
	{
		// Read before the switch. Unlike the other clients, nothing here depends on an observer
		// being set.
		ConnectToDo netToDo = G.NetworkMgr.GetThiefConnectToDo();
		switch (state)
		{
			case EConnectState.Succeed:
			{
				if (netToDo != null && netToDo.mToDo != null)
					netToDo.mToDo();
				
				break;
			}
			case EConnectState.Fail:
			{
				if (netToDo != null && netToDo.mFailToDo != null)
					netToDo.mFailToDo();
				
				G.NetworkMgr.EndThiefClient();
				break;
			}
		}
		
		G.NetworkMgr.SetThiefConnectToDo( null );
	}
	
	protected override void OnDisconnected(EDisconnectReason reason)
	{
		if (mThiefClientObserver != null)
		{
			mThiefClientObserver.OnThiefClientDisconnected( reason );
			G.NetworkMgr.SetThiefConnectToDo( null );
			// Cleared together with the observer, so later disconnect events skip this block.
			mThiefClientObserver = null;
		}
	}
	
	protected override void OnReceiveData(NetMessage message)
	{
		OnlinePacket packet = new OnlinePacket(message);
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
		bool ret = false;
		switch (cmd)
		{
			case 10010:
				ret = Process_UploadChestBag();
				break;
			case 10011:
				ret = Process_UploadIAP();
				break;
			case 10007:
				ret = Process_Switch(data, msgCode);
				break;
			case 10009:
				ret = Process_GetGamePush(data, msgCode);
				break;
		}
		
		return ret;
	}
	
	bool Process_UploadChestBag()
	{
		return true;
	}
	
	bool Process_UploadIAP()
	{
		return true;
	}
	
	bool Process_Switch(byte[] data, uint msgCode)
	{
		// Code 1005 returns false before the payload is parsed.
		if ( msgCode == 1005u )
			return false;
		
		G2C_GetClientSwitch retMsg = new G2C_GetClientSwitch();
		retMsg.SetBytes( data );
		
		CheatManager.Instance().ReceiveCheat( retMsg );
		return true;
	}
	
	bool Process_GetGamePush(byte[] data, uint msgCode)
	{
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
