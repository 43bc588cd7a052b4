/*
 * Base network client that keeps one observer and funnels every SendData overload into the two raw
 * byte[] forms. The byte[] forms only log an error and return false here, so a subclass must
 * override them before any data can go out. Payload objects are serialized with GetBytes before
 * they reach those forms. The receive and connection hooks are left empty for subclasses to fill.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 游戏客户端虚类
/// </summary>
[System.Serializable]
public class GameClient : NetClient
{
	/// <summary>
	/// Single observer slot; registering a second observer replaces the first.
	/// </summary>
	protected IGameClientObserver mGameClientObserver;
	public GameClient ( int receiveBuffSize, int processBuffSize ) : base ( receiveBuffSize, processBuffSize )
	{
	}
	
	public virtual bool RegisterNotify( IGameClientObserver notify )
	{
		mGameClientObserver = notify;
		return true;
	}

	public virtual bool UnregisterNotify( IGameClientObserver notify )
	{
		// Clears the slot whatever observer is passed in.
		mGameClientObserver = null;
		return true;
	}
	
	public virtual bool SendData( int cmd, byte[] data )
	{
		DebugLog.Error("must be override by child!");
		return false;
	}
	
	public virtual bool SendData( int cmd )
	{
		// Passes a null body for commands that carry no payload; the overriding byte[] form has to
		// accept null.
		byte[] data = null;
		return SendData( cmd, data );
	}
	
	public virtual bool SendData( int cmd, NetData data )
	{
		return SendData( cmd, data.GetBytes() );
	}
	
	public virtual bool SendData(int cmd,uint userId, byte[] data)
	{
		DebugLog.Error("must be override by child!");
		return false;
	}

	public virtual bool SendData(int cmd,uint userId, NetData data)
	{
		return SendData(cmd, userId, data.GetBytes());
	}
	
	/// <summary>
	/// Serializes each item in array order and joins the bytes into one body. For example, two
	/// items of 4 and 8 bytes give a 12-byte body in a single send.
	/// </summary>
	public virtual bool SendData ( int cmd, NetData[] netDataList )
	{
		List<byte> byteList = new List<byte>();
		for ( int i = 0; i < netDataList.Length; ++i )
			byteList.AddRange( netDataList[i].GetBytes() );
		return SendData( cmd, byteList.ToArray() );
	}
	
	public virtual bool SendData( int cmd, RawNetData data )
	{
		// A null RawNetData is refused with false instead of being sent.
		return data == null ? false : SendData( cmd, data.GetBytes() );
	}

	protected override void OnReceiveData( NetMessage message )
	{
	}

	protected override void OnConnectStateChanged( EConnectState state )
	{
	}

	protected override void OnDisconnected( EDisconnectReason reason )
	{
		
	}	
}
