/*
 * Base class for objects serialized to a flat byte array, plus static helpers that write and read
 * primitive values and arrays. Subclasses override GetSize, GetBytes and SetBytes, and the
 * parameterless GetBytes allocates GetSize bytes and fills them from offset zero. The writing
 * helpers take an explicit offset and return how many bytes they wrote, so callers must advance
 * their own offset. The reading helpers either take an offset and report the width read through an
 * RtVal, or take a SetBytesParam cursor that they move past each value read.
 */
using UnityEngine;

[System.Serializable]
public class RawNetData{
	/// <summary>
	/// Carries the width of the last value read: readers store the bytes consumed in mSize, and
	/// SetBytesParam.EndSetBytes uses it to advance.
	/// </summary>
	[System.Serializable]
	public class RtVal
	{
		public int mSize;
		public RtVal()
		{			
		}		

		public virtual int GetSize()
		{
			return mSize;
		}
	};

	/// <summary>
	/// A read cursor over a byte array: mStart is the next offset to read and mOldStart is the
	/// offset the cursor was created at.
	/// </summary>
	[System.Serializable]
	public class SetBytesParam
	{
		public int mOldStart;
		public int mStart;
		public RtVal mRtVal;
		public SetBytesParam(int start)
		{
			mRtVal = new RtVal ();
			mStart = start;
			mOldStart = start;
		}
		/// <summary>
		/// Moves the cursor past the value just read and clears the size, so a repeated call with
		/// no new read adds nothing; mStart 8 after a 4-byte int becomes 12.
		/// </summary>
		public virtual void  EndSetBytes ()
		{
			mStart += mRtVal.mSize;
			mRtVal.mSize = 0;
		}
		/// <summary>
		/// Bytes consumed since construction: a cursor created at 8 that has read an int and a
		/// double has mStart 20, so this returns 12.
		/// </summary>
		public virtual int GetTotalSize()
		{
			return (mStart - mOldStart);
		}
	};
	/// <summary>
	/// The default logs an error and returns 0, and so do the two offset-based overloads below.
	/// GetBytes() allocates exactly this many bytes, so an override that writes more than GetSize
	/// reports makes the copy run past the buffer.
	/// </summary>
	public virtual int GetSize()
	{
		DebugLog.Error ("Must Be Override!!!!");
		return(0);
	}
	public virtual int GetBytes (byte[] data, int start) {
		DebugLog.Error ("Must Be Override!!!!");
		return(0);
	}
	/// <summary>
	/// Raw_SetBytes treats this return value as the number of bytes consumed, so an override must
	/// return its true width or later fields read from the wrong offset.
	/// </summary>
	public virtual int SetBytes (byte[] data, int start) {
		DebugLog.Error ("Must Be Override!!!!");
		return(0);
	}
	/// <summary>
	/// Discards the count returned by GetBytes(data, 0); with no overrides this gives an empty
	/// array and logs two errors.
	/// </summary>
	public virtual byte[] GetBytes()
	{
		byte[] data = new byte[this.GetSize()];
		this.GetBytes(data, 0);
		return data;
	}

