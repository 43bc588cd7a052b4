/*
 * Serializes objects to and from flat byte lists by reflection over their public instance fields,
 * with no tags, counts or lengths in the stream. Packing and unpacking both walk the type chain
 * from the class just below NetData down to the runtime type, and within each class visit its
 * declared fields in metadata-token order, so both sides see one fixed layout. Value-type fields
 * become fixed-width bytes, arrays are written element by element, and nested NetData fields
 * recurse into the same list. Byte sizes come from two routes, one reading live instance arrays
 * and one reading static _SIZE fields, both cached per type in one shared dictionary.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

[System.Serializable]
public class NetData
{
	/// <summary>
	/// Orders fields by ascending metadata token; GetFields promises no order, so sorting gives
	/// packing and unpacking the same sequence on every run.
	/// </summary>
	[System.Serializable]
	private class FieldInfoComparer : System.Collections.Generic.IComparer<FieldInfo>
	{
		public virtual int Compare(FieldInfo a, FieldInfo b)
		{
			return ( a.MetadataToken > b.MetadataToken ? 1 : ( a.MetadataToken < b.MetadataToken ? (-1) : 0  ) );
		}
	}
	
    /// <summary>
    /// Byte count per type, shared by the instance and static GetByteCount paths; whichever path
    /// computes a type first decides the value every later caller gets.
    /// </summary>
    protected static Dictionary<Type, uint> s_mFastGetByteList = new Dictionary<Type, uint>();
    /// <summary>
    /// Per-type cache of the sorted, declared-only field lists built by GetFieldInfo.
    /// </summary>
    protected static Dictionary<Type, FieldInfo[]> s_mFieldInfoList = new Dictionary<Type, FieldInfo[]>();

    protected System.Type mThisType;

    public NetData()
    {
        // Caching the runtime type makes serialization start from the most derived class even when
        // called through a NetData reference.
        mThisType = this.GetType();
    }

    public virtual void Main()
    {

    }

    #region GetByte
    public virtual byte[] GetBytes()
    {
        System.Collections.Generic.List<byte> data = new System.Collections.Generic.List<byte>();
        GetBytes(data);
        return data.ToArray();
    }

    /// <summary>
    /// Appends to the caller's list without clearing it, so nested objects and array elements all
    /// extend one shared buffer.
    /// </summary>
    public virtual void GetBytes(System.Collections.Generic.List<byte> listByte)
    {
        GetBytesByType(mThisType, listByte);
    }

    protected virtual void GetBytesByType(System.Type type, System.Collections.Generic.List<byte> listByte)
    {
        if(type == typeof(NetData))
            return;        

        // Recursing into the base first puts inherited fields ahead of declared ones; for C : B :
        // NetData the bytes are B's fields, then C's, and NetData itself contributes nothing.
        if(type.BaseType != null && type.BaseType != typeof(NetData))
            GetBytesByType(type.BaseType, listByte);

        FieldInfo[] fields = GetFieldInfo(type);

        for(int i=0; i<fields.Length; i++)
            GetBytesByField(fields[i], listByte);
    }

    protected virtual void GetBytesByField(FieldInfo field, System.Collections.Generic.List<byte> listByte)
    {
        System.Type type = field.FieldType;
        // Every struct takes this branch, but TypeObjectToByte only knows the twelve primitive
        // types listed there; enums and user structs get null from it.
        if(type.IsValueType)        //Is Create from System
        {
            byte[] bytes = TypeObjectToByte(type, field.GetValue(this));
            listByte.AddRange(bytes);
        }
        else if(type.IsArray)
        {
            System.Type classType = type.GetElementType();
            System.Object obj = field.GetValue(this);
            System.Array array = (obj as System.Array);
            // No length is written, so the reading side's array must already have the same length
            // for later bytes to line up.
            GetBytesByArray(array, classType, listByte);
        }
        else if(type.IsClass && type.IsSubclassOf(typeof(NetData)))
        {
            NetData dat = field.GetValue(this) as NetData;
            // The nested object must be non-null here; its fields are appended in place with no
            // marker around them.
            dat.GetBytes(listByte);
        }
        else
        {
            // Reference types other than arrays and NetData subclasses, such as string, are logged
            // and add no bytes.
            DebugLog.Error("NetData: GetBytesByField Not support!!! type: " + type);
        }
    }

    protected virtual void GetBytesByArray(System.Array arr, System.Type type, System.Collections.Generic.List<byte> listByte)
    {
        int length = arr.Length;
        // An empty array adds no bytes.
        if(length <= 0)
            return;

        int i;

        if(type.IsValueType)  //Is Create from System
        {
            byte[] bytes = null;
            for(i=0; i<length; i++)
            {
                bytes = TypeObjectToByte(type, arr.GetValue(i));
                listByte.AddRange(bytes);
            }
        }
        else if(type.IsClass && type.IsSubclassOf(typeof(NetData)))  //netData
        {
            NetData dat = null;
            for(i=0; i<length; i++)
            {
                // Each element must be non-null; elements are written back to back in index order.
                dat  = (arr.GetValue(i) as NetData);
                dat.GetBytes(listByte);
            }
        }
        else
        {
            DebugLog.Error("NetData: GetBytesByArray Not support!!! type: " + type);
        }
    }

    #endregion
    #region SetByte

    public virtual void SetBytes(byte[] data) 
    {
        // Null input is logged and leaves every field unchanged.
        if(data == null)
        {
            DebugLog.Error("NetData::SetBytes data is null!");
            return;
        }

        System.Collections.Generic.List<byte> listByte = new System.Collections.Generic.List<byte>();
        // The array is copied into a list because the list-based readers consume bytes by removing
        // them from the front.
        listByte.AddRange(data);
        SetBytes(listByte);
    }

    public virtual void SetBytes(byte[] data, int beginIndex) 
    {
        if(data == null)
        {
            DebugLog.Error("data is null!");
            return;
        }
        
        System.Collections.Generic.List<byte> listByte = new System.Collections.Generic.List<byte>();
        listByte.AddRange(data);

        // Dropping the first beginIndex bytes makes reading start there; beginIndex must not
        // exceed data.Length, and zero or a negative value reads from the start.
        if(beginIndex > 0)
            listByte.RemoveRange(0, beginIndex);

        SetBytes(listByte);
    }

    /// <summary>
    /// Consumes bytes from the front of listByte as fields are read and leaves any remainder for
    /// the caller; nested objects share the same list, which is how their reads advance the
    /// position.
    /// </summary>
    public virtual void SetBytes(System.Collections.Generic.List<byte> listByte)
    {
        SetBytesByType(mThisType, listByte);
    }

    protected virtual void SetBytesByType(System.Type type, System.Collections.Generic.List<byte> listByte)
    {
        if(type == typeof(NetData))
            return;

        // Same base-first order as GetBytesByType; the two must stay in step or fields land on the
        // wrong bytes.
        if(type.BaseType != null && type.BaseType != typeof(NetData))
            SetBytesByType(type.BaseType, listByte);

        FieldInfo[] fields = GetFieldInfo(type);

        for(int i = 0; i < fields.Length; i++)
            SetBytesByField(fields[i], listByte);
    }

    protected virtual void SetBytesByField(FieldInfo field, System.Collections.Generic.List<byte> listByte)
    {
        System.Type type = field.FieldType;
        
        if(type.IsValueType) //Is Create from System
        {
            // The count must match the width ByteToTypeObject reads for the type; the bytes are
            // removed only after the value is set, so each field always starts at index 0.
            uint c = ByteCount.Get(type);
            System.Collections.Generic.List<byte> list = listByte.GetRange(0, (int)c);
            field.SetValue(this, ByteToTypeObject(type, list.ToArray()));
            listByte.RemoveRange(0, (int)c);
        }
        else if(type.IsArray)
        {
            System.Type classType =type.GetElementType(); 
            if(classType == null)
            {
                DebugLog.Error("Can,t find array type.");
                return;
            }

            // The array already held by the field sets how many elements are read, so it must be
            // allocated with the right length before unpacking.
            System.Object obj = field.GetValue(this);
            System.Array array = (obj as System.Array);
            SetBytesByArray(array, classType, listByte);
        }
        else if(type.IsClass && type.IsSubclassOf(typeof(NetData)))
        {
            NetData dat = (field.GetValue(this) as NetData);
            // A null nested field is filled with a new instance, which needs a public
            // parameterless constructor, and then reads straight from the shared list.
            if(dat == null)
            {
                dat  = (NetData)System.Activator.CreateInstance(type);
                field.SetValue(this, dat);
            }
            dat.SetBytes(listByte);
        }
        else
        {
            // Unsupported fields consume no bytes, which matches GetBytesByField writing none for
            // them.
            DebugLog.Error("NetData: SetBytesByField Not support!!! type: " + type);
        }
    }

    protected virtual void SetBytesByArray(System.Array arr, System.Type type, System.Collections.Generic.List<byte> listByte)
    {
        int length = arr.Length;
        if(length <= 0)
            return;

        int i;
        uint oneByte;
        System.Collections.Generic.List<byte> bytes = null;

        if(type.IsValueType)  //Is Create from System
        {
            oneByte = ByteCount.Get(type);
            
            for( i = 0; i < length; i++ )
            {
                // Element i takes bytes i*oneByte up to (i+1)*oneByte-1; with oneByte 4 and three
                // elements it reads offsets 0, 4 and 8, then 12 bytes are removed at once.
                bytes = listByte.GetRange(i * (int)oneByte, (int)oneByte);
                arr.SetValue(ByteToTypeObject(type, bytes.ToArray()), i);
            }

            listByte.RemoveRange(0, (int)oneByte * length);
        }
        else if(type.IsClass && type.IsSubclassOf(typeof(NetData)))  //netData
        {
            // Element width comes from the static count, so element classes with array fields need
            // their _SIZE fields.
            oneByte = GetByteCount(type);

            for(i = 0; i < length; i++)
            {
                NetData dat = (arr.GetValue(i) as NetData);
                // Missing elements are created and stored into the array before being filled.
                if(dat == null)
                {
                    dat  = (NetData)System.Activator.CreateInstance(type);
                }
                arr.SetValue(dat, i);
                // Each element reads from its own copied slice, so it cannot consume bytes beyond
                // its width.
                bytes = listByte.GetRange(i * (int)oneByte, (int)oneByte);
                dat.SetBytes(bytes);
            }
            listByte.RemoveRange(0, (int)oneByte * length);
        }
        else
        {
            DebugLog.Error("NetData: SetBytesByArray Not support!!! type: " + type);
        }
    }

    #endregion
    #region GetByteCount
    /// <summary>
    /// Returns the cached count for this runtime type, or computes it from this instance and caches
    /// it; later instances of the type reuse the first result even if their arrays have other
    /// lengths.
    /// </summary>
    public virtual uint GetByteCount()
    {
        uint count = 0;
        if(s_mFastGetByteList.TryGetValue(mThisType, out count)) //get from dictionary
            return count;

        count = this.atom_GetByteCount();
        s_mFastGetByteList.Add(mThisType, count);
        return count;
    }

    protected virtual uint atom_GetByteCount()
    { 
        uint count = 0;
        BindingFlags flag = BindingFlags.Public | BindingFlags.Instance;
        // Inherited and declared public fields come back together here, and order does not matter
        // for a sum.
        FieldInfo[] fields = mThisType.GetFields(flag);

        for(int i=0; i<fields.Length; i++)
            count += GetByteCountByField(fields[i]);
            
        return count;
    }

    protected virtual uint GetByteCountByField(FieldInfo field)
    {
        System.Type type = field.FieldType;

        if(type.IsValueType)  //Is Create from System
        {
            return ByteCount.Get(type);
        }
        else if(type.IsArray)
        {
            System.Type classType = type.GetElementType(); 

            // Uses the array's current length, so the count reflects this instance's allocation.
            System.Array arr = (field.GetValue(this) as System.Array);
            return GetByteCountByArray(arr, classType);
        }
        else if(type.IsClass && type.IsSubclassOf(typeof(NetData)))
        {
            NetData dat = (field.GetValue(this) as NetData);
            if(dat == null)
            {
                // A null nested object is logged and counted as zero bytes.
                DebugLog.Error("NetData must be instance!!");
                return 0;
            }

            return dat.GetByteCount();
        }
        else
        {
            DebugLog.Error("NetData: GetByteCountByField not support type: "+ type);
        }
        return 0;
    }

    protected virtual uint GetByteCountByArray(System.Array arr, System.Type type)
    {
        int length = arr.Length;
        if(length > 0)
        {
            if(type.IsValueType)  //Is Create from System
            {
                return (uint)(ByteCount.Get(type) * length);
            }
            else if(type.IsClass && type.IsSubclassOf(typeof(NetData)))   //netData
            {
                //use first one member to get count
                NetData dat = (arr.GetValue(0) as NetData);
                // Every element is taken to have the first element's size, e.g. a first element of
                // 12 bytes and 5 elements gives 60.
                return (uint)(dat.GetByteCount() * length);
            }
        }

        // Reached for an empty array as well as for unsupported element types, so an empty array
        // logs an error and counts 0.
        DebugLog.Error("NetData: GetByteCountByArray Not support!!! type: " + type);        
        return 0;
    }

    /// <summary>
    /// Fields come back declared-only and sorted, and the result is cached, so each type is
    /// reflected over once.
    /// </summary>
    protected static FieldInfo[] GetFieldInfo(System.Type type)
    {
        if(s_mFieldInfoList.ContainsKey(type))
            return s_mFieldInfoList[type];

        BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        FieldInfo[] fields = type.GetFields(flag);
        System.Array.Sort(fields, new FieldInfoComparer());
        s_mFieldInfoList.Add(type, fields);
        return fields;
    }

    /// <summary>
    /// Converts a fixed-width byte array to a boxed value of the given primitive type, reading from
    /// index 0 in the host byte order BitConverter uses; any other type gives null.
    /// </summary>
    [Boo.Lang.DuckTyped]
    protected static System.Object ByteToTypeObject(System.Type type, byte[] data)
    {
        System.Type t = type;
        if( t == typeof(bool) ){                  return System.BitConverter.ToBoolean(data, 0);}
        else if( t == typeof(byte) ){             return data[0];}
        else if( t == typeof(sbyte) ){            return unchecked((sbyte)data[0]);}
        else if( t == typeof(char) ){             return System.BitConverter.ToChar(data, 0);}
        else if( t == typeof(short) ){            return System.BitConverter.ToInt16(data, 0);}
        else if( t == typeof(ushort) ){           return System.BitConverter.ToUInt16(data, 0);}
        else if( t == typeof(int) ){              return System.BitConverter.ToInt32(data, 0);}
        else if( t == typeof(uint) ){             return System.BitConverter.ToUInt32(data, 0);}
        else if( t == typeof(float) ){            return System.BitConverter.ToSingle(data, 0);}
        else if( t == typeof(double) ){           return System.BitConverter.ToDouble(data, 0);}
        else if( t == typeof(long) ){             return System.BitConverter.ToInt64(data, 0);}
        else if( t == typeof(ulong) ){            return System.BitConverter.ToUInt64(data, 0);}

        return null;
    }

    /// <summary>
    /// Reverse of ByteToTypeObject: Convert first coerces the boxed value to the target type, then
    /// BitConverter gives its bytes in host order; other types give null.
    /// </summary>
    protected static byte[] TypeObjectToByte(System.Type type, System.Object obj)
    {
        System.Type t = type;
        if( t == typeof(bool)   ){                  return System.BitConverter.GetBytes(System.Convert.ToBoolean(obj));}
        else if( t == typeof(byte) ){               return new byte[] { System.Convert.ToByte(obj) };}
        else if( t == typeof(sbyte) ){              return new byte[] { unchecked((byte)System.Convert.ToSByte(obj)) };}
        else if( t == typeof(char) ){               return System.BitConverter.GetBytes(System.Convert.ToChar(obj));}
        else if( t == typeof(short) ){              return System.BitConverter.GetBytes(System.Convert.ToInt16(obj));}
        else if( t == typeof(ushort) ){             return System.BitConverter.GetBytes(System.Convert.ToUInt16(obj));}
        else if( t == typeof(int) ){                return System.BitConverter.GetBytes(System.Convert.ToInt32(obj));}
        else if( t == typeof(uint) ){               return System.BitConverter.GetBytes(System.Convert.ToUInt32(obj));}
        else if( t == typeof(float) ){              return System.BitConverter.GetBytes(System.Convert.ToSingle(obj));}
        else if( t == typeof(double) ){             return System.BitConverter.GetBytes(System.Convert.ToDouble(obj));}
        else if( t == typeof(long) ){               return System.BitConverter.GetBytes(System.Convert.ToInt64(obj));}
        else if( t == typeof(ulong) ){              return System.BitConverter.GetBytes(System.Convert.ToUInt64(obj));}

        return null;
    }
    #endregion

    #region -----------------------------------------static funcs-----------------------------------
    /// <summary>
    /// get byte count
    /// ***NetData must static structure!***
    /// </summary>
    public static uint GetByteCount(System.Type type)
    {
        // Only NetData subclasses have a static layout; anything else is logged and gives 0.
        if(!type.IsSubclassOf(typeof(NetData)))
        {
            DebugLog.Error("static GetByteCountFast can not get byte");
            return 0;
        }

        // Shares the cache with the instance path, so a count already stored by an instance is
        // returned as is.
        if(s_mFastGetByteList.ContainsKey(type))
            return s_mFastGetByteList[type];
        else
        {
            uint count = atom_GetByteCount(type);
            s_mFastGetByteList.Add(type, count);
            return count;
        }
    }

    protected static uint atom_GetByteCount(System.Type type)
    {       
         if(!type.IsSubclassOf(typeof(NetData)))
        {
            DebugLog.Error("static GetByteCount can not get byte");
            return 0;
        }
        uint count = 0;
        BindingFlags flag = BindingFlags.Public | BindingFlags.Instance;
        FieldInfo[] fields = type.GetFields(flag);
        for(int i=0; i < fields.Length; i++)
            count += GetByteCountByField(type, fields[i]);
            
        return count;
    }

    protected static uint GetByteCountByField(System.Type parentType, FieldInfo field)
    {
        System.Type type = field.FieldType;

        if(type.IsValueType)  //Is Create from System
        {
            return ByteCount.Get(type);
        }
        else if(type.IsArray)   //Array , get __SIZE from parent var
        {
            // Array lengths come from a public static field named after the array plus _SIZE, e.g.
            // field pos needs pos_SIZE; its value is read through Convert.ToInt32.
            FieldInfo sizeField = parentType.GetField(field.Name + "_SIZE", BindingFlags.Static | BindingFlags.Public);
            if(sizeField == null)
            {
                DebugLog.Error("Can't get byte count from Array!!! type: " + field + " Please define a var name: " 
                    + field.Name + "_SIZE");
                return 0;
            }

            System.Type classType =type.GetElementType(); 
            int length = System.Convert.ToInt32(sizeField.GetValue(null));
            return GetByteCountByArray(classType, length);
        }
        else if(type.IsClass && type.IsSubclassOf(typeof(NetData)))
        {
            // Nested NetData fields recurse through the cached static count.
            return GetByteCount(type);
        }
        else
        {
            DebugLog.Error("NetData: unkonw type to get byte. type: " + type);
        }
        return 0;
    }

    protected static uint GetByteCountByArray(System.Type type, int length)
    {
        // A zero or negative length, an array-of-arrays element or any other type is logged and
        // counts 0.
        if(length > 0)
        {
            if(type.IsValueType)  //Is Create from System
            {
                return (uint)(ByteCount.Get(type) * length);
            }
            else if(type.IsClass && type.IsSubclassOf(typeof(NetData)))   //netData
            {
                return (uint)(GetByteCount(type) * length);
            }
            else if(type.IsArray)   
            {
                DebugLog.Error("Not support!!!");
            }
        }

        DebugLog.Error("NetData: unkonw type to get byte. type: " + type+" length: "+length);
        return 0;
    }
    #endregion
}
