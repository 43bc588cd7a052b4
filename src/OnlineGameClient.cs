/*
 * Client for the online protocol that wraps payloads in OnlinePacket or NetPacketBase before
 * handing them to the network layer. The plain SendData path stamps the device id, the platform
 * id, a checksum and encryption. The user-id path stamps the same header without a checksum or
 * encryption, and SendPacketBase sends only the message id and the body. The session id lives in
 * NetworkManager, while the user id is a static shared by all instances.
 */
using System;


[System.Serializable]
public class OnlineGameClient : GameClient
{
	/// <summary>
	/// 5120-byte receive buffer and 102400-byte processing buffer, passed to the base constructor
	/// by whoever creates the client.
	/// </summary>
	public static readonly int REV_BUFF_SIZE = 1024*5;
	public static readonly int PROCESS_BUFF_SIZE = 1024*100;
    
    /// <summary>
    /// Static, so every client instance sees the same user id.
    /// </summary>
    private static uint mSendUserId;
    
	public OnlineGameClient(int receiveBuffSize,int processBuffSize)
        :base(receiveBuffSize,processBuffSize)
	{
	}	
    
    /// <summary>
    /// Always returns 0 after storing the id in NetworkManager.
    /// </summary>
    public static int SetSessionId(ulong sessionId)
    {
        NetworkManager.SetSessionId(sessionId);
        return 0;
    }
    
    public static ulong GetSessionId()
    {
        return NetworkManager.GetSessionId();
    }
    
    public static void SetUserId(uint userid)
    {
        mSendUserId = userid;
    }
    
    public static uint GetUserId()
    {
        return mSendUserId;
    }
    
    /// <summary>
    /// Routes into the OnlinePacket path with zero extra parameters.
    /// </summary>
    public override bool SendData(int cmd, byte[] data)
    {
		return SendData(cmd,0,0,0,data);
    }
    
    public override bool SendData(int cmd, uint userId,byte[] data)
    {
		return SendData(cmd,userId,0,0,0,data);
    }
    
    public bool SendData(int cmd, int param1, int param2, int param3, NetData data)
    {
        return SendData(cmd, param1,param2,param3, data.GetBytes());
    }
    
    /// <summary>
    /// Packet build order matters: the fields and body are set first, the checksum is taken over
    /// the raw body, then Pack serializes and Encode transforms the packed bytes. Any failed step
    /// logs an error and returns false without sending.
    /// </summary>
    public bool SendData(int cmd, int param1, int param2, int param3, byte[] data)
    {
        if( GetSocket() == null )
        {
            DebugLog.Error("SendData: Socket is null.");
            return false;
        }
        
        OnlinePacket sendPacket = new OnlinePacket();
        
        sendPacket.SetMsgId(cmd);
        sendPacket.SetIMEICode( SysInfo.GetDeviceId() ) ;
        sendPacket.SetSpId( VersionManager.Instance().GetPlatformId() );
        sendPacket.SetCode(0u);
        sendPacket.SetBackData(data);
        // The checksum covers the unencoded body bytes; data must be non-null here because its
        // Length is read.
        sendPacket.SetKeyCode( DataEncoder.CGameEncode.CheckSum( data, data.Length ) );

		if ( !sendPacket.Pack() )
		{
			DebugLog.Error("Pack data fail");
			return false;
		}

        if ( !sendPacket.Encode() )
		{
			DebugLog.Error("Encode Data Fail");
			return false;
		}
		return SendNetMessage( sendPacket ); 
    }
    
    public bool SendData(int cmd,uint userId, int param1, int param2, int param3, NetData data)
    {
        return SendData(cmd, userId,param1,param2,param3,data.GetBytes());
    }
		
    /// <summary>
    /// Unlike the overload without a user id, this path sets no key code and skips Encode, so the
    /// packet goes out packed but not encoded.
    /// </summary>
    public bool SendData(int cmd,uint userId,int param1, int param2, int param3, byte[] data)
    {
        if( GetSocket() == null )
        {
            DebugLog.Error("SendData: Socket is null.");
            return false;
        }
        
        OnlinePacket sendPacket = new OnlinePacket();
        
        sendPacket.SetMsgId(cmd);
        sendPacket.SetIMEICode( SysInfo.GetDeviceId() ) ;
        sendPacket.SetSpId( VersionManager.Instance().GetPlatformId() );
        sendPacket.SetCode(0u);
        sendPacket.SetBackData(data);
		
		if ( !sendPacket.Pack() )
		{
			DebugLog.Error("Pack data fail");
			return false;
		}
        
        return SendNetMessage( sendPacket );  
    }
	
	public virtual bool SendPacketBase( int cmd, NetData data )
	{
		return data == null ? false : SendPacketBase( cmd, data.GetBytes() );
	}
	
	/// <summary>
	/// Minimal packet carrying only the message id and body; a null body is refused with false
	/// before anything is built.
	/// </summary>
	public virtual bool SendPacketBase( int cmd, byte[] data )
	{
		if ( data == null )
			return false;
		NetPacketBase sendPacket = new NetPacketBase();
		sendPacket.SetMsgId( cmd );
        sendPacket.SetBackData( data );
		return sendPacket.Pack() ? SendNetMessage( sendPacket ) : false;
	}
	
	private void PrintLogCMD( int cmd ) 
	{
		try
		{
			DebugLog.Log( "Send Cmd: " + cmd );
		}
		catch ( Exception )
		{
			DebugLog.Log( "Send Cmd: " + cmd );
		}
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
