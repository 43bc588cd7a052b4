using System;
using System.Collections.Generic;

/// <summary>
/// Named values of any kind, as PDTable keeps them. A missing key reads as 0 or null; a later Set replaces the value.
/// </summary>
[Serializable]
public class ParamTable : PDTable
{
	public virtual bool HasParam(string key) { return HasValue(key); }

	public virtual void SetUInt(string key, uint val) { SetObject(key, val); }

	public virtual uint GetUInt(string key)
	{
		object val = GetObject(key);
		return val == null ? 0 : Convert.ToUInt32(val);
	}
}
