/*
 * Implements two layers of framing for network messages. NetMessage.PackMessage puts a 4-byte
 * big-endian total length in front of the back data, and UnPackMessage reads one such frame from a
 * buffer into a Ready message. NetPacketBase adds a 4-byte message id ahead of the payload. On
 * send, Pack inserts the id written by NetPacketHeaderBase, and PackMessage then frames the
 * result. On receive, the copy constructor wraps the NetMessage from UnPackMessage, and UnPack
 * reads the id and strips those 4 bytes. A packet is ready only when both the message and the
 * packet have reached their Ready state.
 */
using UnityEngine;
using System;
using System.Net;
using System.Security.Cryptography;
using System.Text;

[System.Serializable]
public class OnlineGameNetData : MonoBehaviour
{
	public void Main() {}
}

[System.Serializable]
public class NetMessage
{
	/// <summary>
	/// Size of the length prefix in bytes; the prefix counts itself, so a frame with N payload
	/// bytes has a total size of N + 4.
	/// </summary>
	public static readonly int HEAD_SIZE = 4;
	protected int mTotalMesaageSize;
	protected byte[] mBackData;
	protected EndPoint mSender;
	private ENetPacketState mState;
	private bool mEncrypt;

	public NetMessage ()
	{
		mTotalMesaageSize =0;
		mBackData = null;
		mSender = null;
		mState = ENetPacketState.Unready;
		mEncrypt = false;
	}

	/// <summary>
	/// Fields are copied by reference, so the copy shares the source's back data array.
	/// </summary>
	public NetMessage(NetMessage other)
	{
		mTotalMesaageSize = other.mTotalMesaageSize;
		mBackData = other.mBackData;
		mSender = other.mSender;
		mState = other.mState;
		mEncrypt = other.mEncrypt;		
	}

	public virtual bool IsReady ()
	{
		return mState == ENetPacketState.Ready;
	}

	public virtual void SetSender (EndPoint sender)
	{
		mSender = sender;
	}
	
	public virtual EndPoint GetSender ()
	{
		return mSender;
	}

	public virtual void SetEncrypt(bool encrypt)
	{
		mEncrypt = encrypt;
	}
	
	public virtual bool IsEncrypt()
	{
		return mEncrypt;
	}


	public virtual int GetTotalMessageSize ()
	{
		return mTotalMesaageSize;
	}
    
	public virtual int GetBackDataSize()
	{
	    return mBackData == null ? 0 : mBackData.Length;
	}
	
	public virtual byte[] GetBackData ()
	{
		return mBackData;
	}
	
	public virtual void SetBackData (byte[] data)
	{
		mBackData = data;
	}

    public virtual byte[] PackMessage()
	{
		int dataSize = GetBackDataSize();
        int totalDataSize = HEAD_SIZE + dataSize;
		mTotalMesaageSize = totalDataSize;
        byte[] msg = new byte[totalDataSize];
		// Example: 10 bytes of back data give a total of 14, and after HostToNetworkOrder,
		// BitConverter emits the bytes 00 00 00 0E, which is the big-endian prefix.
		totalDataSize = IPAddress.HostToNetworkOrder(totalDataSize);
        byte[] lenByte = BitConverter.GetBytes(totalDataSize);
        Buffer.BlockCopy(lenByte, 0, msg, 0, lenByte.Length);	//copy msg header
        if (dataSize > 0)
			Buffer.BlockCopy(GetBackData(), 0, msg, lenByte.Length, dataSize);	//copy data

        return msg;
    }

    /// <summary>
    /// Returns null without logging when the range is too small or when the frame declared in the
    /// first 4 bytes at beginIndex does not fit within maxSize; bytes past totalSize are not
    /// consumed.
    /// </summary>
    public static NetMessage UnPackMessage(byte[] data, int beginIndex,int maxSize)
	{        
        if (beginIndex < 0)
            return null;
            
        if (maxSize <= 0)
			return null;
        
        if (maxSize < HEAD_SIZE)
            return null;

        // Keeps the whole range, and so the 4-byte length read below, inside data.
        if (beginIndex + maxSize > data.Length)
        {
            DebugLog.Error("Can't Unpack because overflow.");
			return null;
        }

        int totalSize = BitConverter.ToInt32(data, beginIndex);		
		totalSize = IPAddress.NetworkToHostOrder(totalSize);
        if (totalSize <= 0)
        {
            DebugLog.Error("totalDataSize <= 0 , totalDataSize=" + totalSize);
			return null;
        }
        
        if (totalSize > maxSize)
			return null;

		// A totalSize of exactly 4 yields no back data, and the message is still marked Ready with
		// null back data.
		int dataSize = totalSize - HEAD_SIZE;
        byte[] backData = null;
        if (dataSize > 0)
        {
            backData = new byte[dataSize];
            Buffer.BlockCopy(data, beginIndex + HEAD_SIZE, backData, 0, dataSize);
        }
        
        NetMessage netMessage = new NetMessage();
		netMessage.mTotalMesaageSize= totalSize;
        netMessage.mBackData = backData;
		netMessage.mState = ENetPacketState.Ready;
		
		return netMessage;
    }
    
    public virtual void Main()
	{
	}
}
	
