/// <summary>
/// Packet header that adds 42 bytes after the base header: a 32-byte IMEI buffer, then sp id,
/// message code and key code. Pack writes these at beginIndex plus the base size, and UnPack reads
/// them back in the same order, so the two must change together. Both use BitConverter's host byte
/// order and turn any exception into a logged false.
/// </summary>
[System.Serializable]
public class OnlinePacketHeader : NetPacketHeaderBase
{
    /// <summary>
    /// Counts only the three numeric fields, 4 + 4 + 2 bytes; the IMEI buffer is added separately
    /// in GetSize.
    /// </summary>
    private static readonly uint HEADER_SIZE = 10;
    private const int MAX_IMEI_SIZE = 32;
    
    protected byte[] mIMEICode;
    protected uint mSpId;
    protected uint mCode;
    protected ushort mKeyCode;

    public OnlinePacketHeader()
    {
        // The IMEI buffer is fixed at 32 bytes and written whole by Pack.
        mIMEICode = new byte[MAX_IMEI_SIZE];
        mSpId = 0;
        mCode = 0;
        mKeyCode = 0;
    }

    /// <summary>
    /// Get/Set IMEI code
    /// </summary>
    public virtual string GetIMEICode()
    {
        // StringEx converts between the string and the fixed 32-byte buffer, which is reused
        // rather than replaced.
        return StringEx.FromUnicodeByte(mIMEICode);
    }

    public virtual void SetIMEICode(string str)
    {
        StringEx.ToUnicodeByte(str, mIMEICode);
    }

    /// <summary>
    /// Get/Set key code
    /// </summary>
    public virtual ushort GetKeyCode()
    {
        return mKeyCode;
    }

    public virtual void SetKeyCode(ushort code)
    {
        mKeyCode = code;
    }

    /// <summary>
    /// Get/Set sp id
    /// </summary>
    public virtual uint GetSPId()
    {
        return mSpId;
    }

    public virtual void SetSpId(uint id)
    {
        mSpId = id;
    }

    /// <summary>
    /// Get/Set Message code
    /// </summary>
    public virtual uint GetCode()
    {
        return mCode;
    }

    public virtual void SetCode(uint code)
    {
        mCode = code;
    }
    
    public override uint GetSize()
    {
        return base.GetSize() + HEADER_SIZE + MAX_IMEI_SIZE;
    }

    public override bool UnPack(NetMessage netPacket)
    {
        // Rejects short messages up front; if the base size were 8, the back data would need at
        // least 50 bytes.
        if(netPacket.GetBackDataSize() < GetSize())
            return false;
                
        if(!base.UnPack(netPacket))
            return false;

        byte[] data;
        int i;

		try {
			data = netPacket.GetBackData();
	        // Fields start right after the base header and are read in the order Pack writes them.
	        i = (int)base.GetSize();
            System.Buffer.BlockCopy(data, i, mIMEICode, 0, MAX_IMEI_SIZE);
            i += MAX_IMEI_SIZE;
            
	        mSpId = System.BitConverter.ToUInt32(data, i);
	        i += 4;
	        mCode = System.BitConverter.ToUInt32(data, i);
	        i += 4;
	        mKeyCode = System.BitConverter.ToUInt16(data, i);
	        i += 2;
        }catch(System.Exception err)
        {
            DebugLog.Error(err);
            return false;
        }

        return true;
    }

    public override bool Pack(byte[] data, int beginIndex)
    {
        int i = beginIndex;

        if(!base.Pack(data, i))
            return false;
        // data must have room for GetSize bytes from beginIndex; otherwise BlockCopy throws and
        // the catch returns false.
        i += (int)base.GetSize();

        byte[] temp;

		try {
	        temp = null;

	        temp = mIMEICode;
            System.Buffer.BlockCopy(temp, 0, data, i, temp.Length);
	        i += temp.Length;

	        temp = System.BitConverter.GetBytes(mSpId);
            System.Buffer.BlockCopy(temp, 0, data, i, temp.Length);
	        i += temp.Length;

	        temp = System.BitConverter.GetBytes(mCode);
            System.Buffer.BlockCopy(temp, 0, data, i, temp.Length);
	        i += temp.Length;

	        temp = System.BitConverter.GetBytes(mKeyCode);
            System.Buffer.BlockCopy(temp, 0, data, i, temp.Length);
	        i += temp.Length;
        }catch(System.Exception err)
        {
            DebugLog.Error(err);
            return false;
        }

        return true;
    }

    public override void Main() 
    { }
}
