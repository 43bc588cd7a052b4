/// <summary>
/// String serialized as a 4-byte length followed by its characters, with GetSize counting 4 plus
/// the character count.
/// </summary>
[System.Serializable]
public class RNDString : RawNetData
{
    public int length;
    public string chars;
    public RNDString()
    {
        chars = string.Empty;
    }

    public override int GetSize() {
		return 4 + chars.Length;
	}
	public override int GetBytes(byte[] data, int start) {
		int s = start;
		// length is refreshed from chars on every write, so a value set by hand is ignored.
		this.length = chars.Length;
		start += Raw_GetBytes(data, start, length);
		start += Raw_GetBytes(data, start, chars.ToCharArray());
		return start - s;
	}
	public override int SetBytes(byte[] data, int start) {
		SetBytesParam ps = new SetBytesParam(start);
		length = Raw_SetBytes_Int(data, ps);
		// The long cast keeps the subtraction from overflowing; with data.Length 20 and start 6,
		// at most 10 characters are accepted.
		if(length < 0 || length > (long)data.Length - start - 4)
			throw new System.ArgumentOutOfRangeException("data", "String length " + length + " exceeds the available data.");
		char[] c = new char[length];
		Raw_SetBytes(data, ps, c);
		chars = new string(c);
		return ps.GetTotalSize();
	}
}
