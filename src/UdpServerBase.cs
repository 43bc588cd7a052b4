/*
 * Asynchronous UDP endpoint that moves received datagrams from pool-thread callbacks to the
 * caller's thread. After Create and a bind, ReceiveClient_Coroutine posts one receive at a time
 * into mReceiveBuff; its callback appends the datagram to mProcessBuff, queues a ReceiveData
 * notification carrying size and sender, and posts the next receive. Update drains the
 * notification queue, and ProcessNotify_ReceiveData cuts messages off the front of mProcessBuff
 * and hands each to OnReceiveData, which subclasses override along with OnDisconnected and
 * OnConnectStateChanged. Separate monitors guard the socket, both buffers and the queue; the
 * receive callback takes them socket first, then process buffer, then receive buffer.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

[Serializable]
public class UdpServerBase
{
    /// <summary>
    /// Events queued for handling on the thread that calls Update.
    /// </summary>
    [Serializable]
    enum ENotifyType
    {
        ReceiveData,
        Disconnect,
        ConnectState,
    }
    /// <summary>
    /// One queued event: its type plus a PDTable copied from the Hashtable given to AddNotify, read
    /// back with the keys size, sender, reason or state.
    /// </summary>
    [Serializable]
    class NotifyInfo
    {
        ENotifyType mType;
        PDTable mParam;

        public NotifyInfo(ENotifyType type)
        {
            mParam = new PDTable();
            mType = type;
        }

        public virtual ENotifyType GetNotifyType()
        {
            return mType;
        }

        public virtual PDTable GetParam()
        {
            return mParam;
        }

        public virtual void AddValues(Hashtable table)
        {
            mParam.AddFromHashtable(table);
        }
    }

    /// <summary>
    /// Async send state; it records the queued length so the callback can compare it with the bytes
    /// actually sent.
    /// </summary>
    [Serializable]
    public class SendParam
    {
        public uint      mSendSize;
        public UdpServerBase  mServer;
        public Socket    mSocket;

        public SendParam(UdpServerBase server, uint size)
        {
            this.mServer = server;
            this.mSendSize = size;
            // The socket in use when the send began, compared later with mSocket to detect a
            // replaced or closed socket.
            this.mSocket = mServer.mSocket;
        }

        public virtual UdpServerBase GetServer()
        {
            return this.mServer;
        }

        public virtual Socket GetSocket()
        {
            return this.mSocket;
        }

        public virtual uint GetSendSize()
        {
            return this.mSendSize;
        }
    }

    /// <summary>
    /// Async receive state, built like SendParam; the size is stored as int and read back as uint.
    /// </summary>
    [Serializable]
    public class ReceiveParam
    {
        public int      mReceiveSize;
        public UdpServerBase  mServer;
        public Socket    mSocket;

        public ReceiveParam(UdpServerBase server, uint size)
        {
            this.mServer = server;
            this.mReceiveSize = (int)size;
            this.mSocket = mServer.mSocket;
        }

        public virtual UdpServerBase GetServer()
        {
            return this.mServer;
        }

        public virtual Socket GetSocket()
        {
            return this.mSocket;
        }

        public virtual uint GetReceiveSize()
        {
            return (uint)this.mReceiveSize;
        }
    }

    public int mPort;           //服务的端口
    public IPAddress mIpAddress;        //服务器地址
    protected IPEndPoint mIpEndPoint;
    /// <summary>
    /// Only stored and returned by the accessors here; nothing in this class sends or receives
    /// through it.
    /// </summary>
    private IPEndPoint mReceiveEndPoint;
    /// <summary>
    /// Read only by Create, so SetBroadcast affects a socket created afterwards.
    /// </summary>
    private bool mIsBroadcast;

    protected Socket mSocket;
    /// <summary>
    /// Monitor guarding mSocket; held while async socket calls are started or ended.
    /// </summary>
    private object mMutexSocket;

    /// <summary>
    /// Sizes for the operating-system socket buffers, 128 KB each, separate from the managed
    /// buffers below.
    /// </summary>
    protected static readonly int SOCKET_REVC_BUFF_SIZE = 128 * 1024;
    protected static readonly int SOCKET_SEND_BUFF_SIZE = 128 * 1024;

    int mReceiveBuffSize;
    /// <summary>
    /// Holds one datagram at a time: the next receive is posted only after the callback has copied
    /// this one out.
    /// </summary>
    byte[] mReceiveBuff;
    object mMutexRcvBuff;


    int mProcessBuffSize;
    /// <summary>
    /// Unparsed bytes accumulate here from index 0; mCurProcessFillSize counts how many are valid.
    /// </summary>
    byte[] mProcessBuff;
    object mMutexProcessBuff;
    int mCurProcessFillSize;


    /// <summary>
    /// FIFO of pending events, guarded by mMutexNotifyList.
    /// </summary>
    List<NotifyInfo> mNotifyList;
    object mMutexNotifyList;

    public UdpServerBase(IPAddress ip, int port, int receiveBuffSize, int processBuffSize)
    {
        mNotifyList = new List<NotifyInfo>();
        mPort = port;
        mIpAddress = ip;
        mMutexSocket = new object();
        mReceiveBuffSize = receiveBuffSize;
        mReceiveBuff = null;
        // A size of zero or less leaves that buffer null.
        if (mReceiveBuffSize > 0)
            mReceiveBuff = new byte[mReceiveBuffSize];
        mMutexRcvBuff = new object();

        mProcessBuffSize = processBuffSize;
        mProcessBuff = null;
        if (mProcessBuffSize > 0)
            mProcessBuff = new byte[mProcessBuffSize];
        mMutexProcessBuff = new object();
        mCurProcessFillSize = 0;

        mMutexNotifyList = new object();
    }

    /// <summary>
    /// Takes effect only on a socket created by a later Create.
    /// </summary>
    public virtual void SetBroadcast(bool broadcast)
    {
        mIsBroadcast = broadcast;
    }
    
    public virtual IPEndPoint GetMyEndPoint()
    {
        return mIpEndPoint;
    }
    
    public virtual IPEndPoint GetReceiveEndPoint()
    {
        return mReceiveEndPoint;
    }
    
    public virtual void SetReceiveEndPoint(IPAddress ip, int port)
    {
        mReceiveEndPoint = new IPEndPoint(ip, port);
    }

    /// <summary>
    /// Create this instance.
    /// </summary>
    public virtual bool Create()
    {
        // Refuses a second Create while a socket exists; Delete or Disconnect must clear it first.
        if (mSocket != null)
        {
            DebugLog.Error("Socket has been create!!");
            return false;
        }
        
        bool result = false;
        BeginWriteSocket();
        try
        {
            // Create socket.
            // Select the IPv4 prefix address family.
            mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // Address reuse is enabled only for broadcast sockets.
            mSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 
                mIsBroadcast ? 1 : 0);
            mSocket.SendBufferSize = SOCKET_SEND_BUFF_SIZE;
            mSocket.ReceiveBufferSize = SOCKET_REVC_BUFF_SIZE;
            // Non-blocking mode; reads and writes in this class go through the Begin/End
            // asynchronous calls.
            mSocket.Blocking = false;
            mSocket.EnableBroadcast = mIsBroadcast;
            result = true;
        }
        catch (System.Exception ex)
        {
            DebugLog.Error(ex);
            mSocket = null;
            result = false;
        }
        EndWriteSocket();
        return result;
    }

    /// <summary>
    /// Binds to every local interface on the given port; the receive loop is not started here, so
    /// ReceiveClient_Coroutine must follow for data to arrive.
    /// </summary>
    public virtual bool Bind(int port)
    {
        if (mSocket == null)
        {
            DebugLog.Error("[UdpServerBase] Socket has not been create!!");
            return false;
        }
        
        bool result = false;
        BeginWriteSocket();
        try
        {
            // Bind, any IP, given port.
            mPort = port;
            mIpAddress = IPAddress.Any;
            mIpEndPoint = new IPEndPoint(mIpAddress, mPort);
            mSocket.Bind(mIpEndPoint);
            result = true;
        }
        catch (System.Exception ex)
        {
            result = false;
            DebugLog.Error(ex);
        }
        EndWriteSocket();
        // A failed bind clears port, address and endpoint so no half-set state remains.
        if (result == false)
        {
            mPort = 0;
            mIpAddress = null;
            mIpEndPoint = null;
        }
        return result;
    }

    /// <summary>
    /// Closes and forgets the socket without taking the socket lock, queuing a notification or
    /// clearing the process buffer fill.
    /// </summary>
    public virtual void Delete()
    {
        if (mSocket != null)
        {
            try
            {
                mSocket.Close();
            }
            catch (System.Exception ex)
            {
                DebugLog.Error(ex);
            }
        }
        mSocket = null;
    }
    
    public virtual void Disconnect(EDisconnectReason reason)
    {
        Disconnect(true, reason);
    }

	/// <summary>
	/// Closes the socket under the lock, then reports the disconnect either at once on this thread
	/// or, with bNotifyImmediate false, through the queue at the next Update; the report is made
	/// even when no socket existed.
	/// </summary>
	public virtual void Disconnect(bool bNotifyImmediate, EDisconnectReason reason)
	{
		BeginWriteSocket();
        if (mSocket != null)
        {
            try
            {
				// Shutdown and Disconnect apply only to a socket that reports Connected; Close
				// runs in both cases.
				if (mSocket.Connected)
				{
					mSocket.Shutdown(SocketShutdown.Both);
					try
					{
						mSocket.Disconnect(false);
					}
                    catch (System.Exception )
                    {
                    }
				}
                
                mSocket.Close();
            }
            catch (System.Exception ex)
            {
                DebugLog.Error(ex);
            }
            
            mSocket = null;
            mIpEndPoint = null;

            // Drops bytes still waiting in the process buffer so they are not parsed after a later
            // reconnect.
            mCurProcessFillSize = 0;
        }
        EndWriteSocket();
        if (bNotifyImmediate)
            OnDisconnected(reason);
        else
            AddNotify(ENotifyType.Disconnect,
            new Hashtable()
            {
                { "reason", reason }
            });
	}

	/// <summary>
	/// True whenever a socket object exists; UDP has no peer connection state to check.
	/// </summary>
	public virtual bool IsConnected()
	{
		return mSocket != null;
	}

    uint GetReceiveBufferSize()
    {
        return (uint)mReceiveBuffSize;
    }

    uint GetProcessBufferSize()
    {
        return (uint)mProcessBuffSize;
    }

    /// <summary>
    /// 监听端口.
    /// </summary>
    public virtual void BeginReceive(int port)
    {
    }
    

    public virtual Socket GetSocket()
    {
        return mSocket;
    }

    /// <summary>
    /// Monitor-based locks; each Begin must be paired with its End on the same thread, and a thread
    /// may re-enter a lock it already holds.
    /// </summary>
    protected virtual void BeginWriteSocket()
    {
        Monitor.Enter(mMutexSocket);
    }

    protected virtual void EndWriteSocket()
    {
        Monitor.Exit(mMutexSocket);
    }

    protected virtual void BeginWriteRcvBuffer()
    {
        Monitor.Enter(mMutexRcvBuff);
    }

    protected virtual void EndWriteRcvBuffer()
    {
        Monitor.Exit(mMutexRcvBuff);
    }

    protected virtual void BeginWriteProcessBuffer()
    {
        Monitor.Enter(mMutexProcessBuff);
    }

    protected virtual void EndWriteProcessBuffer()
    {
        Monitor.Exit(mMutexProcessBuff);
    }

    protected virtual void BeginNotifyList()
    {
        Monitor.Enter(mMutexNotifyList);
    }

    protected virtual void EndNotifyList()
    {
        Monitor.Exit(mMutexNotifyList);
    }



    /// <summary>
    /// Builds the entry before taking the list lock, so the lock covers only the Add.
    /// </summary>
    void AddNotify(ENotifyType type, Hashtable param)
    {
        NotifyInfo info = new NotifyInfo(type);
        info.AddValues(param);
        BeginNotifyList();
        mNotifyList.Add(info);
        EndNotifyList();
    }

    /// <summary>
    /// Returns the oldest event, or null when the queue is empty.
    /// </summary>
    NotifyInfo PopNotify()
    {
        NotifyInfo info = null;
        BeginNotifyList();
        try
        {
            if (mNotifyList.Count > 0)
            {
                info = mNotifyList[0];
                mNotifyList.RemoveAt(0);
            }
        }
        catch (System.Exception ex)
        {
            DebugLog.Error(ex);
        }
        EndNotifyList();
        return info;
    }

    /// <summary>
    /// Drains the queue until empty, including events added while it runs; an exception from one
    /// event is logged and the rest still run.
    /// </summary>
    void NotifyPump()
    {
        for (NotifyInfo info = PopNotify(); info != null; info = PopNotify())
        {
            try
            {
                ProcessNotify(info);
            }
            catch (System.Exception ex)
            {
                DebugLog.Error(ex);
            }
        }
    }

    void ProcessNotify(NotifyInfo notifyInfo)
    {
        ENotifyType type = notifyInfo.GetNotifyType();
        if (type == ENotifyType.ReceiveData)
            ProcessNotify_ReceiveData(notifyInfo);
        else if (type == ENotifyType.Disconnect)
            ProcessNotify_Disconnect(notifyInfo);
        else if (type == ENotifyType.ConnectState)
            ProcessNotify_ConnectState(notifyInfo);
    }


    /// <summary>
    /// Handlers for received data and queued disconnects run on the thread that calls Update.
    /// </summary>
    public virtual void Update(float deltaTime)
    {
        NotifyPump();
    }

    /// <summary>
    /// 接收客户端数据.
    /// </summary>
    protected virtual bool ReceiveClient_Coroutine()
    {
        // Errors starting the receive are swallowed and reported only through the false result.
        ReceiveParam state = new ReceiveParam(this, (uint)mReceiveBuff.Length);
        bool result = false;
        BeginWriteSocket();
        if (mSocket != null)
        {
            try
            {
                EndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                // remote is a placeholder; the sender's address is read in the callback by
                // EndReceiveFrom.
                mSocket.BeginReceiveFrom(mReceiveBuff, 0, mReceiveBuff.Length, SocketFlags.None, ref remote, 
                    new AsyncCallback(ReceiveClient_Callback), state);
                result = true;
            }
            catch (System.Exception)
            {
            }
        }
        EndWriteSocket();
        return result;
    }

    /// <summary>
    /// 接收数据.
    /// </summary>
    private void ReceiveClient_Callback(IAsyncResult ar)
    {
        // Runs on a pool thread for each finished receive.
        ReceiveParam tmpParam = ar.AsyncState as ReceiveParam;
        UdpServerBase tmpServer = tmpParam.GetServer();
        if (tmpServer == null) return;

        int receiveBytes = 0;
        bool endSocket = false;
        bool breakMark = false;

        BeginWriteSocket();
        Socket tmpSocket = tmpParam.GetSocket();
        // A socket replaced or closed since the receive began ends the loop: nothing is read and
        // no new receive is posted.
        if (tmpSocket != null && tmpSocket.Equals(mSocket))
        {
            try
            {
				EndPoint endPoint = new IPEndPoint(IPAddress.Any, 0);
                try
                {
                    // A failed EndReceiveFrom is swallowed, leaving receiveBytes at 0.
                    receiveBytes = tmpSocket.EndReceiveFrom(ar, ref endPoint);
                }
                catch (System.Exception ) 
                {
                }
				// A zero count queues nothing, but the next receive is still posted below.
				if (receiveBytes == 0)
					breakMark = true;
				else
				{
					// Both buffers stay locked across the check and the copy, so
					// ProcessNotify_ReceiveData never sees a partly copied datagram.
					BeginWriteProcessBuffer();
					BeginWriteRcvBuffer();
					// On overflow the whole datagram is dropped: with a 4096-byte buffer holding
					// 4000, a 200-byte datagram copies nothing.
					if (mCurProcessFillSize + receiveBytes > this.GetProcessBufferSize())
					{
                        DebugLog.Error("[UdpServerBase] ProcessBuffSize overflow!!!!!!");
						receiveBytes = 0;
					}
					Buffer.BlockCopy(mReceiveBuff, 0, mProcessBuff, mCurProcessFillSize, receiveBytes);
					mCurProcessFillSize += receiveBytes;
					EndWriteRcvBuffer();
					EndWriteProcessBuffer();
                    // Queued after the buffer locks are released; when the datagram was dropped
                    // for overflow the notification carries size 0.
                    AddNotify(ENotifyType.ReceiveData,
                    new Hashtable()
						{
							{"size", receiveBytes},
                            {"sender", endPoint}
						});
				}
            }
            catch (System.Exception ex)
            {
                DebugLog.Error("[UdpServerBase]::Receive_Callback: " + ex);
            }
		}
		else
			endSocket = true;
        EndWriteSocket();
        // Posting the next receive here keeps one receive pending for as long as the same socket
        // stays current.
        if (!endSocket)
            ReceiveClient_Coroutine();
    }
    
    /// <summary>
    /// BeginSend carries no address, so the datagram goes to the default remote host a
    /// Socket.Connect call set; false means the send could not be queued.
    /// </summary>
    public virtual bool SendServer_Coroutine(byte[] sendData)
	{
        SendParam state = new SendParam(this, (uint)sendData.Length);
        bool result = false;
        BeginWriteSocket();
        if (mSocket != null)
        {
            try
            {
                mSocket.BeginSend(sendData, 0, sendData.Length, SocketFlags.None,
                    new AsyncCallback(SendToServer_Callback), state);
                result = true;
            }
            catch (System.Exception ex)
            {
                DebugLog.Error(ex);
            }
        }
        EndWriteSocket();
        return result;
    }
    
	/// <summary>
	/// The callback that is being called when sending is done
	/// </summary>
	private void SendToServer_Callback(IAsyncResult ar)
    {
        // Same socket check as the receive callback; a replaced socket is logged without ending
        // the send.
        SendParam tmpParam = ar.AsyncState as SendParam;
        UdpServerBase tmpServer = tmpParam.GetServer();
        if (tmpServer == null) return;

        BeginWriteSocket();
        Socket tmpSocket = tmpParam.GetSocket();
        if (tmpSocket != null && tmpSocket.Equals(mSocket))
        {
            try
            {
                int sendBytes = tmpSocket.EndSendTo(ar);
                if (sendBytes != (int)tmpParam.GetSendSize())
                    DebugLog.Error("[TcpClient] SendToServer_Callback: not send complete!");
            }
            catch (System.Exception ex)
            {
                DebugLog.Error("[TcpClient]::SendToServer_Callback: " + ex);
            }
        }
        else
        {
            DebugLog.Error("[TcpClient] SendToServer_Callback: Can't convert socket.");
        }
        EndWriteSocket();
    }
    
    /// <summary>
    /// Unpacks the messages of this notification's datagram, which leads the process buffer, until
    /// UnPackMessage returns null; its bytes left after the last whole message are dropped.
    /// </summary>
    void ProcessNotify_ReceiveData(NotifyInfo notifyInfo)
    {
        BeginWriteProcessBuffer();
        int datagramSize = (int)notifyInfo.GetParam().GetObject("size");
        NetMessage message = NetMessage.UnPackMessage(mProcessBuff, 0, datagramSize);
		while (message != null)
		{
            // Example: fill 100 from one 100-byte datagram holding messages of 40 and 50; after
            // the first, datagramSize is 60 and 60 bytes shift to index 0, after the second
            // datagramSize is 10 and fill is 10.
            int totalSize = message.GetTotalMessageSize();
            datagramSize -= totalSize;
            // When the message used up every filled byte there is nothing to shift, so the fill
            // just drops to 0.
            if (mCurProcessFillSize - totalSize > 0)
            {
                Buffer.BlockCopy(mProcessBuff, totalSize, mProcessBuff, 0, mCurProcessFillSize - totalSize);
                mCurProcessFillSize -= totalSize;
            }
            else
                mCurProcessFillSize = 0;
            // The buffer lock is released while OnReceiveData runs, so the receive callback can
            // keep appending during handler work.
            EndWriteProcessBuffer();

			try
			{
                // Every message unpacked in this pass came in the datagram that queued this
                // notification, so it gets that datagram's sender.
                EndPoint endPnt = notifyInfo.GetParam().GetObject("sender") as EndPoint;
                message.SetSender(endPnt);

                OnReceiveData(message);
			}
			catch (System.Exception ex)
			{
				DebugLog.Error(ex);
			}
            BeginWriteProcessBuffer();
			if (datagramSize > 0)
				message = NetMessage.UnPackMessage(mProcessBuff, 0, datagramSize);
			else
				message = null;
		}
		// Continuing the example, if the last 10 bytes unpack to null, datagramSize 10 shifts the
		// remaining 0 bytes and the fill ends at 0, discarding that tail.
		if (datagramSize > 0)
		{
			Buffer.BlockCopy(mProcessBuff, datagramSize, mProcessBuff, 0, mCurProcessFillSize - datagramSize);
			mCurProcessFillSize -= datagramSize;
		}
		EndWriteProcessBuffer();
    }

    void ProcessNotify_Disconnect(NotifyInfo notifyInfo)
    {
        // The reason was boxed into the Hashtable by Disconnect and is unboxed here.
        EDisconnectReason reason = (EDisconnectReason)notifyInfo.GetParam().GetObject("reason");
        OnDisconnected(reason);
    }


    void ProcessNotify_ConnectState(NotifyInfo notifyInfo)
    {
        EConnectState state = (EConnectState)notifyInfo.GetParam().GetObject("state");
        OnConnectStateChanged(state);
    }

    /// <summary>
    /// Overridden by subclasses to react; they are called on the Update thread, except
    /// OnDisconnected when Disconnect notifies immediately.
    /// </summary>
    protected virtual void OnReceiveData(NetMessage message)
    {
    }

    protected virtual void OnConnectStateChanged(EConnectState state)
    {
    }

    protected virtual void OnDisconnected(EDisconnectReason reason)
    {
    }


    public virtual void Main()
    {
    }
}
