/*
 * Connects to the host that IPManager names, asks it for server info and then hands off to the
 * game-server connection. When the connection succeeds it sends a C2G_ServerInfo as message 5001.
 * The reply passes through OnReceiveData, ProcessCmd and Process_GetSvrList, which store the
 * address in NetworkManager, end this client and open the game-server and Thief connections for
 * whichever pending ConnectToDo is set. When the connection fails it runs both pending failure
 * callbacks and clears them.
 */
using System;
using System.Net.Sockets;

[System.Serializable]
public class GameClient_Dir : OnlineGameClient
{
	public GameClient_Dir() : base( OnlineGameClient.REV_BUFF_SIZE, OnlineGameClient.PROCESS_BUFF_SIZE ) 
	{
	}
	
	protected override void OnConnectStateChanged(EConnectState state)
	{
		if (mGameClientObserver != null)
			mGameClientObserver.OnGameClientConnectState( state );
		
		switch (state)
		{
			case EConnectState.Succeed:
			{
				C2G_ServerInfo kSrvInfo = new C2G_ServerInfo();
				SendData( 5001, kSrvInfo);
				break;
			}
			case EConnectState.Fail:
			{
				SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1056));
				SystemCaller.Instance().CancelLoadingDialog();
				
				// Both callbacks are read and run before the two clears below, the Thief one
				// first.
				ConnectToDo netToDo;
				netToDo = G.NetworkMgr.GetThiefConnectToDo();
				if (netToDo != null && netToDo.mFailToDo != null)
				{
					netToDo.mFailToDo();
				}
				
				netToDo = G.NetworkMgr.GetConnectToDo();
				if (netToDo != null && netToDo.mFailToDo != null)
				{
					netToDo.mFailToDo();
				}
				
				G.NetworkMgr.SetConnectToDo( null );
				G.NetworkMgr.SetThiefConnectToDo( null );
				// EndClient clears NetworkManager's reference to this client and parks it in the
				// unused list.
				G.NetworkMgr.EndClient();
				break;
			}
		};
	}

	protected override void OnDisconnected(EDisconnectReason reason)
	{
		if (mGameClientObserver != null)
		{
			mGameClientObserver.OnGameClientDisconnected( reason );
			// A disconnect with reason Self stays silent. Any other reason shows a toast and drops
			// the pending game-server callback.
			if (reason != EDisconnectReason.Self)
			{
				SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1057));
				SystemCaller.Instance().CancelLoadingDialog();
				
				G.NetworkMgr.SetConnectToDo( null );
			}
			// Cleared so that later events from this client reach no observer.
			mGameClientObserver = null;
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
			case (int)G2C.SERVER_INFO:
				ret = Process_GetSvrList(data, msgCode);
				break;
		}
		
		return ret;
	}
	
	bool Process_GetSvrList(byte[] data, uint msgCode)
	{
		G2C_ServerInfo retMsg = new G2C_ServerInfo();
		retMsg.SetBytes( data );

		// Code 1004 goes to LoginManager and no connection is made. Any other code is taken as
		// carrying a usable address.
		if (msgCode == 1004u)
		{
			LoginManager.Instance().VersionNotMatch( retMsg );
		}
		else
		{
			NetworkManager.SetGSAddr( retMsg.GetServerInfo() );
			
			// Ending first sends this socket through EndClient into the unused list.
			// ConnectWebGameHost, called next, would otherwise only drop the reference.
			G.NetworkMgr.EndClient();
			
			ConnectToDo netToDo;
			netToDo = G.NetworkMgr.GetConnectToDo();
			if ( netToDo != null )
				G.NetworkMgr.ConnectWebGameHost();
			
			netToDo = G.NetworkMgr.GetThiefConnectToDo();
			if (netToDo != null)
				G.NetworkMgr.ConnectThief();
		}
		return true;
	}
	
	public override void Main()
	{
		
	}
}