	/// <summary>
	/// Reads this object at the cursor and then advances past it, so nested objects and primitive
	/// fields can share one cursor in sequence.
	/// </summary>
	public virtual void Raw_SetBytes(byte[] data, SetBytesParam param)
	{
		param.mRtVal.mSize = this.SetBytes(data, param.mStart);
		param.EndSetBytes();
	}

//get size
	public  static int Raw_GetSize(int val)
	{
		// Each size overload ignores the value and returns the fixed width the matching writer
		// produces: 2, 4 or 8 bytes per element.
		return 4;
	}
	public  static int Raw_GetSize(int[] val)
	{
		// Array forms multiply the width by Length: an int[5] gives 20, an empty array gives 0,
		// and a null array throws.
		return 4 * val.Length;
	}
	public  static int Raw_GetSize(uint val)
	{
		return 4;
	}
	public  static int Raw_GetSize(uint[] val)
	{
		return 4 * val.Length;
	}
	public  static int Raw_GetSize(short val)
	{
		return 2;
	}
	public  static int Raw_GetSize(short[] val)
	{
		return 2 * val.Length;
	}
	public  static int Raw_GetSize(ushort val)
	{
		return 2;
	}
	public  static int Raw_GetSize(ushort[] val)
	{
		return 2 * val.Length;
	}
	public  static int Raw_GetSize(float val)
	{
		return 4;
	}
	public  static int Raw_GetSize(float[] val)
	{
		return 4 * val.Length;
	}
	public  static int Raw_GetSize(double val)
	{
		return 8;
	}
	public  static int Raw_GetSize(double[] val)
	{
		return 8 * val.Length;
	}
	public  static int Raw_GetSize(long val)
	{
		return 8;
	}
	public  static int Raw_GetSize(long[] val)
	{
		return 8 * val.Length;
	}
	public  static int Raw_GetSize(ulong val)
	{
		return 8;
	}
	public  static int Raw_GetSize(ulong[] val)
	{
		return 8 * val.Length;
	}

//get bytes
	public static int Raw_GetBytes(byte[] data, int start, byte val)
	{
		// Copies the byte through a one-element temporary, writes it at start and returns 1; a
		// start past the end of data makes BlockCopy throw.
		byte[] src = new byte[1];
		src [0] = val;
		System.Buffer.BlockCopy(src, 0, data, start, src.Length );		
		return src.Length;
	}
	public static int Raw_GetBytes(byte[] data, int start, byte[] val)
	{
		byte[] src = new byte[1];
		// Copies bytes one element at a time and returns val.Length, which is 0 for an empty
		// array.
		for (int i = 0; i < val.Length; i++) {
			src[0] = val[i];
			System.Buffer.BlockCopy(src, 0, data, start, src.Length );		
			start +=  src.Length;
		}
		return src.Length * val.Length;
	}
	public  static int Raw_GetBytes(byte[] data, int start, int val)
	{
		// BitConverter produces bytes in the host's byte order, the same order the BitConverter
		// readers below assume, so both ends must share it.
		byte[] src = System.BitConverter.GetBytes(val);	
		System.Buffer.BlockCopy(src, 0, data, start, src.Length );		
		return src.Length;
	}
	public  static int Raw_GetBytes(byte[] data, int start, int[] val)
	{
		// src stays null when val is empty, which is why the return checks for it: zero elements
		// yield 0. Otherwise each element lands 4 bytes after the one before, so an int[3] at
		// start 10 fills offsets 10 to 21 and returns 12. Only the local copy of start advances,
		// not the caller's.
		byte[] src = null;
		for(int i = 0; i < val.Length; i++)
		{
			src = System.BitConverter.GetBytes(val[i]);
			System.Buffer.BlockCopy(src , 0, data, start, src.Length );
			start += src.Length;
		}
		return (src == null) ? 0 : src.Length * val.Length;
	}
	public static int Raw_GetBytes(byte[] data, int start, uint val)
	{
		byte[] src = System.BitConverter.GetBytes(val);	
		System.Buffer.BlockCopy(src, 0, data, start, src.Length );		
		return src.Length;
	}
	public static int Raw_GetBytes(byte[] data, int start, uint[] val)
	{
		byte[] src = null;
		for(int i = 0; i < val.Length; i++)
		{
			src = System.BitConverter.GetBytes(val[i]);
			System.Buffer.BlockCopy(src , 0, data, start, src.Length );
			start += src.Length;
		}
		return (src == null) ? 0 : src.Length * val.Length;
	}
	public static int Raw_GetBytes(byte[] data, int start, short val)
	{
		byte[] src = System.BitConverter.GetBytes(val);	
		System.Buffer.BlockCopy(src, 0, data, start, src.Length );		
		return src.Length;
	}
	public static int Raw_GetBytes(byte[] data, int start, short[] val)
	{
		byte[] src = null;
		for(int i = 0; i < val.Length; i++)
		{
			src = System.BitConverter.GetBytes(val[i]);
			System.Buffer.BlockCopy(src , 0, data, start, src.Length );
			start += src.Length;
		}
		return (src == null) ? 0 : src.Length * val.Length;
	}
	public static int Raw_GetBytes(byte[] data, int start, ushort val)
	{
		byte[] src = System.BitConverter.GetBytes(val);	
		System.Buffer.BlockCopy(src, 0, data, start, src.Length );		
		return src.Length;
	}
	public static int Raw_GetBytes(byte[] data, int start, ushort[] val)
	{
		byte[] src = null;
		for(int i = 0; i < val.Length; i++)
		{
			src = System.BitConverter.GetBytes(val[i]);
			System.Buffer.BlockCopy(src , 0, data, start, src.Length );
			start += src.Length;
		}
		return (src == null) ? 0 : src.Length * val.Length;
	}
	public static int Raw_GetBytes(byte[] data, int start, float val)
	{
		// A float is written as its 4-byte IEEE 754 single-precision form.
		byte[] src = System.BitConverter.GetBytes(val);	
		System.Buffer.BlockCopy(src, 0, data, start, src.Length );		
		return src.Length;
	}
	public static int Raw_GetBytes(byte[] data, int start, float[] val)
	{
		byte[] src = null;
		for(int i = 0; i < val.Length; i++)
		{
			src = System.BitConverter.GetBytes(val[i]);
			System.Buffer.BlockCopy(src , 0, data, start, src.Length );
			start += src.Length;
		}
		return (src == null) ? 0 : src.Length * val.Length;
	}
	public static int Raw_GetBytes(byte[] data, int start, double val)
	{
		// A double is written as its 8-byte IEEE 754 double-precision form; a double[2] at start 0
		// fills offsets 0 to 15 and returns 16.
		byte[] src = System.BitConverter.GetBytes(val);	
		System.Buffer.BlockCopy(src, 0, data, start, src.Length );		
		return src.Length;
	}
	public static int Raw_GetBytes(byte[] data, int start, double[] val)
	{
		byte[] src = null;
		for(int i = 0; i < val.Length; i++)
		{
			src = System.BitConverter.GetBytes(val[i]);
			System.Buffer.BlockCopy(src , 0, data, start, src.Length );
			start += src.Length;
		}
		return (src == null) ? 0 : src.Length * val.Length;
	}
	public static int Raw_GetBytes(byte[] data, int start, char val)
	{
		// A char is written as its 2-byte UTF-16 code unit, which matches the 2-byte read in
		// Raw_SetBytes_Char.
		byte[] src = System.BitConverter.GetBytes(val);	
		System.Buffer.BlockCopy(src, 0, data, start, src.Length );		
		return src.Length;
	}
	public static int Raw_GetBytes(byte[] data, int start, char[] val)
	{
		byte[] src = null;
		for(int i = 0; i < val.Length; i++)
		{
			src = System.BitConverter.GetBytes((char)val[i]);
			System.Buffer.BlockCopy(src , 0, data, start, src.Length );
			start += src.Length;
		}
		return (src == null) ? 0 : src.Length * val.Length;
	}
	public static int Raw_GetBytes(byte[] data, int start, long val)
	{
		// Longs and ulongs take 8 bytes each, the same width Raw_GetSize reports for them.
		byte[] src = System.BitConverter.GetBytes(val);	
		System.Buffer.BlockCopy(src, 0, data, start, src.Length );		
		return src.Length;
	}
	public static int Raw_GetBytes(byte[] data, int start, long[] val)
	{
		byte[] src = null;
		for(int i = 0; i < val.Length; i++)
		{
			src = System.BitConverter.GetBytes(val[i]);
			System.Buffer.BlockCopy(src , 0, data, start, src.Length );
			start += src.Length;
		}
		return (src == null) ? 0 : src.Length * val.Length;
	}
	public static int Raw_GetBytes(byte[] data, int start, ulong val)
	{
		byte[] src = System.BitConverter.GetBytes(val);	
		System.Buffer.BlockCopy(src, 0, data, start, src.Length );		
		return src.Length;
	}
	public static int Raw_GetBytes(byte[] data, int start, ulong[] val)
	{
		byte[] src = null;
		for(int i = 0; i < val.Length; i++)
		{
			src = System.BitConverter.GetBytes(val[i]);
			System.Buffer.BlockCopy(src , 0, data, start, src.Length );
			start += src.Length;
		}
		return (src == null) ? 0 : src.Length * val.Length;
	}
//set bytes
	public static byte Raw_SetBytes_Byte(byte[] data, int start, RtVal size)
	{
		// Offset-based readers return the value at start and record its width in size.mSize, but
		// move no cursor; the caller or the SetBytesParam overload must advance.
		size.mSize = 1;
		return (data[start]);
	}
	public static byte Raw_SetBytes_Byte(byte[] data, SetBytesParam param)
	{
		// The cursor form reads at param.mStart, and EndSetBytes then moves mStart forward by the
		// recorded width.
		byte val = Raw_SetBytes_Byte(data, param.mStart, param.mRtVal);
		param.EndSetBytes ();
		return val;
	}
	public static void Raw_SetBytes(byte[] data, int start, RtVal size, byte[] val)
	{
		// Array readers fill the caller's preallocated array in place, so its Length decides how
		// many elements are read, and mSize receives the total.
		for (int i = 0; i < val.Length; i++) {
			val[i] = (data[start]);
			start += 1;
		}
		size.mSize = 1 * val.Length;
	}
	public static void Raw_SetBytes(byte[] data, SetBytesParam param, byte[] val)
	{
		// Each element goes through the cursor-based single reader, so the cursor moves after
		// every element and ends just past the array. After the loop mRtVal.mSize is 0, and the
		// amount consumed is the change in param.mStart.
		for (int i = 0; i < val.Length; i++) {
			val[i] = Raw_SetBytes_Byte(data, param);
		}
	}

