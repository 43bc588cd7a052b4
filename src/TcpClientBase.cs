/*
 * Runs a TCP client on a non-blocking socket, using the asynchronous Begin/End socket calls, and
 * delivers its results to the owner through virtual On* hooks. Connect only records the endpoint
 * and queues an event, and the BeginConnect call happens later inside a pump. Once connected, the
 * socket always has one receive pending and at most one send in flight. Completion callbacks and
 * the pump share the socket, the queues, the buffers and the flags under mSocketLock. Callbacks do
 * not call hooks directly: they queue EventInfo records, and Update or ProcessEvent drains them,
 * so the hooks run on whichever thread calls those methods. The expected order is Create, then
 * Connect, then Update called regularly; SendNetMessage only works after a ConnectState Succeed.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using CGameEncode;

/////////////////////////////////////////////////
// Tcp Client-Socket的机制不大一样。
[System.Serializable]
public class TcpClientBase
{
    // 连接30秒超时。
    private const float CONNECTING_TIMEOUT = 30f;

    /// <summary>
    /// Keys under which each event's PDTable carries its payload; the ProcessNotify_ handlers read
    /// values back with the same keys, so a key renamed on one side must be renamed on the other.
    /// </summary>
    private const string EVENT_PARAM_MESSAGE = "message";
    private const string EVENT_PARAM_SEND_ID = "SendID";
    private const string EVENT_PARAM_DISCONNECT_REASON = "reason";
    private const string EVENT_PARAM_CONNECT_STATE = "state";
    private int mPort;
    private IPAddress mIpAddress;
    private IPEndPoint mIpEndPoint;
    private Socket mSocket;
    /// <summary>
    /// Guards every field that both the pump and the asynchronous callbacks touch; methods whose
    /// names end in _NoLock expect the caller to hold it already.
    /// </summary>
    private SocketLock mSocketLock;
    // List
    private List<SendBlock> mSendBufferList;
    /// <summary>
    /// Backlog of received chunks that did not fit in mProcessBuff, kept in arrival order; chunks
    /// move into mProcessBuff only from the head, so the byte order of the stream is preserved.
    /// </summary>
    private List<byte[]> mRecvBufferList;
    // receive
    private int mReceiveBuffSize;
    /// <summary>
    /// Single landing buffer for every BeginReceiveFrom; it is reused for each read, and the next
    /// receive is issued only after the callback has copied the bytes out.
    /// </summary>
    private byte[] mReceiveBuff;
    // process
    private int mProcessBuffSize;
    /// <summary>
    /// Reassembly buffer: bytes 0 up to mCurProcessFillSize - 1 hold received stream data that has
    /// not yet been parsed into whole messages.
    /// </summary>
    private byte[] mProcessBuff;
    private int mCurProcessFillSize;
    // state.
    private bool mIsConnecting;
    /// <summary>
    /// realtimeSinceStartup when Connect was accepted; 0 means no timer is running, and
    /// TickConnectingTimeout relies on that.
    /// </summary>
    private float mBeginConnectingTime;
    private bool mIsConnected;

    // 断开后10秒强制清理自己。
    private const float DISCONNECT_TIMEOUT = 10f;
    /// <summary>
    /// Set by RealEndSocket together with mRealEndCountDown, which holds the realtimeSinceStartup
    /// at that call; TickDisconnect forces a Disconnect once DISCONNECT_TIMEOUT seconds have passed
    /// since then.
    /// </summary>
    private bool mRealEndSocket;
    private float mRealEndCountDown;

    /////////////////////////////////////////////////
    private UIntIDGenerator mSendIDGenerator;

    // notify
    [System.Serializable]
    private enum EEventType
    {
        /// <summary>
        /// ProcessNotify routes each value to its ProcessNotify_ handler; Resend carries an empty
        /// table, Connect carries ip and port, and the others carry one key each.
        /// </summary>
        SendDataFinish,
        ReceiveData,
        Disconnect,
        ConnectState,
        Connect,
        Resend,
    }
    /// <summary>
    /// One queued notification: an event type plus an optional PDTable payload, built by
    /// AddEvent_NoLock and consumed once by ProcessNotify.
    /// </summary>
    [System.Serializable]
    private class EventInfo
    {
        private EEventType mType;
        private PDTable mParam;
        public EventInfo(EEventType type)
        {
            mType = type;
            mParam = null;
        }
        public virtual EEventType GetEventType()
        {
            return mType;
        }
        public virtual PDTable GetParam()
        {
            return mParam;
        }
        public virtual void SetParam(PDTable param)
        {
            mParam = param;
        }
    }

    /// <summary>
    /// Double-buffered event queue: producers append to mEventListSwitch under the lock, PopEvent
    /// drains mEventList, and SwitchEvent swaps the two lists.
    /// </summary>
    List<EventInfo> mEventList;
    List<EventInfo> mEventListSwitch;

    /////////////////////////////////////////////////
    public TcpClientBase (int receiveBuffSize, int processBuffSize)
    {
        mPort = 0;
        mIpAddress = null;
        mIpEndPoint = null;

        mSocket = null;
        mSocketLock = new SocketLock();

        mSendBufferList = new List<SendBlock>();
        mRecvBufferList = new List<byte[]>();
    
        // A non-positive size leaves the matching buffer null and only logs an error; the receive
        // path later reads both buffers, so both sizes should be positive.
        mReceiveBuffSize    = receiveBuffSize;
        mReceiveBuff        = null;
        if( mReceiveBuffSize > 0 )
        {
            mReceiveBuff = new byte[mReceiveBuffSize];
        }
        else
        {
            DebugLog.Error("[TcpClientBase] Receive Buffer not set!!!");
        }
        mProcessBuffSize    = processBuffSize;
        mProcessBuff        = null;
        if( mProcessBuffSize > 0 )
        {
            mProcessBuff = new byte[mProcessBuffSize];
        }
        else
        {
            DebugLog.Error("[TcpClientBase] Process Buffer not set!!!");
        }
        mCurProcessFillSize = 0;

        // None connect.
        mIsConnecting           = false;
        mBeginConnectingTime    = 0;
        mIsConnected            = false;

        // IDs from this generator tag each queued send and come back through OnSendDataFinish.
        mSendIDGenerator        = new UIntIDGenerator();

        mEventList          = new List<EventInfo>();
        mEventListSwitch    = new List<EventInfo>();
    }

    /// <summary>
    /// Kernel socket buffer sizes applied in Create, 128 * 1024 = 131072 bytes each; they are
    /// separate from the application buffers sized in the constructor.
    /// </summary>
    static readonly private int SOCKET_REVC_BUFF_SIZE = 128 * 1024;
    static readonly private int SOCKET_SEND_BUFF_SIZE = 128 * 1024;

    public virtual bool IsRealEndSocket()
    {
        return mRealEndSocket;
    }
    /// <summary>
    /// Starts the forced-cleanup timer; TickDisconnect checks it on each Update.
    /// </summary>
    public virtual void RealEndSocket()
    {
        mRealEndSocket = true;
        // For example, a call at t = 100 s leads to Disconnect(Self) on the first Update at or
        // after t = 110 s, provided no connect is in progress and a socket exists.
        mRealEndCountDown = Time.realtimeSinceStartup;
    }

    public virtual Socket GetSocket()
    {
        return mSocket;
    }

    /////////////////////////////////////////////////
    private uint GetReceiveBufferSize()
    {
        return (uint)mReceiveBuffSize;
    }
    private uint GetProcessBufferSize()
    {
        return (uint)mProcessBuffSize;
    }

    /////////////////////////////////////////////////
    // Event 消息程序
    private void AddEvent_NoLock( EEventType type, PDTable param )
    {
        // Appends only to the back list, under the lock the caller already holds; an event added
        // here becomes visible to PopEvent only after the next SwitchEvent.
        try
        {
            EventInfo notifyInfo = new EventInfo( type );
            notifyInfo.SetParam( param );
            mEventListSwitch.Add( notifyInfo );
        }
        catch( System.Exception e )
        {
            DebugLog.Error(e);
        }
    }
    private void SwitchEvent()
    {
        // Swaps the lists under the lock, so producers always append to whichever list the pump is
        // not reading; after a full drain the list that was read is empty and becomes the new back
        // list.
        mSocketLock.Lock();
        try
        {
            List<EventInfo> temp = mEventList;
            mEventList = mEventListSwitch;
            mEventListSwitch = temp;
        }
        catch( System.Exception e )
        {
            DebugLog.Error(e);
        }
        mSocketLock.Unlock();
    }
    private EventInfo PopEvent()
    {
        // Takes events first in, first out, taking the lock once per event so callbacks can keep
        // adding between pops.
        EventInfo notifyInfo = null;
        mSocketLock.Lock();
        try
        {
            if( mEventList.Count > 0 )
            {
                notifyInfo = mEventList[0];
                mEventList.RemoveAt(0);
            }
        }
        catch( System.Exception e )
        {
            DebugLog.Error(e);
        }
        mSocketLock.Unlock();
        return notifyInfo;
    }
    private void NotifyPump()
    {
        // Drains the front list and then swaps, so an event queued before pump N is handled in
        // pump N+1. Events queued while a handler runs, such as a repeated Resend, also wait for
        // the next pump.
        for( EventInfo i = PopEvent(); i != null; i = PopEvent() )
        {
            try
            {
                ProcessNotify( i );
            }
            catch( System.Exception e )
            {
                DebugLog.Error(e);
            }
        }
        SwitchEvent();
    }
    private void ProcessNotify( EventInfo notifyInfo )
    {
        // Event types without a branch here are dropped without any notice.
        EEventType eType = notifyInfo.GetEventType();
        if( eType == EEventType.ReceiveData )
        {
            ProcessNotify_ReceiveData( notifyInfo );
        }
        else if( eType == EEventType.SendDataFinish )
        {
            ProcessNotify_SendDataFinish( notifyInfo );
        }
        else if( eType == EEventType.Disconnect )
        {
            ProcessNotify_Disconnect( notifyInfo );
        }
        else if( eType == EEventType.ConnectState )
        {
            ProcessNotify_ConnectState( notifyInfo );
        }
        else if( eType == EEventType.Connect )
        {
            ProcessNotify_Connect( notifyInfo );
        }
        else if( eType == EEventType.Resend )
        {
            ProcessNotify_Resend( notifyInfo );
        }
    }

    /////////////////////////////////////////////////
    public virtual void Update( float deltaTime )
    {
        // The timeout check runs before the pump so a Fail it queues is switched in at the end of
        // this pump; any Disconnect queued by TickDisconnect waits for the next Update.
        TickConnectingTimeout();

        NotifyPump();

        TickDisconnect();
    }
    public virtual void ProcessEvent()
    {
        // Two pumps deliver everything queued before this call: the first drains the current front
        // list and swaps in the back list, and the second drains that list.
        NotifyPump();
        NotifyPump();
    }

    /////////////////////////////////////////////////
    public virtual bool Create()
    {
        // Builds a new IPv4 TCP socket only when none exists and the client is not marked
        // connected; in any other case it logs and returns false.
        bool bSucessCreate = false;
        mSocketLock.Lock();
        try
        {
            if( mSocket == null )
            {
                if( !mIsConnected )
                {
                    mSocket = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
                    mSocket.SendBufferSize  = SOCKET_SEND_BUFF_SIZE;
                    mSocket.ReceiveBufferSize = SOCKET_REVC_BUFF_SIZE;
                    
                    // Non-blocking mode; every operation after this goes through the Begin/End
                    // calls and their callbacks.
                    mSocket.Blocking = false;
                    bSucessCreate = true;
                }
                else
                {
                    DebugLog.Error("[TcpClientBase] socket still connect!!!!");
                }
            }
            else
            {
                DebugLog.Error("[TcpClientBase] Socket has been create!!");
            }
        }
        catch( System.Exception e )
        {
            DebugLog.Error(e);
        }
        mSocketLock.Unlock();
        return bSucessCreate;
    }
    public virtual bool Connect( System.Net.IPAddress ip, int port )
    {
        // Returns true once the endpoint is stored and a Connect event is queued; the actual
        // BeginConnect happens later, in ProcessNotify_Connect during a pump.
        bool bSucessCall = false;
        mSocketLock.Lock();
        try
        {
            if( mSocket != null )
            {
                if( !mIsConnecting )
                {
                    if( !mIsConnected )
                    {
                        try
                        {
                            /////////////////////////////////////////////////
                            mPort = port;
                            mIpAddress = ip;
                            // An out-of-range port makes the IPEndPoint constructor throw; the
                            // inner catch logs it and Connect returns false without entering the
                            // connecting state.
                            mIpEndPoint = new IPEndPoint( mIpAddress, mPort );

                            PDTable param = new PDTable();
                            param.SetObject("ip", mIpAddress);
                            param.SetObject("port", mPort);
                            AddEvent_NoLock( EEventType.Connect, param );
                            bSucessCall = true;

                            // The 30 second timeout is measured from here, so it includes the pump
                            // delay before BeginConnect is issued.
                            mIsConnecting = true;
                            mBeginConnectingTime = Time.realtimeSinceStartup;
                        }
                        catch( System.Exception e )
                        {
                            DebugLog.Error(e);
                        }
                    }
                    else
                    {
                        DebugLog.Error("[TcpClientBase] socket still connect!!!!");
                    }
                }
                else
                {
                    DebugLog.Error("[TcpClientBase] the socket is connecting!!!!");
                }
            }
            else
            {
                DebugLog.Error("[TcpClientBase] Socket has not been create!!");
            }
        }
        catch( System.Exception e )
        {
            DebugLog.Error(e);
        }
        mSocketLock.Unlock();
        return bSucessCall;
    }
    /////////////////////////////////////////////////
    public virtual void Disconnect( EDisconnectReason reason )
    {
        mSocketLock.Lock();
        try
        {
            if( mSocket != null )
            {
                if( !mIsConnecting )
                {
                    // mSocket is cleared before shutdown so that later callbacks for the old
                    // socket fail their handle checks and leave the client state alone.
                    Socket oldSocket = mSocket;
                    mSocket = null;
                    
                    bool bBeginDisconnect = false;
                    // A socket that never connected is simply closed; a connected one is shut down
                    // both ways and then disconnected asynchronously, and
                    // DisconnectServer_Callback finishes that disconnect.
                    if( !oldSocket.Connected )
                    {
                        oldSocket.Close();
                        bBeginDisconnect = true;
                    }
                    else
                    {
                        try
                        {
                            oldSocket.Shutdown( SocketShutdown.Both );
                            DisconnectParam param = new DisconnectParam( this, oldSocket );
                            oldSocket.BeginDisconnect( false, DisconnectServer_Callback, param );
                            bBeginDisconnect = true;
                        }
                        catch( System.Exception e )
                        {
                            DebugLog.Error(e);
                        }
                    }
                        
                    // Unparsed bytes, pending sends and the receive backlog are dropped, so a
                    // later connection starts with empty stream state.
                    mCurProcessFillSize = 0;
                    mSendBufferList.Clear();
                    mRecvBufferList.Clear();
                    mIsConnected = false;

                    // A Disconnect event is queued only if Close or BeginDisconnect was reached;
                    // if Shutdown throws, the socket is still detached but no OnDisconnected is
                    // raised.
                    if( bBeginDisconnect )
                    {
                        PDTable param2 = new PDTable();
                        param2.SetObject(EVENT_PARAM_DISCONNECT_REASON, reason);
                        AddEvent_NoLock( EEventType.Disconnect, param2 );
                    }
                }
                else
                {
                    DebugLog.Error( GetType(), "[TcpClientBase:Disconnect] Socket is still Connecting!!!!");
                }
            }
            else
            {
                DebugLog.Error( GetType(), "[TcpClientBase:Disconnect] Socket has not been create!!");
            }
        }
        catch( System.Exception e )
        {
            DebugLog.Error(e);
        }
        mSocketLock.Unlock();
    }
    /////////////////////////////////////////////////
    public virtual bool IsConnected()
    {
        // Reads the flag under the lock because the connect callback may set it concurrently.
        bool isConnected = false;
        mSocketLock.Lock();
        isConnected = mIsConnected;
        mSocketLock.Unlock();
        return isConnected;
    }

    /////////////////////////////////////////////////
    public virtual bool SendNetMessage( NetMessage message )
    {
        return SendNetMessage(message, null);
    }
    public virtual bool SendNetMessage( NetMessage message, uint[] rtID )
    {
        bool bSucessCall = false;
        // OnBeforeSend is called before PackMessage; returns false for a null message, a null
        // packed result, or any refusal from SendServer_Coroutine.
        if (message != null)
        {
            // 加工
            OnBeforeSend( message );

            byte[] sendData = message.PackMessage();
            if( sendData != null )
            {
                bSucessCall = SendServer_Coroutine( sendData, rtID );
            }
        }
        return bSucessCall;
    }

    /////////////////////////////////////////////////
    // Connect.
    [System.Serializable]
    private class ConnectParam
    {
        /// <summary>
        /// Captures mSocket when BeginConnect is issued so the callback can tell whether the socket
        /// has since been replaced or cleared.
        /// </summary>
        public TcpClientBase mClient;
        public Socket mSocket;
        public ConnectParam( TcpClientBase client )
        {
            mClient = client;
            mSocket = mClient.mSocket;
        }
        public virtual TcpClientBase GetClient()
        {
            return mClient;
        }
        public virtual Socket GetSocket()
        {
            return mSocket;
        }
    }
    private void ConnectServer_Callback( System.IAsyncResult ar )
    {
        bool bSucess = false;
        // The lock is taken only after the state object is validated; a missing param or client
        // returns without queuing any connect event.
        ConnectParam connectParam = ar.AsyncState as ConnectParam;
        if( connectParam == null )
        {
            DebugLog.Error("ConnectServer_Callback: connectParam is null.");
            return;
        }

        TcpClientBase client = connectParam.GetClient();
        if( client == null )
        {
            DebugLog.Error("ConnectServer_Callback: TcpClientBase is null.");
            return;
        }
        if( client != this )
        {
            DebugLog.Error("DisconnectServer_Callback: not this instance.");
        }

        mSocketLock.Lock();
        try
        {
            bSucess = false;
            Socket socket   = connectParam.GetSocket();
            // Completes the connect only if the socket that started it is still the current one;
            // if it is not, bSucess stays false and a Fail is reported.
            if( ( socket != null )&&
                ( mSocket != null )&&
                ( socket.Handle == mSocket.Handle) )
            {
                socket.EndConnect(ar);
                if( socket.Connected )
                {
                    bSucess = true;
                }
            }
        }
        catch( System.Exception )
        {
        }
        finally
        {
            // Every path through the callback queues exactly one ConnectState event and clears the
            // connecting flag and timer, including when EndConnect throws.
            if( !bSucess )
            {
                PDTable param = new PDTable();
                param.SetObject(EVENT_PARAM_CONNECT_STATE, EConnectState.Fail);
                AddEvent_NoLock( EEventType.ConnectState, param );
            }
            else
            {
                mIsConnected = true;

                PDTable param = new PDTable();
                param.SetObject(EVENT_PARAM_CONNECT_STATE, EConnectState.Succeed);
                AddEvent_NoLock( EEventType.ConnectState, param );
            }

            mIsConnecting = false;
            mBeginConnectingTime = 0;

        }
        mSocketLock.Unlock();

        // begin receive coroutine.
        if( bSucess )
        {
            // Starts the receive loop after the lock is released; ReceiveServer_Coroutine takes
            // the lock itself.
            ReceiveServer_Coroutine();
        }
    }
    private void TickConnectingTimeout()
    {
        mSocketLock.Lock();
        try
        {
            // Only a pending connect on a live socket is timed; mBeginConnectingTime == 0 means
            // the connect callback or a failed BeginConnect already settled it.
            if( mIsConnecting && ( mBeginConnectingTime != 0 ) && ( !mIsConnected ) && ( mSocket != null ))
            {
                if( ( Time.realtimeSinceStartup - mBeginConnectingTime ) >= CONNECTING_TIMEOUT )
                {
                    // For example, Connect at t = 5 s and no callback by t = 35 s gives a Fail;
                    // the socket stays open, and a late connect callback would still queue its own
                    // ConnectState.
                    mIsConnecting = false;
                    mBeginConnectingTime = 0;

                    PDTable param = new PDTable();
                    param.SetObject(EVENT_PARAM_CONNECT_STATE, EConnectState.Fail);
                    AddEvent_NoLock( EEventType.ConnectState, param );
                }
            }
        }
        catch( System.Exception e )
        {
            DebugLog.Error(e);
        }
        mSocketLock.Unlock();
    }
    /////////////////////////////////////////////////
    // 断开10秒后强制强制转到主循环清理自己
    private void TickDisconnect()
    {
        // 强制清理线程。
        mSocketLock.Lock();
        try
        {
            // The forced cleanup waits while a connect is pending, and does nothing once the
            // socket is gone.
            if (mRealEndSocket && !mIsConnecting && (mSocket != null))
            {
                if ((Time.realtimeSinceStartup - mRealEndCountDown) >= DISCONNECT_TIMEOUT)
                {
                    // The flags are reset before Disconnect so the cleanup fires only once per
                    // RealEndSocket call.
                    mIsConnecting     = false;
                    mRealEndCountDown = 0;
                    mRealEndSocket    = false;

                    Debug.Log("Process finish-" + this);

                    Disconnect(EDisconnectReason.Self);
                }
            }
        }
        catch (System.Exception e)
        {
            DebugLog.Error(e);
        }
        mSocketLock.Unlock();
    }

    /////////////////////////////////////////////////
    // Disconnect
    [System.Serializable]
    private class DisconnectParam
    {
        /// <summary>
        /// Carries the detached socket, because mSocket is already null when this disconnect
        /// completes.
        /// </summary>
        public TcpClientBase mClient;
        public Socket mSocket;
        public DisconnectParam( TcpClientBase client, Socket socket )
        {
            mClient = client;
            mSocket = socket;
        }
        public virtual TcpClientBase GetClient()
        {
            return mClient;
        }
        public virtual Socket GetSocket()
        {
            return mSocket;
        }
        
    }
    private void DisconnectServer_Callback(System.IAsyncResult ar)
    {
        DisconnectParam disconnectParam = ar.AsyncState as DisconnectParam;
        if( disconnectParam == null )
        {
            DebugLog.Error( GetType(), "DisconnectServer_Callback: disconnectParam is null.");
            return;
        }
        
        TcpClientBase client = disconnectParam.GetClient();
        if( client == null )
        {
            DebugLog.Error( GetType(), "DisconnectServer_Callback: TcpClientBase is null.");
            return;
        }
        if( client != this )
        {
            DebugLog.Error( GetType(),"DisconnectServer_Callback: not this instance.");
        }
        
        mSocketLock.Lock();
        try
        {
            // Only completes the asynchronous disconnect of the old socket; client state was
            // already reset in Disconnect.
            Socket socket = disconnectParam.GetSocket();
            if( socket != null )
            {
                socket.EndDisconnect( ar );
            }
        }
        catch( System.Exception e )
        {
            DebugLog.Error( "DisconnectServer_Callback:" + e );
        }
        mSocketLock.Unlock();
    }
    /////////////////////////////////////////////////
    // Send.
    [System.Serializable]
    private class SendParam
    {
        /// <summary>
        /// Captures the current mSocket so SendServer_Callback can ignore completions from a socket
        /// that has since been replaced.
        /// </summary>
        public uint mSendSize;
        public TcpClientBase mClient;
        public Socket mSocket;
        public SendParam( TcpClientBase client, uint size )
        {
            mClient     = client;
            mSendSize   = size;
            mSocket     = mClient.mSocket;
        }
        public virtual TcpClientBase GetClient()
        {
            return mClient;
        }
        public virtual Socket GetSocket()
        {
            return mSocket;
        }
        public virtual uint GetSendSize()
        {
            return mSendSize;
        }
        
    }
    ////////////////////////////////////////////////
    // Send Block.
    [System.Serializable]
    private class SendBlock
    {
        /// <summary>
        /// One queued outgoing payload; mData is replaced with the unsent tail after a partial
        /// send, while mID stays the same for the finish notice.
        /// </summary>
        public uint mID;
        public byte[] mData;
        public SendBlock( uint id, byte[] data )
        {
            mID     = id;
            mData   = data;
        }
        public virtual uint GetID()
        {
            return mID;
        }
        public virtual byte[] GetData()
        {
            return mData;
        }
        public virtual void SetData( byte[] data )
        {
            mData = data;
        }
    }

    /////////////////////////////////////////////////
    private uint GenerateSendID()
    {
        // Returns 0 when no generator exists; otherwise the generator's value passes through int
        // and back to uint.
        int id = 0;
        if( mSendIDGenerator == null )
        {
            DebugLog.Error( GetType(), "none of id Generator!!!");
        }
        else
        {
            id = (int)mSendIDGenerator.New();
        }
        return (uint)id;
    }
    private bool SendServer_Coroutine( byte[] sendData, uint[] rtID )
    {
        // Empty or null payloads are rejected before the lock, so no ID is spent on them.
        bool bSucessCall = false;

        if( sendData == null )
        {
            DebugLog.Error( GetType(), "SendServer_Coroutine: sendData is null");
            return bSucessCall;
        }
        if( sendData.Length <= 0 )
        {
            DebugLog.Error( GetType(),  "SendServer_Coroutine: sendData length is 0");
            return bSucessCall;
        }
    
        mSocketLock.Lock();
        try
        {
            if( mSocket != null )
            {
                if( ( mSocket != null ) && ( mIsConnected ) )
                {
                    // Add wait to Send
                    uint sendID = GenerateSendID();
                    SendBlock sendBlock = new SendBlock(sendID, sendData);
                    // A caller that needs the ID passes an array with at least one element and
                    // receives it in element 0.
                    if (rtID != null)
                        rtID[0] = sendID;
                    // Queued blocks go out strictly one at a time: a send starts here only if this
                    // block is the sole entry, and otherwise the completion of the previous send
                    // starts it.
                    mSendBufferList.Add(sendBlock);
                    
                    // if has any message wait for send first.
                    // return, after last send finish callback arrive, it will ride on.
                    if (mSendBufferList.Count == 1)
                    {
                        _SendDirect_NoLock(sendBlock);
                    }
                    bSucessCall = true;
                }
                else
                {
                    DebugLog.Warning( GetType(), "SendServer_Coroutine: Socket had disconnected. IsConnected:" + mIsConnected);
                }
            }
            else
            {
                DebugLog.Warning( GetType(), "SendServer_Coroutine: Socket is null.");        
            }
        }
        catch( System.Exception e )
        {
            DebugLog.Error(e);
        }
        mSocketLock.Unlock();

        return bSucessCall;
    }
    private void _SendDirect_NoLock(SendBlock sendBlock)
    {
        // The caller holds the lock and mSocket is expected to be non-null; the block stays at the
        // head of the queue whatever happens here.
        byte[] data = sendBlock.GetData();
        SendParam param = new SendParam(this, (uint)data.Length);
        try
        {
            mSocket.BeginSend(data,
                              0,
                              data.Length,
                              SocketFlags.None,
                              SendServer_Callback,
                              param);
        }
        catch (System.Exception)
        {
            DebugLog.Warning(GetType(), "Socket may be disconect at this time");
            PDTable param2 = new PDTable();
            // A failed BeginSend leaves the block queued and schedules a Resend event, so the
            // retry happens on the next pump rather than inside this lock.
            AddEvent_NoLock(EEventType.Resend, param2);
        }
    }
    private void SendServer_Callback( System.IAsyncResult ar )
    {
        // Completes one send and either continues the same block or moves on to the next one.
        SendParam sendParam = ar.AsyncState as SendParam;
        if( sendParam == null )
        {
            DebugLog.Error( GetType(),"SendServer_Callback: sendParam is null.");
            return;
        }

        TcpClientBase client = sendParam.GetClient();
        if( client == null )
        {
            DebugLog.Error( GetType(), "SendServer_Callback: TcpClientBase is null.");
            return;
        }       
        if( client != this )
        {
            DebugLog.Error( GetType(), "SendServer_Callback: not this instance.");
        }
        mSocketLock.Lock();
        try
        {
            Socket socket = sendParam.GetSocket();
            if( ( socket != null )&&
                ( mSocket != null )&&
                ( socket.Handle == mSocket.Handle) )
            {
                if( ( socket.Connected ) && ( mIsConnected ) )
                {
                    // On this TCP socket, EndSendTo returns the number of bytes from this
                    // BeginSend that were actually sent.
                    int bytesSend = socket.EndSendTo(ar);
                    
                    if( mSendBufferList.Count > 0 )
                    {
                        // The head is always the block in flight, because only the head is ever
                        // passed to _SendDirect_NoLock.
                        SendBlock sendBlock = mSendBufferList[0];
                        byte[] sendData     = sendBlock.GetData();
                        mSendBufferList.RemoveAt(0);
                    
                        if( sendData != null )
                        {
                            if( bytesSend != sendData.Length )
                            {
                                if (bytesSend < sendData.Length)
                                {
                                    // Partial send: for a 100-byte block with 60 bytes sent, a new
                                    // 40-byte array holding bytes 60..99 replaces the data, and
                                    // the block goes back to the head and is sent again.
                                    int remaining = sendData.Length - bytesSend;
                                    byte[] newBytes = new byte[remaining];
                                    sendBlock.SetData(newBytes);
                                    BufferEx.Copy(sendData, bytesSend, newBytes, 0, remaining); 
                                    mSendBufferList.Insert(0, sendBlock);
                                    _SendDirect_NoLock(sendBlock);
                                }
                            }
                            else
                            {
                                // SendDataFinish fires only when the block's remaining bytes went
                                // out in full, so OnSendDataFinish means the whole payload was
                                // handed to the socket.
                                PDTable param = new PDTable();
                                param.SetObject(EVENT_PARAM_SEND_ID, sendBlock.GetID());
                                AddEvent_NoLock( EEventType.SendDataFinish, param );
                                
                                if( mSendBufferList.Count > 0 )
                                {
                                    _SendDirect_NoLock(mSendBufferList[0]);
                                }
                            }
                        }
                        else
                        {
                            DebugLog.Error( GetType(), "SendServer_Callback: SendBuffer is null.");
                        }
                    }
                    else
                    {
                        DebugLog.Error( GetType(), "SendServer_Callback: SendBufferList is empty.");        
                    }
                }
                else
                {
                    DebugLog.Warning( GetType(), "SendServer_Callback: Socket had disconnected. Connected:" + socket.Connected + " IsConnected:" + mIsConnected);
                }
            }
            else
            {
                // Stale completion: these branches only log; when mSocket is already null, the old
                // socket's send is still ended so the byte count can be logged.
                if( socket == null )
                {
                    DebugLog.Error( GetType(), "SendServer_Callback: Pass Socket is null");
                }
                if( mSocket == null )
                {
                    DebugLog.Error( GetType(), "SendServer_Callback: This Socket is null");
                    if( socket != null )
                    {
                        int bytesSend = 0;
                        try
                        {
                            bytesSend = socket.EndSendTo(ar);
                        }
                        catch( System.Exception eFinal )
                        {
                            DebugLog.Warning(eFinal);
                        }
                        DebugLog.Error( GetType(), "SendServer_Callback: Still Send size: " + bytesSend );
                    }
                }
                if( ( socket != null )&&
                    ( mSocket != null )&&
                    ( socket.Handle != mSocket.Handle) )
                {
                    DebugLog.Error( GetType(), "SendServer_Callback: Socket can not conver. pass:" + socket.Handle + " cur:" + mSocket.Handle );
                }
            }
        }
        catch( System.Exception e )
        {
            DebugLog.Error(e);
            // The head block is still queued, so it is retried as after a failed BeginSend.
            AddEvent_NoLock(EEventType.Resend, new PDTable());
        }
        mSocketLock.Unlock();
    }

    /////////////////////////////////////////////////
    // Async_Receive.
    protected virtual bool ReceiveServer_Coroutine()
    {
        // Issues one receive into mReceiveBuff; it is called after a successful connect and again
        // at the end of each receive callback that got data.
        bool bSucessCall = false;
        mSocketLock.Lock();
        try
        {
            if( mSocket != null )
            {
                if( ( mSocket != null ) && ( mIsConnected ) )
                {
                    // The endpoint comes from Connect and is passed by ref as BeginReceiveFrom
                    // requires.
                    EndPoint endPoint = mIpEndPoint;
                    ReceiveParam receiveParam = new ReceiveParam( this, (uint)mReceiveBuff.Length);
                    mSocket.BeginReceiveFrom( mReceiveBuff, 0, mReceiveBuff.Length, SocketFlags.None, ref endPoint, ReceiveServer_Callback, receiveParam );
                    bSucessCall = true;
                }
                else
                {
                    DebugLog.Warning( GetType(), "SendServer_Coroutine: Socket had disconnected. Connect:" + mSocket.Connected + " IsConnected:" + mIsConnected);
                }
            }
            else
            {
                DebugLog.Warning( GetType(), "SendServer_Coroutine: Socket is null.");        
            }
        }
        catch( System.Exception e )
        {
            DebugLog.Error(e);
        }
        mSocketLock.Unlock();
        
        return bSucessCall;
    }
    
    // Receive 的结构
    [System.Serializable]
    private class ReceiveParam
    {
        /// <summary>
        /// Snapshot of mSocket at the time of the receive call, compared by handle in the callback
        /// to drop completions for an old socket.
        /// </summary>
        public int mReceiveSize;
        public TcpClientBase mClient;
        public Socket mSocket;

        public ReceiveParam( TcpClientBase client, uint size )
        {
            mClient         = client;
            mReceiveSize    = (int)size;
            mSocket         = mClient.mSocket;
        }
        public virtual TcpClientBase GetClient()
        {
            return mClient;
        }
        public virtual Socket GetSocket()
        {
            return mSocket;
        }
        public virtual uint GetReceiveSize()
        {
            return (uint)mReceiveSize;
        }
        
    }
    private void ReceiveServer_Callback( System.IAsyncResult ar )
    {
        // bShouldContinue and bShouldDisconnect are only set inside the lock, and the follow-up
        // calls run after it is released.
        ReceiveParam receiveParam = ar.AsyncState as ReceiveParam;
        if( receiveParam == null )
        {
            DebugLog.Error( GetType(), "ReceiveServer_Callback receiveParam is null");
            return;
        }

        TcpClientBase client = receiveParam.GetClient();
        if( client == null )
        {
            DebugLog.Error( GetType(), "ReceiveServer_Callback client is null");
            return;
        }
        if( client != this )
        {
            DebugLog.Error( GetType(), "ReceiveServer_Callback: not this instance.");
        }
        
        bool bShouldContinue = false;
        bool bShouldDisconnect = false;

        mSocketLock.Lock();
        try
        {
            Socket socket = receiveParam.GetSocket();
            if( ( socket != null )&&
                ( mSocket != null )&&
                ( socket.Handle == mSocket.Handle ) )
            {
                if( mIsConnected )
                {
                    if( socket.Connected )
                    {
                        // Placeholder endpoint required by EndReceiveFrom; the code does not read
                        // it afterwards.
                        EndPoint endPoint = new IPEndPoint(IPAddress.Any, 0);
                        int rcvSize = 0;
                        try
                        {
                            rcvSize = socket.EndReceiveFrom(ar, ref endPoint);
                        }
                        catch( SocketException eRecv )
                        {
                            // A failed read is treated like a closed connection below.
                            DebugLog.Warning(eRecv);
                        }
                        if( rcvSize == 0 )
                        {
                            // reveive 0, socket has been closed
                            bShouldDisconnect = true;
                        }
                        else
                        {
                            bShouldContinue = true;
                            
                            byte[] recvBuff = null;
                            bool bHasCachedBuff = false;
                            // If earlier chunks are still waiting in the backlog, new data goes to
                            // the back of it rather than into mProcessBuff, so bytes never
                            // overtake older ones.
                            if( mRecvBufferList.Count > 0 )
                            {
                                recvBuff = new byte[ rcvSize ];
                                System.Buffer.BlockCopy( mReceiveBuff, 0, recvBuff, 0, rcvSize );
                                mRecvBufferList.Add( recvBuff );
                                bHasCachedBuff = true;
                            }
                            else
                            {
                                // Overflow example: with a 4096-byte process buffer, 4000 bytes
                                // already filled and 200 received, 4200 > 4096, so the 200 bytes
                                // are copied into a new backlog array.
                                if( ( mCurProcessFillSize + rcvSize ) > (int)GetProcessBufferSize() )
                                {
                                    DebugLog.Warning( GetType(), "[TcpClientBase] ReceiveFromServer_Callback: ProcessBuffSize overflow!!!!!!");
                                    recvBuff = new byte[ rcvSize ];
                                    System.Buffer.BlockCopy( mReceiveBuff, 0, recvBuff, 0, rcvSize );
                                    mRecvBufferList.Add( recvBuff );
                                }
                                else
                                {
                                    _AddProcessBuffer_NoLock( mReceiveBuff, 0, rcvSize );
                                }  
                            }
                            // Moves backlog chunks into mProcessBuff from the head for as long as
                            // each one fits in the free space.
                            if( bHasCachedBuff )
                            {
                                recvBuff = _TryToPopRecvBuff_NoLock();
                                while( recvBuff != null )
                                {
                                    _AddProcessBuffer_NoLock( recvBuff, 0, recvBuff.Length );
                                    // prepare for another
                                    recvBuff = _TryToPopRecvBuff_NoLock();
                                }
                            }

                            // Parses whole messages from the front of the buffer until
                            // UnPackMessage returns null, which is when the remaining bytes do not
                            // form a message it can return.
                            NetMessage message = NetMessage.UnPackMessage( mProcessBuff, 0, mCurProcessFillSize );
                            while( message != null )
                            {
                                // The parsed message's total size is removed from the front, and
                                // the remaining bytes are shifted down to index 0 for the next
                                // parse.
                                int processLength = message.GetTotalMessageSize();

                                _DelProcessBuffer_NoLock( processLength );
                                
                                PDTable param = new PDTable();
                                param.SetObject(EVENT_PARAM_MESSAGE, message);
                                AddEvent_NoLock( EEventType.ReceiveData, param );
                                
                                if( mCurProcessFillSize > 0 )
                                {
                                    message = NetMessage.UnPackMessage( mProcessBuff, 0, mCurProcessFillSize );
                                }
                                else
                                {
                                    message = null;
                                }
                            }

                            // Parsing freed space, so more backlog chunks move in now; these bytes
                            // are parsed on the next receive callback.
                            if( mRecvBufferList.Count > 0 )
                            {
                                recvBuff = _TryToPopRecvBuff_NoLock();
                                while( recvBuff != null )
                                {
                                    _AddProcessBuffer_NoLock( recvBuff, 0, recvBuff.Length );
                                    // prepare for another
                                    recvBuff = _TryToPopRecvBuff_NoLock();
                                }
                            }                           
                        }
                    }
                    else
                    {
                        bShouldDisconnect = true;
                    }                
                }
                else
                {
                    DebugLog.Warning( GetType(), "ReceiveServer_Callback: Socket is not connected. IsConnected:" + mIsConnected);
                }
            }
        }
        catch( System.Exception e )
        {
            DebugLog.Error(e);
        }
        mSocketLock.Unlock();

        // Any read with data re-arms the receive; a zero-byte or failed read, or a socket that
        // reports not connected, leads to Disconnect(Host).
        if( bShouldContinue )
        {
            ReceiveServer_Coroutine();
        }
        else if( bShouldDisconnect )
        {
            Disconnect( EDisconnectReason.Host );
        }
    }

    private byte[] _TryToPopRecvBuff_NoLock()
    {
        // Looks only at the head chunk, so a head that does not fit blocks later chunks and order
        // is kept; a null head also stops the draining.
        if( mRecvBufferList.Count > 0 )
        {
            byte[] recvBuff = mRecvBufferList[0];
            if( recvBuff != null )
            {
                if( _CanPutProcessBuffer_NoLock( recvBuff.Length ) )
                {
                    mRecvBufferList.RemoveAt( 0 );
                    return recvBuff;
                }
            }
        }
        return null;
    }

    private bool _CanPutProcessBuffer_NoLock( int length )
    {
        // True when the free space in mProcessBuff, its size minus mCurProcessFillSize, is at
        // least length.
        return ( ( (int)GetProcessBufferSize() - mCurProcessFillSize ) >= length )?true:false;
    }

    private void _AddProcessBuffer_NoLock( byte[] buffer, int beginIndex, int length )
    {
        // Callers check space first; if the data does not fit, nothing is copied and this method
        // keeps no copy of the bytes.
        if( !_CanPutProcessBuffer_NoLock( length ))
        {
            return;
        }
        System.Buffer.BlockCopy( buffer, beginIndex, mProcessBuff, mCurProcessFillSize, length );
        mCurProcessFillSize += length;
        return;
    }

    private void _DelProcessBuffer_NoLock( int length )
    {
        // For example, with 150 bytes filled and a 100-byte message removed, the last 50 bytes
        // move to index 0 and the fill becomes 50; removing length >= fill just empties the
        // buffer.
        if( length < mCurProcessFillSize )
        {
            System.Buffer.BlockCopy( mProcessBuff, length, mProcessBuff, 0, mCurProcessFillSize - length );
            mCurProcessFillSize -= length;
        }
        else
        {
            mCurProcessFillSize = 0;
        }
    }

    /////////////////////////////////////////////////
    // ProcessNotify
    private void ProcessNotify_ReceiveData( EventInfo notifyInfo )
    {
        try
        {
            // OnAfterReceive acts as a filter: OnReceiveData runs only if it returns true, and
            // both receive the message taken from the event payload.
            NetMessage message = notifyInfo.GetParam().GetObject(EVENT_PARAM_MESSAGE) as NetMessage;
            if( OnAfterReceive( message ))
            {
                OnReceiveData( message );
            }
        }
        catch( System.Exception e )
        {
            DebugLog.Error(e);
        }

    }
    private void ProcessNotify_SendDataFinish( EventInfo notifyInfo )
    {
        try
        {
            // Unboxes the ID stored by SendServer_Callback; a missing key makes the cast throw,
            // which is caught and logged here.
            uint sendId = (uint)notifyInfo.GetParam().GetObject(EVENT_PARAM_SEND_ID);
            OnSendDataFinish(sendId);
        }
        catch( System.Exception e )
        {
            DebugLog.Error(e);
        }
    }
    private void ProcessNotify_Disconnect( EventInfo notifyInfo )
    {
        try
        {
            // The reason is the one given to Disconnect: Host from the receive path, Self from
            // TickDisconnect, or the caller's own value.
            EDisconnectReason reason = (EDisconnectReason)notifyInfo.GetParam().GetObject(EVENT_PARAM_DISCONNECT_REASON);
            OnDisconnected(reason);
        }
        catch( System.Exception e )
        {
            DebugLog.Error(e);
        }
    }
    private void ProcessNotify_ConnectState( EventInfo notifyInfo )
    {
        try
        {
            // The state is Succeed or Fail, queued by the connect callback, the timeout tick or a
            // failed BeginConnect.
            EConnectState state = (EConnectState)notifyInfo.GetParam().GetObject(EVENT_PARAM_CONNECT_STATE);
            OnConnectStateChanged(state);
        }
        catch( System.Exception e )
        {
            DebugLog.Error(e);
        }
    }
    private void ProcessNotify_Connect( EventInfo notifyInfo )
    {
        mSocketLock.Lock();
        try
        {
            // Connects only while still marked connecting; if the timeout already cleared the
            // flag, the queued Connect event is dropped.
            if( mSocket != null )
            {
                if( mIsConnecting )
                {
                    IPAddress ip    = notifyInfo.GetParam().GetObject("ip") as IPAddress;
                    int port        = (int)notifyInfo.GetParam().GetObject("port");
                    ConnectParam connectParam = new ConnectParam(this);
                    // Connects to mIpEndPoint, the endpoint stored by Connect, and
                    // ConnectServer_Callback completes the attempt.
                    mSocket.BeginConnect(mIpEndPoint, new AsyncCallback( ConnectServer_Callback ), connectParam);
                }
            }
            else
            {
                DebugLog.Error( GetType(), "ProcessNotify_Connect: Socket is null");
            }
        }
        catch( System.Exception e )
        {
            DebugLog.Error(e);
            // A BeginConnect that throws is reported the same way as a timeout: connecting state
            // cleared and a Fail queued.
            mIsConnecting = false;
            mBeginConnectingTime = 0;

            PDTable param = new PDTable();
            param.SetObject(EVENT_PARAM_CONNECT_STATE, EConnectState.Fail);
            AddEvent_NoLock( EEventType.ConnectState, param );
        }
        mSocketLock.Unlock();
    }
    /// <summary>
    /// Retries the head block after a failed BeginSend or EndSend. If it fails again, another
    /// Resend is queued, so retries repeat once per pump while blocks remain.
    /// </summary>
    private void ProcessNotify_Resend( EventInfo notifyInfo )
    {
        mSocketLock.Lock();
        try
        {
            // The head block is sent from its current data, so a block that was partly sent
            // resumes from its remaining bytes.
            if (mSendBufferList.Count > 0) _SendDirect_NoLock(mSendBufferList[0]);
            else DebugLog.Error(GetType(), "ProcessNotify_Resend: nothing need to resend");
        }
        catch( System.Exception e )
        {
            DebugLog.Error(e);
        }
        mSocketLock.Unlock();
    }

    /////////////////////////////////////////////////
    // Delegate.
    protected virtual bool OnBeforeSend( NetMessage message )
    {
        // Default hook: accepts every message; subclasses can override it to act on each outgoing
        // message before it is packed.
        return true;
    }
    /// <summary>
    /// Receives the ID generated in SendServer_Coroutine, the same value written to rtID[0] when
    /// one was requested.
    /// </summary>
    protected virtual void OnSendDataFinish( uint id )
    {
    }
    protected virtual bool OnAfterReceive( NetMessage message )
    {
        // Default hook: lets every received message through to OnReceiveData; an override that
        // returns false drops the message.
        return true;
    }
    protected virtual void OnReceiveData( NetMessage message )
    {
    }
    protected virtual void OnConnectStateChanged( EConnectState state )
    {
    }
    protected virtual void OnDisconnected(EDisconnectReason reason)
    {
    }

    /////////////////////////////////////////////////
    public virtual void Main()
    {
    }
}
