/// <summary>
/// Network packet whose header is an OnlinePacketHeader, exposing that header's IMEI, sp id, key
/// code and message code, and running the game encoder or decoder over the packet's back data.
/// </summary>
[System.Serializable]
public class OnlinePacket : NetPacketBase
{
    private OnlinePacketHeader mThisHead;

    public OnlinePacket()
    {

    }
    
    public OnlinePacket(NetMessage netMsg) : base(netMsg)
    {
    }
    
    /// <summary>
    /// Keeps a typed reference to the header it creates, so the accessors below work only after
    /// CreateHeader and before DeleteHeader.
    /// </summary>
    public override NetPacketHeaderBase CreateHeader()
    {
        mThisHead = new OnlinePacketHeader();
        return mThisHead;
	}

	public override void DeleteHeader()
	{
	    // Cleared before the base removes its header so the typed reference does not outlive it.
	    mThisHead = null;
	    base.DeleteHeader();
    }
    
    public virtual OnlinePacketHeader GetThisHeader()
    {
        return mThisHead;
    }

    public virtual bool Encode()
    {
        byte[] data = GetBackData();
		if(data == null)
			return false;
			
		int len =  data.Length;
		
		// The encoder gets the array and its length and its result is not kept, so any change must
		// happen inside the array; a missing buffer returns false.
		DataEncoder.CGameEncode.EncodeData(data, len);
		
        return true;
    }

    public virtual bool Decode()
    {
        byte[] data = GetBackData();
		if(data == null)
			return false;
		int len = data.Length;
		
		DataEncoder.CGameEncode.DecodeData(data, len);
		
        return true;
    }

    /// <summary>
    /// Get/Set IMEI code
    /// </summary>
    public virtual string GetIMEICode()
    {
        return mThisHead.GetIMEICode();
    }

    public virtual void SetIMEICode(string str)
    {
        mThisHead.SetIMEICode(str);
    }

    /// <summary>
    /// Get/Set spId
    /// </summary>
    public virtual uint GetSPId()
    {
        return mThisHead.GetSPId();
    }

    public virtual void SetSpId(uint id)
    {
        mThisHead.SetSpId(id);
    }

    /// <summary>
    /// Get/Set key code
    /// </summary>
    public virtual ushort GetKeyCode()
    {
        return mThisHead.GetKeyCode();
    }

    public virtual void SetKeyCode(ushort code)
    {
        mThisHead.SetKeyCode(code);
    }

    /// <summary>
    /// Get/Set message code
    /// </summary>
    public virtual uint GetCode()
    {
        return mThisHead.GetCode();
    }

    public virtual void SetCode(uint id)
    {
        mThisHead.SetCode(id);
    }

    public override void Main()
    {

    }
}