	public static int Raw_SetBytes_Int(byte[] data, int start, RtVal size)
	{
		size.mSize = 4;
		// BitConverter throws if fewer than 4 bytes remain after start, so a truncated buffer
		// fails here instead of returning a partial value.
		return (System.BitConverter.ToInt32(data, start));
	}
	public static int Raw_SetBytes_Int(byte[] data, SetBytesParam param)
	{
		int val = Raw_SetBytes_Int (data, param.mStart, param.mRtVal);
		param.EndSetBytes ();
		return val;
	}
	public static void Raw_SetBytes(byte[] data, int start, RtVal size, int[] val)
	{
		for (int i = 0; i < val.Length; i++) {
			// An int[2] read at start 6 takes offsets 6 to 9 and 10 to 13, then sets mSize to 8.
			val[i] = System.BitConverter.ToInt32(data, start);
			start += 4;
		}
		size.mSize = 4 * val.Length;
	}
	public static void Raw_SetBytes(byte[] data, SetBytesParam param, int[] val)
	{
		for (int i = 0; i < val.Length; i++) {
			val[i] = Raw_SetBytes_Int(data, param);
		}
	}

	public static uint Raw_SetBytes_UInt(byte[] data, int start, RtVal size)
	{
		size.mSize = 4;
		return (System.BitConverter.ToUInt32(data, start));
	}
	public static uint Raw_SetBytes_UInt(byte[] data, SetBytesParam param)
	{
		uint val = Raw_SetBytes_UInt (data, param.mStart, param.mRtVal);
		param.EndSetBytes ();
		return val;
	}
	public static void Raw_SetBytes(byte[] data, int start, RtVal size, uint[] val)
	{
		for (int i = 0; i < val.Length; i++) {
			val[i] = (uint)System.BitConverter.ToInt32(data, start);
			start += 4;
		}
		size.mSize = 4 * val.Length;
	}
	public static void Raw_SetBytes(byte[] data, SetBytesParam param, uint[] val)
	{
		for (int i = 0; i < val.Length; i++) {
			val[i] = Raw_SetBytes_UInt(data, param);
		}
	}

