using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// MD5 of a string's UTF-8 bytes, as lowercase hex text.
/// </summary>
public static class Encrypt
{
	/// <summary>
	/// The full 32-character hex digest.
	/// </summary>
	public static string ToMD5_32(string str)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(str));
		return Convert.ToHexString(hash).ToLowerInvariant();
	}

	/// <summary>
	/// The 16-character short form (hex characters 8 to 23 of the full digest), written as ASCII into
	/// outBytes, cut to its length.
	/// </summary>
	public static void ToMD5_16(string str, byte[] outBytes)
	{
		byte[] text = Encoding.ASCII.GetBytes(ToMD5_32(str).Substring(8, 16));
		Array.Copy(text, outBytes, Math.Min(text.Length, outBytes.Length));
	}
}
