/*
 * Two-float vector that serializes to and from 8 raw bytes. The layout is x followed by y, each
 * taking 4 bytes. It converts to and from Unity's Vector2.
 */
using UnityEngine;
using System;

[System.Serializable]
public class RNDVector2f : RawNetData
{
	public float x;
	public float y;
	
	public RNDVector2f()
	{
	}
	
	public override int GetSize()
	{
		// Fixed size: two 4-byte floats.
		return 8;
	}
	
	/// <summary>
	/// Writes at the given offset and returns the bytes written. Example: start 10 writes x at
	/// 10–13 and y at 14–17, returning 8.
	/// </summary>
	public override int GetBytes( byte[] data, int start )
	{
		int oldStart = start;
		start +=  Raw_GetBytes( data, start, x );
		start +=  Raw_GetBytes( data, start, y );
		return start - oldStart;
	}
	
	public override int SetBytes( byte[] data, int start )
	{
		// Reads x then y through the same param, so the order must match GetBytes.
		SetBytesParam param = new SetBytesParam( start );
		x = Raw_SetBytes_Float( data, param );
		y = Raw_SetBytes_Float( data, param );
		return param.GetTotalSize();
	}
	
	public virtual void Copy( Vector2 v )
	{
		x = v.x;
		y = v.y;
	}
	
	public virtual Vector2 ToVector2()
	{
		return new Vector2( x, y );
	}
}