	/// <summary>
	/// Shorts take 2 bytes each; reading a short at cursor offset 3 leaves mStart at 5.
	/// </summary>
	public static short Raw_SetBytes_Short(byte[] data, int start, RtVal size)
	{
		size.mSize = 2;
		return (System.BitConverter.ToInt16(data, start));
	}
	public static short Raw_SetBytes_Short(byte[] data, SetBytesParam param)
	{
		short val = Raw_SetBytes_Short (data, param.mStart, param.mRtVal);
		param.EndSetBytes ();
		return val;
	}
	public static void Raw_SetBytes(byte[] data, int start, RtVal size, short[] val)
	{
		for (int i = 0; i < val.Length; i++) {
			val[i] = System.BitConverter.ToInt16(data, start);
			start += 2;
		}
		size.mSize = 2 * val.Length;
	}
	public static void Raw_SetBytes(byte[] data, SetBytesParam param, short[] val)
	{
		for (int i = 0; i < val.Length; i++) {
			val[i] = Raw_SetBytes_Short(data, param);
		}
	}

	public static ushort Raw_SetBytes_UShort(byte[] data, int start, RtVal size)
	{
		size.mSize = 2;
		return (System.BitConverter.ToUInt16(data, start));
	}
	public static ushort Raw_SetBytes_UShort(byte[] data, SetBytesParam param)
	{
		ushort val = Raw_SetBytes_UShort (data, param.mStart, param.mRtVal);
		param.EndSetBytes ();
		return val;
	}
	public static void Raw_SetBytes(byte[] data, int start, RtVal size, ushort[] val)
	{
		for (int i = 0; i < val.Length; i++) {
			val[i] = System.BitConverter.ToUInt16(data, start);
			start += 2;
		}
		size.mSize = 2 * val.Length;
	}
	public static void Raw_SetBytes(byte[] data, SetBytesParam param, ushort[] val)
	{
		for (int i = 0; i < val.Length; i++) {
			val[i] = Raw_SetBytes_UShort(data, param);
		}
	}
	
