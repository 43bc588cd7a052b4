/*
 * UDP client on top of UdpServerBase: Bind picks a local address, binds to an OS-chosen port and
 * starts the receive loop, and SendData wraps each payload in an encoded OnlinePacket queued
 * asynchronously to a target endpoint. The short SendData forms use the target set by SetEndPoint,
 * and SendTo_Callback later checks completion under the base class's socket lock.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

[Serializable]
public class UDPClient : UdpServerBase
{
    /// <summary>
    /// SetEndPoint changes this instance in place rather than replacing it.
    /// </summary>
    public IPEndPoint mTargetEndPoint;
    
    public UDPClient(IPAddress ip, int port, int receiveBuffSize, int processBuffSize) : 
            base(ip, port, receiveBuffSize, processBuffSize)
    {
        mTargetEndPoint = new IPEndPoint(IPAddress.Any, 0);
    }

    /// <summary>
    /// 连接绑定
    /// </summary>
    public virtual bool Bind()
    {
        bool result = false;
        // Port 0 lets the operating system pick a free port; LocalEndPoint reports it after
        // binding.
        mPort = 0;
        IPHostEntry tmpHost = Dns.GetHostEntry(Dns.GetHostName());
        if (tmpHost == null)
        {
            DebugLog.Error("No NetWork Card!!!");
            return result;
        }
        
        int tmpCurIdx = 0;
        // Every address that passes the filters overwrites mIpAddress, so the last one listed
        // wins; if none passes, the previous mIpAddress stays.
        for (tmpCurIdx = 0; tmpCurIdx < tmpHost.AddressList.Length; tmpCurIdx++)
        {
            if (tmpHost.AddressList[tmpCurIdx].IsIPv6LinkLocal) continue;
            if (IPAddress.IsLoopback(tmpHost.AddressList[tmpCurIdx])) continue;
            if (tmpHost.AddressList[tmpCurIdx] == IPAddress.Any) continue;
            mIpAddress = tmpHost.AddressList[tmpCurIdx];
        }

        IPEndPoint tmpEndPoint = new IPEndPoint(mIpAddress, mPort);
        try
        {
            mSocket.Bind(tmpEndPoint);
            mIpEndPoint = (IPEndPoint)mSocket.LocalEndPoint;
            result = true;
        }
        catch (System.Exception ex)
        {
            result = false;
            DebugLog.Error(ex);
        }
        // ReceiveClient_Coroutine is called whether or not the bind succeeded.
        ReceiveClient_Coroutine();
        return result;
    }
    
    public virtual void SetEndPoint(IPAddress ip, int port)
    {
        mTargetEndPoint.Address = ip;
        mTargetEndPoint.Port = port;
    }
    
	public virtual bool SendData(int cmd, NetData data)
	{
		return SendData(cmd, data.GetBytes());
	}
    
	public virtual bool SendData(int cmd, NetData data, IPEndPoint ipEndPoint)
	{
		return SendData(cmd, data.GetBytes(), ipEndPoint);
	}
    
	public virtual bool SendData(int cmd, byte[] data)
	{
        if (GetSocket() == null)
            return false;
		return SendData(cmd, data, mTargetEndPoint);
	}
    
	public virtual bool SendData(int cmd, byte[] data, IPEndPoint ipEndPoint)
	{
        if (GetSocket() == null) 
	        return false;
		if (ipEndPoint == null)
			return false;
		// The target from the constructor has the Any address, so sending fails here until
		// SetEndPoint or an explicit endpoint supplies a real one.
		if (ipEndPoint.Address == IPAddress.Any)
		{
			DebugLog.Error("Receiver is no IP");
			return false;
		}
		OnlinePacket tmpPacket = new OnlinePacket();
		tmpPacket.SetMsgId(cmd);
		tmpPacket.SetIMEICode(SysInfo.GetDeviceId());
		tmpPacket.SetSpId(VersionManager.Instance().GetPlatformId());
		((NetMessage)tmpPacket).SetBackData(data);
		// The checksum is taken over the raw payload, before Pack and Encode run.
		tmpPacket.SetKeyCode(DataEncoder.CGameEncode.CheckSum(data, data.Length));

		// Pack, then Encode, then PackMessage produce the bytes sent; a failure in either of the
		// first two aborts the send with false.
		if (!tmpPacket.Pack())
		{
			DebugLog.Error("Pack data fail");
			return false;
		}
        
		if (!tmpPacket.Encode())
		{
			DebugLog.Error("Encode Data Fail");
			return false;
		}
		byte[] tmpOutData = tmpPacket.PackMessage();
		// True means the datagram was queued, not delivered; the byte count is checked later in
		// SendTo_Callback.
		bool result = SendTo_Coroutine(tmpOutData, ipEndPoint);
		return result;
	}
    
    /// <summary>
    /// Send data to the specified endpoint.
    /// </summary>
    protected virtual bool SendTo_Coroutine(byte[] data, IPEndPoint toEndPoint)
	{
        // SendParam captures the current mSocket, letting the callback detect a socket replaced or
        // closed meanwhile.
        UdpServerBase.SendParam tmpParam = new UdpServerBase.SendParam(this, (uint)data.Length);
        bool result = false;
        if (toEndPoint == null)
        {
            DebugLog.Error("EndPoint Is Null");
            return result;
        }
        // The socket lock keeps Disconnect from closing or nulling mSocket between the null check
        // and BeginSendTo.
        BeginWriteSocket();
        if (mSocket != null)
		{
            try
            {
                mSocket.BeginSendTo(data, 0, data.Length, SocketFlags.None,
                    toEndPoint, new AsyncCallback(SendTo_Callback), tmpParam);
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
    private void SendTo_Callback(IAsyncResult ar)
    {
        UdpServerBase.SendParam tmpParam = ar.AsyncState as UdpServerBase.SendParam;
        UdpServerBase tmpServer = tmpParam.GetServer();
        if (tmpServer == null) 
            return;
        BeginWriteSocket();
        Socket tmpSocket = tmpParam.GetSocket();
        // If the socket changed since sending, EndSendTo is skipped and only an error is logged.
        if (tmpSocket != null && tmpSocket.Equals(mSocket))
        {
            try
            {
                int sendBytes = tmpSocket.EndSendTo(ar);
                // A count other than the queued length is logged but not retried.
                if (sendBytes != (int)tmpParam.GetSendSize())
                    DebugLog.Error("[UDPClient] SendToServer_Callback: not send complete!");
            }
            catch (System.Exception ex)
            {
                DebugLog.Error("[UDPClient]::SendToServer_Callback: " + ex);
            }
        }
        else
        {
            DebugLog.Error("[UDPClient]::Failed");
        }
        EndWriteSocket();
    }

    public override void Main()
    {
    }
}
