/*
 * Maps primitive CLR types to their size in bytes. The sizes are exposed both as named constants
 * and through a type-driven lookup. Any type outside the twelve listed primitives is reported as
 * an error, pauses the Unity editor, and yields 0.
 */
using UnityEngine;
using System;

/// =============================================
/// 描述：获取每个数据类型所占的byte值
/// =============================================
[System.Serializable]
public class ByteCount
{
    public const uint Bool = 1;
    public const uint Byte = 1;
    public const uint SByte = 1;
    
    /// <summary>
    /// Char is 2 bytes because a .NET char is one UTF-16 code unit.
    /// </summary>
    public const uint Char = 2;
    public const uint Int16 = 2;
    public const uint UInt16 = 2;
    
    public const uint Int32 = 4;
    public const uint UInt32 = 4;
    public const uint Single = 4;
    
    public const uint Double = 8;
    public const uint Int64 = 8;
    public const uint UInt64 = 8;

    /// <summary>
    /// Matches the exact Type object, so enums, decimal, nullable forms and structs all fall
    /// through to the error path even when their underlying storage has one of these sizes.
    /// </summary>
    public static uint Get( Type type )
    {
		if ( type == typeof(bool) )
		    return Bool;
        
        if (type == typeof(byte))
            return Byte;
        
        if (type == typeof(sbyte))
            return SByte;
        
        if (type == typeof(char))
            return Char;
        
        if (type == typeof(short))
            return Int16;
        
        if (type == typeof(ushort))
            return UInt16;
        
        if (type == typeof(int))
            return Int32;
        
        if (type == typeof(uint))
            return UInt32;
        
        if (type == typeof(float))
            return Single;
        
        if (type == typeof(double))
            return Double;
        
        if (type == typeof(long))
            return Int64;
        
        if (type == typeof(ulong))
            return UInt64;
        
        // 如果是非值类型返回0
        DebugLog.Error("ByteCount.Get must be a value type! CurType: " + type.ToString());
		// Pauses the editor so the bad type is noticed, then execution continues and 0 is
		// returned.
		UnityEngine.Debug.DebugBreak();
        return 0;
    }
}
