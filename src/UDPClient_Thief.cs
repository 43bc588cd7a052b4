/*
 * UDP client bound to any local address on port 0. It decodes packets the same way as the TCP
 * clients, handles only the server-info message and logs the IP and port it carries.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

using Boo.Lang.Runtime;

[System.Serializable]
public class UDPClient_Thief : UDPClient
{
	public UDPClient_Thief() : base( IPAddress.Any, 0, SOCKET_REVC_BUFF_SIZE, SOCKET_SEND_BUFF_SIZE)
	{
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
			// Unlike the TCP clients, the code is passed on as an int.
			ProcessCmd(packet.GetMsgId(), 
				packet.GetIMEICode(), 
				(int)packet.GetCode(), 
				packet.GetBackData());
		}
	}
	
	private bool ProcessCmd(int msgId, string userId, int code, byte[] data)
	{
		bool ret = false;
		switch (msgId)
		{
			case (int)G2C.SERVER_INFO:
				ret = Process_ServerInfo(data, code);
				break;
		}
		
		return ret;
	}
	
	bool Process_ServerInfo(byte[] data, int code)
	{
		G2C_ServerInfo retMsg = new G2C_ServerInfo();
		retMsg.SetBytes( data );
		
		// The reply is only logged; nothing is stored in NetworkManager.
		Debug.Log(retMsg.GetIP() + " " + retMsg.GetPort());
		
		return true;
	}
	
	public override void Main()
	{
		
	}
}
