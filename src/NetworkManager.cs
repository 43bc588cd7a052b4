/*
 * Owns the client connections and the static session and address state they share.
 * ConnectWebDirHost opens the directory client, and its reply stores the game-server address
 * through SetGSAddr. ConnectWebGameHost and ConnectThief then open their clients to that address,
 * and each pending ConnectToDo decides which of them run. Ended clients go into an unused list
 * that Update keeps ticking until UpdateUnuseClient drops them. As IGameClientObserver it forwards
 * connect and disconnect events to registered INotifyGameClient listeners, deferring removals made
 * during a broadcast until the broadcast ends.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

[System.Serializable]
public class NetworkManager : IGameClientObserver, IThiefClientObserver
{
	//member var
	GameClient mGameClient;
	GameClient_Thief mThiefClient;
	/// <summary>
	/// Pending callbacks for the current game and Thief connect attempts. The clients run them and
	/// then set them back to null.
	/// </summary>
	ConnectToDo mConnectToDo;
	ConnectToDo mThiefConnectToDo;
	/// <summary>
	/// Static, so these ids and the address are shared by every manager instance and outlive any
	/// single client.
	/// </summary>
	static ulong mSessionId = 0;
	static ushort mLoginServerId = 0;
	static ushort mGameServerId = 0;
	
	List<INotifyGameClient> mGameClientNotifyList = new List<INotifyGameClient>();
	
	/// <summary>
	/// True while a notify loop runs. UnregisterGameClientNotify then queues into
	/// mPendingDelGCNotifyList instead of changing the list being walked.
	/// </summary>
	bool mLockGameClientDeleteNotify = false;
	
	List<INotifyGameClient> mPendingDelGCNotifyList = new List<INotifyGameClient>();

	static NetAddr mGS_Addr = null;
	
	UDPClient mUdpClient = null;
	/// <summary>
	/// Clients ended by EndClient or EndThiefClient, kept so that Update keeps ticking them until
	/// UpdateUnuseClient removes them.
	/// </summary>
	List<GameClient> mUnuseClientList = new List<GameClient>();
	
	public static NetAddr GetGSAddr()
	{
		return mGS_Addr;
	}
	
	public static void SetGSAddr(NetAddr addr)
	{
		mGS_Addr = addr;
	}
	
	public static bool IsVaildAddr()
	{
		// Valid only when an address has been set and its port is non-zero.
		return mGS_Addr != null && mGS_Addr.IsVaild();
	}
	
	public static ushort GetGameServerId()
	{
		return mGameServerId;
	}
	
	public static ushort GetLoginServerId()
	{
		return mLoginServerId;
	}
	
	public static ulong GetSessionId()
	{
		return mSessionId;
	}
	
	public static void SetLoginServerId(ushort id)
	{
		mLoginServerId = id;
	}
	
	public static void SetSessionId(ulong id)
	{
		mSessionId = id;
	}
	
	public static void SetGameServerId(ushort id)
	{
		mGameServerId = id;
	}
	
	public static IPAddress GetIp()
    {
    	// Resolves this machine's own host name and returns the first address found.
    	IPHostEntry ipEntry = Dns.GetHostEntry(Dns.GetHostName());
    	return ipEntry.AddressList[0];
    }
	
	//member fun
	public virtual void SetConnectToDo(ConnectToDo todo)
	{
		mConnectToDo = todo;
	}
	
	public virtual ConnectToDo GetConnectToDo()
	{
		return mConnectToDo;
	}
	
	public virtual void SetThiefConnectToDo(ConnectToDo todo)
	{
		mThiefConnectToDo = todo;
	}
	
	public virtual ConnectToDo GetThiefConnectToDo()
	{
		return mThiefConnectToDo;
	}
	
	public virtual void Timeout()
	{
		if (mGameClient != null)
		{
		}
	}
	
	public virtual bool IsHost()
	{		
		return false;
	}
	
	public virtual bool IsClient()
	{
		return mGameClient != null;
	}
	
	public virtual GameClient GetClient()
	{
		return mGameClient;
	}
	
	public virtual GameClient_Thief GetThiefClient()
	{
		return mThiefClient;
	}
	
	public virtual UDPClient GetUDPClient()
	{
		return mUdpClient;
	}
	
	public virtual bool CreateUdpClient()
	{
		// Only one UDP client is kept; a second call returns false without creating another.
		if(mUdpClient != null)
		{
			return false;
		}
		
		UDPClient_Thief tmp = new UDPClient_Thief();
		bool bRet = false;
       	// A false Create result and a thrown exception both end in the same log and a false
       	// return, leaving mUdpClient unset.
       	try
       	{
       		bRet = tmp.Create();
       	}
        catch(Exception e)
        {
        	DebugLog.Error(e);
        }
        
        if (!bRet)
        {
       		DebugLog.Error("UDP can not create!!");
			return false;      	
        }
        
		// Stored before Bind, and reset to null if Bind fails.
		mUdpClient = tmp;
		
		// Points at the IPManager host, the same one the directory client connects to.
		mUdpClient.SetEndPoint(IPManager.Instance().GetIP(), IPManager.Instance().GetPort());

		if( !tmp.Bind( ) )
		{
			DebugLog.Error("UDP can not connect!!");
			mUdpClient = null;
			return false;
		}
		
		return true;
	}
	
	public virtual bool ConnectWebDirHost()
	{
		// Refuses while any game client exists, whether directory or game server.
		if (mGameClient != null)
		{
			DebugLog.Error("GameClient has been create!!");
			return false;
		}
		
		GameClient_Dir tmp = new GameClient_Dir();
		bool bRet = false;
       	try
       	{
       		bRet = tmp.Create();
       	}
        catch(Exception e)
        {
        	DebugLog.Error(e);
        }
        
        if (!bRet)
        {
       		DebugLog.Error("GameClient_Dir can not create!!");
			return false;      	
        }
        
		// Assigned and registered before Connect, so state callbacks raised during Connect already
		// reach this manager. Both steps are undone if Connect returns false.
		mGameClient = tmp;
		tmp.RegisterNotify( this );
		
		if( !tmp.Connect( IPManager.Instance().GetIP( ), IPManager.Instance().GetPort( ) ) )
		{
			DebugLog.Error("GameClient_Dir can not connect!!");
			mGameClient = null;
			tmp.UnregisterNotify( this );
			return false;
		}
		
		return true;
	}
	
	public virtual bool ConnectWebGameHost()
	{
		// An existing client is unregistered and dropped here without RealEndSocket, which is why
		// GameClient_Dir calls EndClient first.
		if (mGameClient != null)
		{
			mGameClient.UnregisterNotify( this );
			mGameClient = null;
		}
		
		// Needs the address stored from the server-info reply, with a non-zero port.
		if (!IsVaildAddr())
		{
			Debug.Log("Missing Target Host");
			return false;
		}
		
		GameClient_GameServer tmp = new GameClient_GameServer();
		bool bRet = false;
       	try
       	{
       		bRet = tmp.Create();
       	}
        catch(Exception e)
        {
        	DebugLog.Error(e);
        }
        
        if (!bRet)
        {
       		DebugLog.Error("GameClient can not create!!");
			return false;      	
        }
        
		// Read only after Create succeeds. The same stored address serves both this client and the
		// Thief client.
		IPAddress ip = new IPAddress( GetGSAddr().ucaIp );
		ushort port = GetGSAddr().ushPort;
		
		mGameClient = tmp;
		tmp.RegisterNotify( this );
		
		if( !tmp.Connect( ip, port ) )
		{
			DebugLog.Error("GameClient can not create!!");
			mGameClient = null;
			tmp.UnregisterNotify( this );
			return false;
		}
		
		return true;
	}
	
	public virtual bool ConnectThief()
	{
		// Unlike ConnectWebGameHost, an existing Thief client is not replaced; the call fails
		// instead.
		if (mThiefClient != null)
		{
			DebugLog.Error("GameClientT has been create!!");
			return false;
		}
		
		if (!IsVaildAddr())
		{
			Debug.Log("TMissing Target Host");
			return false;
		}
		
		GameClient_Thief tmp = new GameClient_Thief();
		bool bRet = false;
       	try
       	{
       		bRet = tmp.Create();
       	}
        catch(Exception e)
        {
        	DebugLog.Error(e);
        }
        
        if (!bRet)
        {
       		DebugLog.Error("GameClientT can not create!!");
			return false;      	
        }
        
		IPAddress ip = new IPAddress( GetGSAddr().ucaIp );
		ushort port = GetGSAddr().ushPort;
		
		mThiefClient = tmp;
		tmp.RegisterThiefNotify( this );
		
		if( !tmp.Connect( ip, port ) )
		{
			DebugLog.Error("GameClientT can not create!!");
			mThiefClient = null;
			tmp.RegisterThiefNotify( this );
			return false;
		}
		
		return true;
	}
	
	public virtual bool EndClient()
	{
		return EndClient( EDisconnectReason.Self );
	}
	
	public virtual bool EndClient(EDisconnectReason reason)
	{
		if (mGameClient == null)
			return false;
		
		// The manager stops observing the client before RealEndSocket closes it. The client then
		// moves to the unused list and both references are cleared.
		mGameClient.UnregisterNotify( this );
		mGameClient.RealEndSocket();
		
		GameClient gClient = mGameClient;
		mUnuseClientList.Add( gClient );
		
		// Cleared even when mGameClient was the directory client.
		G.GameClient_GS = null;
		mGameClient = null;
		
		return true;
	}
	
	void UpdateUnuseClient(float deltaTime)
	{
		// Removals are collected first and applied after the loop, so indices stay valid while
		// iterating.
		List<GameClient> delList = new List<GameClient>();
		for (int i = 0; i < mUnuseClientList.Count; ++i)
		{
			if (mUnuseClientList[i] == null)
				continue;
			
			// Each parked client keeps receiving Update calls until it is removed.
			mUnuseClientList[i].Update( deltaTime );
			if (!mUnuseClientList[i].IsRealEndSocket() || mUnuseClientList[i].GetSocket() == null)
				delList.Add( mUnuseClientList[i] );
				
		}
		
		if (delList.Count > 0)
		{
			for (int j = 0; j < delList.Count; ++j)
			{
				if (delList[j] != null)
					mUnuseClientList.Remove( delList[j] );
			}
			delList.Clear();
		}
	}
	
	public virtual bool EndThiefClient()
	{
		return EndThiefClient( EDisconnectReason.Self ); 
	}
	
	public virtual bool EndThiefClient(EDisconnectReason reason)
	{
		if (mThiefClient == null)
			return false;
		
		mThiefClient.UnregisterThiefNotify( this );
		mThiefClient.RealEndSocket();
		
		GameClient gClient = mThiefClient;
		mUnuseClientList.Add( gClient );
		
		mThiefClient = null;
		
		return true;
	}
	
	public virtual bool RegisterGameClientNotify(INotifyGameClient notify)
	{
		// Duplicates are rejected with false, so each listener is held at most once.
		if (mGameClientNotifyList.Contains( notify ))
			return false;
		
		mGameClientNotifyList.Add( notify );
		return true;
	}
	
	public virtual bool UnregisterGameClientNotify(INotifyGameClient notify)
	{
		// Returns true even when notify was never registered.
		if (!mLockGameClientDeleteNotify)
			mGameClientNotifyList.Remove( notify );
		else
			mPendingDelGCNotifyList.Add( notify );
		
		return true;
	}
	
	void BeginNotifyGameClient()
	{
		mLockGameClientDeleteNotify = true;
	}
	
	void EndNotifyGameClient()
	{
		mLockGameClientDeleteNotify = false;
		// Queued removals are applied once the broadcast ends. Removing a listener that is not in
		// the list does nothing.
		if (mPendingDelGCNotifyList.Count > 0)
		{
			for (int i = 0; i < mPendingDelGCNotifyList.Count; ++i)
				mGameClientNotifyList.Remove( mPendingDelGCNotifyList[i] );
			mPendingDelGCNotifyList.Clear();
		}
	}
	
	bool TryConnect(GameClient client, IPAddress ipAddr, int port)
	{
		if (client == null)
		{
			DebugLog.Error("Client is null!!!");
			return false;
		}
		
		
		if (ipAddr == null)
		{
			DebugLog.Error("IP is NULL!!!");
			return false;
		}
		
		if ( !client.Connect( ipAddr, port ) )
		{
			return false;
		}
		
		return true;
	}
	
	public virtual void Update(float deltaTime)
	{
		// Order each tick: game client, UDP client, Thief client, then the parked clients.
		if (mGameClient != null)
			mGameClient.Update( deltaTime );
		
		if (mUdpClient != null)
			mUdpClient.Update( deltaTime );
		
		if (mThiefClient != null)
			mThiefClient.Update( deltaTime );
		
		UpdateUnuseClient( deltaTime );
	}
	
	public virtual void FixedUpdate(float deltaTime)
	{
		if (mGameClient != null)
			mGameClient.FixedUpdate( deltaTime );
		
		if (mThiefClient != null)
			mThiefClient.FixedUpdate( deltaTime );
	}
	
	public virtual void OnApplicationQuit()
	{
		// Each live client is disconnected with reason Self. Parked clients are not touched.
		if (mGameClient != null)
			mGameClient.Disconnect( EDisconnectReason.Self );
		
		if (mUdpClient != null)
			mUdpClient.Disconnect( EDisconnectReason.Self );
		
		if (mThiefClient != null)
			mThiefClient.Disconnect( EDisconnectReason.Self );
	}
	
	//Mark - IGameClientObserver implements
	public virtual void OnGameClientConnectState(EConnectState state)
	{
		// Listeners may unregister themselves from inside the callback. The lock defers that
		// removal so the index loop is not disturbed.
		BeginNotifyGameClient();
		for (int i = 0; i < mGameClientNotifyList.Count; ++i)
			mGameClientNotifyList[i].OnGameClientConnectState( state );
		EndNotifyGameClient();
	}
	
	public virtual void OnGameClientDisconnected(EDisconnectReason reason)
	{
		BeginNotifyGameClient();
		for (int i = 0; i < mGameClientNotifyList.Count; ++i)
			mGameClientNotifyList[i].OnGameClientDisconnected( reason );
		EndNotifyGameClient();
		
		// After the listeners run, both client references are dropped as in EndClient, but the
		// client is not parked.
		G.GameClient_GS = null;
		mGameClient = null;
	}
	
	public virtual void OnThiefClientDisconnected(EDisconnectReason reason)
	{
		// Only the reference is cleared; the Thief client is not added to the unused list.
		mThiefClient = null;
	}
	
	public virtual void Main()
	{
	}
	
}
