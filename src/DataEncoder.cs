using System;

/// <summary>
/// The packet protocol's own encoding. CheckSum goes into the header's key code; EncodeData and
/// DecodeData undo each other in place over the first len bytes.
/// </summary>
public static class DataEncoder
{
	public static class CGameEncode
	{
		private static readonly byte[] KEY = { 0x5A, 0x17, 0xC3, 0x8E, 0x21, 0xF4, 0x6B, 0x9D };
		private const byte SEED = 0xA7;

		/// <summary>
		/// Rotate-and-mix over the bytes and their positions, so order matters.
		/// </summary>
		public static ushort CheckSum(byte[] data, int len)
		{
			ushort sum = 0x3C5A;
			for (int i = 0; i < len; ++i)
				sum = (ushort)(((sum << 5) | (sum >> 11)) ^ (data[i] + i + KEY[i % KEY.Length]));
			return sum;
		}

		/// <summary>
		/// Each byte is XORed with the key and the previous encoded byte.
		/// </summary>
		public static void EncodeData(byte[] data, int len)
		{
			byte prev = SEED;
			for (int i = 0; i < len; ++i)
				prev = data[i] = (byte)(data[i] ^ KEY[i % KEY.Length] ^ prev);
		}

		public static void DecodeData(byte[] data, int len)
		{
			byte prev = SEED;
			for (int i = 0; i < len; ++i)
			{
				byte c = data[i];
				data[i] = (byte)(c ^ KEY[i % KEY.Length] ^ prev);
				prev = c;
			}
		}
	}
}
