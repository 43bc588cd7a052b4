/*
 * String helpers for UTF-16 byte buffers, width-aware truncation, input filtering, formatting and
 * hex parsing. Width counting treats any char above 255 as 2 bytes and every other char as 1.
 * LimitString, GetAnsiByteCount and OmittedString all use that rule, and FromUnicodeByte relies on
 * it to cut decoded text at the first NUL.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System;
using System.Text;
using System.Globalization;

[System.Serializable]
public class StringEx 
{
	public StringEx()
	{
	}

	public static void ToUnicodeByte( string strSource, byte[] outByte )
	{
		ToUnicodeByte( strSource, outByte, false );
	}
	
	/// <summary>
	/// Writes UTF-16 little-endian bytes, so "ab" becomes 61 00 62 00. Output longer than outByte
	/// is truncated, possibly in the middle of a character. Without clearFlag, bytes past the
	/// string keep their old contents.
	/// </summary>
	public static void ToUnicodeByte( string strSource, byte[] outByte, bool clearFlag )
	{
		if ( clearFlag )
		{
			// 清零数据
			for ( uint i = 0; i < outByte.Length; ++i )
				outByte[i] = 0;
		}
		// ascii转unicode
		byte[] unicode = Encoding.Unicode.GetBytes( strSource );
		uint len = (uint)Mathf.Min( unicode.Length, outByte.Length );
		//copy data to outByte
		System.Buffer.BlockCopy( unicode, 0, outByte, 0, (int)len );
	}
	
	// unicode 转 string
	public static string FromUnicodeByte( byte[] srcByte )
	{
		string S = string.Empty;
		try 
		{
			S = Encoding.Unicode.GetString( srcByte );
			// GetAnsiByteCount stops at the first '\0', so zero padding in a fixed-size buffer is
			// cut off. Example: "ab\0\0" counts 2 and becomes "ab".
			S = LimitString( S, GetAnsiByteCount(S) );
		}
		catch ( Exception )
		{
			Debug.LogError("Can't translate string from unicode.");
		}
		return S;
	}
	
	/// <summary>
	/// Keeps whole characters while the running width stays within length. Example: "a中b" with
	/// length 2 keeps "a", because adding '中' would reach 3.
	/// </summary>
	public static string LimitString( string text, int length )
	{
		string rtn = string.Empty;
		int len = 0;
		for ( int I = 0; I < text.Length; ++I )
		{
			if ( text[I] > 255 )
				len += 2;
			else
				len += 1;

			if ( len > length )
				break;

			rtn = rtn + text[I];
		}
		return rtn;
	}
	
	// 获取字符串的额ANSI长度
	public static int GetAnsiByteCount(string text)
	{
		int nBytes = 0;
		for ( uint i = 0; i < text.Length; ++i )
		{
			if ( '\0' == text[(int)i] )
				break;
			if (text[(int)i] > 255)
				nBytes += 2;
			else
				nBytes += 1;
		}
		
		return nBytes;
	}
	
	/// <summary>
	/// 去除字符串首尾部完整的区分空字符
	/// </summary>
	public static string TrimString( string str, char trimChars )
	{
		// Removes every leading and trailing occurrence of the character, not just one.
		string sRet = str.Trim( new char[] { trimChars } );
		return sRet;
	}
	
	// 正则表达式 登录名
	public static string RegexLogin( string text )
	{
		// Strips non-word characters and everything from U+0250 upward, leaving ASCII and Latin
		// letters, digits and underscore.
		Regex reggbk = new Regex( @"[\W\u0250-\uFFFF]" );
		return reggbk.Replace( text, string.Empty );
	}
	
	public static string RegexNickyName( string text )
	{
		// Like RegexLogin, but also keeps word characters in U+4E00–U+9FA5 and U+FE30–U+FF9F.
		Regex reggbk = new Regex( @"[\W\u0250-\u4DFF\u9FA6-\uFE2F\uFFA0-\uFFFF]" );
		return reggbk.Replace( text, string.Empty );
	}

	public static string OmittedString( string text, int maxLength )
	{
		return OmittedString( text, maxLength, "..." );
	}
	
	public static string OmittedString( string text, int maxLength, string attachstr )
	{
		if ( GetAnsiByteCount( text ) <= maxLength )
			return text;
		
		// The suffix is added after truncating, so the result can exceed maxLength by the suffix's
		// length. Example: "abcdef" with 4 becomes "abcd...".
		return LimitString ( text, maxLength ) + attachstr;
	}
	
	// 组合文字
	public static string ComposeString( string format, Array param )
	{
		object[] args = new object[param.Length];
		for ( int i = 0; i < param.Length; ++i )
		{
			// Elements are converted to strings first, so numeric format specifiers in the format
			// string have no effect on them.
			args[i] = param.GetValue(i).ToString();
		}
		return string.Format( format, args );
	}

	public static string ComposeString( string format, params object[] param )
	{
		// The cast to Array selects the other overload instead of calling this one again.
		return ComposeString( format, (Array)param );
	}
	
	/// <summary>
	/// Parses two hex digits per byte, so "0A1F" gives {0x0A, 0x1F}. A trailing odd digit is
	/// ignored, and any invalid pair makes the whole result null.
	/// </summary>
	public static byte[] HexNumberToByte( string str )
	{
		if( string.IsNullOrEmpty(str) )
            return null;
			
		byte[] sendBuf = new byte[str.Length / 2];
        for (int i = 0; i < str.Length / 2; i++)
        {
			try
			{
				sendBuf[i] = byte.Parse( str.Substring(i * 2, 2), NumberStyles.HexNumber );
			}
			catch( Exception e)
			{
				DebugLog.Error( e );
				return null;
			}
        }
		return sendBuf;
	}
}
