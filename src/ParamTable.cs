using System;
using System.Collections.Generic;

/// <summary>
/// Named values of any kind. A missing key reads as 0 or null; a later Set replaces the value.
/// </summary>
[Serializable]
public class ParamTable
{
	Dictionary<string, object> mParams = new Dictionary<string, object>();

	public virtual bool HasParam(string key) { return mParams.ContainsKey(key); }

	public virtual void SetObject(string key, object val) { mParams[key] = val; }
	public virtual void SetInt(string key, int val) { mParams[key] = val; }
	public virtual void SetUInt(string key, uint val) { mParams[key] = val; }

	public virtual object GetObject(string key)
	{
		object val;
		return mParams.TryGetValue(key, out val) ? val : null;
	}

	public virtual int GetInt(string key)
	{
		object val = GetObject(key);
		return val == null ? 0 : Convert.ToInt32(val);
	}

	public virtual uint GetUInt(string key)
	{
		object val = GetObject(key);
		return val == null ? 0 : Convert.ToUInt32(val);
	}
}
