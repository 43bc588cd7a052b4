/*
 * Maps a character to its cell in a font texture grid by encoding the character in the configured
 * code page and reading the bytes as one number. Single-byte codes fill the first rows, mRang1
 * cells per row. Multi-byte codes start after mAsciiLineCount rows, with the lead byte choosing
 * the row and the trail byte the column.
 */
using System;
using System.Text;

[Serializable]
public class CharSetInfo
{
	private readonly int ASCII_COUNT = 256;

	public uint mCodePage;

	public byte mStart0;

	public byte mEnd0;

	public byte mStart1;

	public byte mEnd1;

	public int mRang0;

	public int mRang1;

	public int mAsciiLineCount;

	public Encoding mCharEncoding = null;

	public CharSetInfo(uint code, byte s0, byte e0, byte s1, byte e1)
	{
		mCodePage = code;
		mStart0 = s0;
		mEnd0 = e0;
		mStart1 = s1;
		mEnd1 = e1;
		mRang0 = mEnd0 - mStart0 + 1;
		mRang1 = mEnd1 - mStart1 + 1;
		// This is the count of rows for single-byte codes plus one. Example: with mRang1 = 94,
		// 256/94 = 2, the remainder 68 adds 1, and the final +1 gives 4.
		mAsciiLineCount = ASCII_COUNT / mRang1 + ((ASCII_COUNT % mRang1 == 0) ? 0 : 1) + 1;
		mCharEncoding = Encoding.GetEncoding((int)mCodePage);
	}

	public virtual CharPos GetCharPos(char c)
	{
		CharPos charPos = new CharPos();
		int num = ConverUnicodeChar(c);
		if (num <= 255)
		{
			charPos.mX = num % mRang1;
			charPos.mY = num / mRang1;
		}
		else
		{
			charPos.mX = num % 256 - mStart1;
			charPos.mY = num / 256 - mStart0 + mAsciiLineCount;
		}
		return charPos;
	}

	private int ConverUnicodeChar(char c)
	{
		byte[] bytes = mCharEncoding.GetBytes(c.ToString());
		return BytesToInt(bytes);
	}

	/// <summary>
	/// Packs the bytes big-endian; a byte count other than 1 to 4 gives 0.
	/// </summary>
	private int BytesToInt(byte[] bytes)
	{
		int num = 0;
		int num2 = bytes.Length;
		if (num2 == 1)
		{
			num = bytes[0];
		}
		else if (num2 == 2)
		{
			num = ((bytes[0] << 8) | bytes[1]);
		}
		else if (num2 == 3)
		{
			num = ((bytes[0] << 16) | (bytes[1] << 8) | bytes[2]);
		}
		else if (num2 == 4)
		{
			num = ((bytes[0] << 24) | (bytes[1] << 16) | (bytes[2] << 8) | bytes[3]);
		}
		return num;
	}
}
