using System;

public static class BufferEx
{
	/// <summary>
	/// Copies count bytes from src at srcOffset to dst at dstOffset.
	/// </summary>
	public static void Copy(byte[] src, int srcOffset, byte[] dst, int dstOffset, int count)
	{
		Buffer.BlockCopy(src, srcOffset, dst, dstOffset, count);
	}
}