	/// <summary>
	/// Floats are read from 4 bytes in the same IEEE 754 layout the float writer produces.
	/// </summary>
	public static float Raw_SetBytes_Float(byte[] data, int start, RtVal size)
	{
		size.mSize = 4;
		return (System.BitConverter.ToSingle(data, start));
	}
	public static float Raw_SetBytes_Float(byte[] data, SetBytesParam param)
	{
		float val = Raw_SetBytes_Float (data, param.mStart, param.mRtVal);
		param.EndSetBytes ();
		return val;
	}
	public static void Raw_SetBytes(byte[] data, int start, RtVal size, float[] val)
	{
		for (int i = 0; i < val.Length; i++) {
			val[i] = System.BitConverter.ToSingle(data, start);
			start += 4;
		}
		size.mSize = 4 * val.Length;
	}
	public static void Raw_SetBytes(byte[] data, SetBytesParam param, float[] val)
	{
		for (int i = 0; i < val.Length; i++) {
			val[i] = Raw_SetBytes_Float(data, param);
		}
	}
	
	/// <summary>
	/// Doubles take 8 bytes; a double[3] read at start 4 ends at offset 28 with mSize 24.
	/// </summary>
	public static double Raw_SetBytes_Double(byte[] data, int start, RtVal size)
	{
		size.mSize = 8;
		return (System.BitConverter.ToDouble(data, start));
	}
	public static double Raw_SetBytes_Double(byte[] data, SetBytesParam param)
	{
		double val = Raw_SetBytes_Double (data, param.mStart, param.mRtVal);
		param.EndSetBytes ();
		return val;
	}
	public static void Raw_SetBytes(byte[] data, int start, RtVal size, double[] val)
	{
		for (int i = 0; i < val.Length; i++) {
			val[i] = System.BitConverter.ToDouble(data, start);
			start += 8;
		}
		size.mSize = 8 * val.Length;
	}
	public static void Raw_SetBytes(byte[] data, SetBytesParam param, double[] val)
	{
		for (int i = 0; i < val.Length; i++) {
			val[i] = Raw_SetBytes_Double(data, param);
		}
	}

