/// <summary>
/// One-byte version number in the RNDDynData template, adding mVersion after whatever the base part
/// writes.
/// </summary>
[System.Serializable]
public class RNDVersionData : RNDDynData
{
    public byte mVersion;
    
    public RNDVersionData()
    {
    }
    
    public override int GetSize() {
		return GetSizeSuper() + GetSizeSelf();
	}
	public override int GetBytes(byte[] data, int start) {
		int s = start;
		start += GetBytesSuper(data, start);
		start += GetBytesSelf(data, start);
		return start - s;
	}
	public override int SetBytes(byte[] data, int start) {
		int s = start;
		start += SetBytesSuper(data, start);
		start += SetBytesSelf(data, start);
		return start - s;
	}
	
	/// <summary>
	/// These new methods open separate virtual slots, so base.GetSize here runs RNDDynData's own
	/// hooks, which return 0; for this class the size is therefore 0 + 1.
	/// </summary>
	protected new virtual int GetSizeSuper() {
		return base.GetSize();
	}
	protected new virtual int GetBytesSuper(byte[] data, int start) {
		return base.GetBytes(data, start);
	}
	protected new virtual int SetBytesSuper(byte[] data, int start) {
		return base.SetBytes(data, start);
	}
	protected new virtual int GetSizeSelf() {
		return 1;
	}
	protected new virtual int GetBytesSelf(byte[] data, int start) {
		int s = start;
		// Writes mVersion at start and returns how far start moved, which GetSizeSelf counts as 1
		// byte.
		start += Raw_GetBytes(data, start, mVersion);
		return start - s;
	}
	protected new virtual int SetBytesSelf(byte[] data, int start) {
		SetBytesParam ps = new SetBytesParam(start);
		mVersion = Raw_SetBytes_Byte(data, ps);
		return ps.GetTotalSize();
	}
}