[System.Serializable]
public class NetPacketBase : NetMessage
{
	protected NetPacketHeaderBase mHeader;
	private ENetPacketState mState;
	
    public NetPacketBase() : base()
	{
		mHeader = CreateHeader();
	}

	/// <summary>
	/// The header is cleared after copying, so GetMsgId returns 0 until UnPack reads the id from
	/// the copied back data.
	/// </summary>
	public NetPacketBase(NetMessage netMsg): base(netMsg)
	{
		DeleteHeader();
	}

	public virtual NetPacketHeaderBase CreateHeader()
	{
		return new NetPacketHeaderBase();
	}

	public virtual void DeleteHeader()
	{
		mHeader = null;
	}

	public virtual NetPacketHeaderBase GetHeader()
	{
		return mHeader;
	}

	public virtual int GetMsgId()
	{
		return mHeader == null ? 0 : (int)mHeader.GetMsgId();
	}

	public virtual void SetMsgId(int id)
	{
		if (mHeader == null)
		{
			DebugLog.Error("header not been create!");
		}
		else
		{
     		mHeader.SetMsgId(id);
		}
	}

	/// <summary>
	/// Needs both this class's own state and the base message state to be Ready; a copied message
	/// is base-Ready but not packet-Ready until UnPack succeeds.
	/// </summary>
	public override bool IsReady()
	{
		bool isReady = base.IsReady();
		if (isReady)
		{
			isReady = mState == ENetPacketState.Ready;
		}

		return isReady;
	}

	public virtual bool UnPack ()
	{
		if (!base.IsReady())
		{
			DebugLog.Error("NetMessage not been unpack!");
			return false;
		}

		// Refuses a second UnPack, which would otherwise strip another 4 bytes from the payload.
		if (mState == ENetPacketState.Ready)
		{
			DebugLog.Error("This packet has been unpack!");
			return false;
		}

		mHeader = CreateHeader();
		// If the header read fails, the header is cleared and the back data is left untouched.
		if (!mHeader.UnPack(this))
		{	
			DeleteHeader();
			return false;
		}

		UnPackUpdateBackData();
		mState = ENetPacketState.Ready;

		return true;
	}

	/// <summary>
	/// Replaces the back data with header plus payload, so a 10-byte payload becomes 14 bytes with
	/// the id at offset 0; each call inserts the header again, and PackMessage follows to add the
	/// length prefix.
	/// </summary>
	public virtual bool Pack()
	{
		if (mHeader == null)
		{
			DebugLog.Error("packet can not pack because is not valid");
			return false;
		}

		int headerSize = (int)mHeader.GetSize();
		int backDataSize = GetBackDataSize();
        if (headerSize + backDataSize <= 0)
        {
            DebugLog.Error("packet header and backdata plus is 0!!!");
			return false;
        }
		
        byte[] packetData = new byte[headerSize + backDataSize];
		if ( ! mHeader.Pack ( packetData, 0) )
		{
            DebugLog.Error("packet can not pack header");
			return false;
		}
        if (backDataSize > 0)
            Buffer.BlockCopy(GetBackData(), 0, packetData, headerSize, backDataSize);

		mBackData = packetData;

		return true;
	}

	protected virtual void UnPackUpdateBackData()
	{
		byte[] originalData = GetBackData();
		// Example: 14 bytes of back data minus the 4-byte header leave a new 10-byte array copied
		// from offset 4.
		int backDataSize = GetBackDataSize() - (int)mHeader.GetSize();
		mBackData = new byte[backDataSize];
		Buffer.BlockCopy(originalData, (int) mHeader.GetSize(), mBackData, 0, backDataSize);
		originalData = null;
	}

	public override void Main()
	{
	}
}

[System.Serializable]
public class NetPacketHeaderBase
{
	private static readonly uint HEADER_SIZE = 4;   //sizeof(uint) = 4; 
	protected uint mMsgId;


	public NetPacketHeaderBase ()
	{
		mMsgId = 0;
	}

	public virtual uint GetMsgId ()
	{
		return mMsgId;
	}

	public virtual void SetMsgId(int id)
	{
		mMsgId = (uint)id;
	}

	public virtual uint GetSize()
	{
		return HEADER_SIZE;
	}

	public static uint GetThisSize ()
	{
		return HEADER_SIZE;
	}

    public virtual bool UnPack ( NetMessage netPacket)
    {
        if (netPacket.GetBackDataSize() < GetSize())
        {
            return false;      
        }

        try
		{
            
            // The id is read and written with BitConverter in host byte order, unlike the length
            // prefix, which is converted to network order.
            mMsgId = (uint)BitConverter.ToInt32(netPacket.GetBackData(), 0);
        }
        catch (Exception e)
        {
            DebugLog.Error(e);
            mMsgId = 0;
            return false;
        }

        return true;
    }

    public virtual bool Pack ( byte[] data, int beginIndex)
    {
        try
        {
            byte[] byteArr = BitConverter.GetBytes(mMsgId);
            Buffer.BlockCopy(byteArr, 0, data, beginIndex, byteArr.Length);
		}
		catch (Exception e)
		{
            DebugLog.Error(e);
			return false;
		}

		return true;
	}

	public virtual void Main()
	{
	}
}