	public static char Raw_SetBytes_Char(byte[] data, int start, RtVal size)
	{
		// Chars are read as 2-byte UTF-16 code units, so a char[4] consumes 8 bytes.
		size.mSize = 2;
		return (System.BitConverter.ToChar(data, start));
	}
	public static char Raw_SetBytes_Char(byte[] data, SetBytesParam param)
	{
		char val = Raw_SetBytes_Char (data, param.mStart, param.mRtVal);
		param.EndSetBytes ();
		return val;
	}
	public static void Raw_SetBytes(byte[] data, int start, RtVal size, char[] val)
	{
		for (int i = 0; i < val.Length; i++) {
			val[i] = System.BitConverter.ToChar(data, start);
			start += 2;
		}
		size.mSize = 2 * val.Length;
	}
	public static void Raw_SetBytes(byte[] data, SetBytesParam param, char[] val)
	{
		for (int i = 0; i < val.Length; i++) {
			val[i] = Raw_SetBytes_Char(data, param);
		}
	}

	/// <summary>
	/// The Int64 and UInt64 readers consume 8 bytes each and throw if fewer than 8 remain after
	/// start.
	/// </summary>
	public static long Raw_SetBytes_Int64(byte[] data, int start, RtVal size)
	{
		size.mSize = 8;
		return (System.BitConverter.ToInt64(data, start));
	}
	public static long Raw_SetBytes_Int64(byte[] data, SetBytesParam param)
	{
		long val = Raw_SetBytes_Int64 (data, param.mStart, param.mRtVal);
		param.EndSetBytes ();
		return val;
	}
	public static void Raw_SetBytes(byte[] data, int start, RtVal size, long[] val)
	{
		for (int i = 0; i < val.Length; i++) {
			val[i] = System.BitConverter.ToInt64(data, start);
			start += 8;
		}
		size.mSize = 8 * val.Length;
	}
	public static void Raw_SetBytes(byte[] data, SetBytesParam param, long[] val)
	{
		for (int i = 0; i < val.Length; i++) {
			val[i] = (long)Raw_SetBytes_Int64(data, param);
		}
	}
	
	public static ulong Raw_SetBytes_UInt64(byte[] data, int start, RtVal size)
	{
		size.mSize = 8;
		return (System.BitConverter.ToUInt64(data, start));
	}
	public static ulong Raw_SetBytes_UInt64(byte[] data, SetBytesParam param)
	{
		ulong val = Raw_SetBytes_UInt64 (data, param.mStart, param.mRtVal);
		param.EndSetBytes ();
		return val;
	}
	public static void Raw_SetBytes(byte[] data, int start, RtVal size, ulong[] val)
	{
		for (int i = 0; i < val.Length; i++) {
			val[i] = System.BitConverter.ToUInt64(data, start);
			start += 8;
		}
		size.mSize = 8 * val.Length;
	}
	public static void Raw_SetBytes(byte[] data, SetBytesParam param, ulong[] val)
	{
		for (int i = 0; i < val.Length; i++) {
			val[i] = (ulong)Raw_SetBytes_UInt64(data, param);
		}
	}

	/// <summary>
	/// An empty virtual method that nothing in this class calls.
	/// </summary>
	public virtual void Main () {
	}

}
