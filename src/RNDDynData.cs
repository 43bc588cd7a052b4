/// <summary>
/// Template for RawNetData types split into an inherited part and an own part: size, write and read
/// each run the Super hook and then the Self hook and add their byte counts. Every hook here
/// returns 0, so this class alone occupies no bytes.
/// </summary>
[System.Serializable]
public class RNDDynData : RawNetData
{
    public RNDDynData()
    {
    }
    
    public override int GetSize() {
		return GetSizeSuper() + GetSizeSelf();
	}
	public override int GetBytes(byte[] data, int start) {
		int s = start;
		start += GetBytesSuper(data, start);
		start += GetBytesSelf(data, start);
		// Returns the number of bytes written, the distance start moved.
		return start - s;
	}
	public override int SetBytes(byte[] data, int start) {
		int s = start;
		start += SetBytesSuper(data, start);
		start += SetBytesSelf(data, start);
		return start - s;
	}
	
	protected virtual int GetSizeSuper() {
		return 0;
	}
	protected virtual int GetBytesSuper(byte[] data, int start) {
		return 0;
	}
	protected virtual int SetBytesSuper(byte[] data, int start) {
		return 0;
	}
	protected virtual int GetSizeSelf() {
		return 0;
	}
	protected virtual int GetBytesSelf(byte[] data, int start) {
		return 0;
	}
	protected virtual int SetBytesSelf(byte[] data, int start) {
		return 0;
	}
}
