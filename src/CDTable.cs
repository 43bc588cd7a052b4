/*
 * A keyed table node in the configuration tree that maps names to CfgData values, which can
 * themselves be tables or arrays, so tables nest to any depth. The typed getters return 0 or null
 * when a key is missing or holds another type. The Add methods never overwrite an existing entry.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CDTable : CfgData
{
	public Dictionary<string, CfgData> mValue;
	
	public CDTable()
	{
		this.mValue = new Dictionary<string, CfgData>();
		this.mType = ConfigDataType.Table;
	}
	
	public virtual int GetNum()
	{
		return mValue.Count;
	}
	
	/// <summary>
	/// A key that holds a non-float value also yields 0, through CfgData.GetFloat.
	/// </summary>
	public virtual float GetFloat(string key)
	{
		if (mValue.ContainsKey(key))
		{
			return mValue[key].GetFloat();
		}
		return 0;
	}
	
	public virtual string GetString(string key)
	{
		if (mValue.ContainsKey(key))
		{
			return mValue[key].GetString();
		}
		return null;
	}
	
	/// <summary>
	/// Checks the mType tag before casting, so a missing key and a key of another type both give
	/// null.
	/// </summary>
	public virtual CDTable GetTable(string key)
	{
		if (mValue.ContainsKey(key))
		{
			if (mValue[key].GetCDType() == ConfigDataType.Table)
			{
				return mValue[key] as CDTable;
			}
		}
		return null;
	}
	
	public virtual CDArray GetArray(string key)
	{
		if (mValue.ContainsKey(key))
		{
			if (mValue[key].GetCDType() == ConfigDataType.Array)
			{
				return mValue[key] as CDArray;
			}
		}
		return null;
	}
	
	/// <summary>
	/// An existing key is left untouched and the new value is dropped without any signal.
	/// </summary>
	public virtual void AddFloat(string k, float v)
	{
		if (mValue.ContainsKey(k))
		{
			return;
		}
		CDFloat cdFloat = new CDFloat();
		cdFloat.mValue = v;
		mValue.Add(k, cdFloat as CfgData);
	}
	
	public virtual void AddString(string k, string v)
	{
		if (mValue.ContainsKey(k))
		{
			return;
		}
		CDString cdString = new CDString();
		cdString.mValue = v;
		mValue.Add(k, cdString as CfgData);
	}
	
	/// <summary>
	/// Get-or-create: calling AddArray("a") twice returns the same array both times; if "a" already
	/// holds a float, string or table, the result is null and nothing is added.
	/// </summary>
	public virtual CDArray AddArray(string k)
	{
		if (mValue.ContainsKey(k))
		{
			if (mValue[k].GetCDType() == ConfigDataType.Array)
			{
				return mValue[k] as CDArray;
			}
			return null;
		}
		
		CDArray cdArray = new CDArray();
		mValue.Add(k, cdArray as CfgData);
		return cdArray;
	}
	
	public virtual CDTable AddTable(string k)
	{
		if (mValue.ContainsKey(k))
		{
			if (mValue[k].GetCDType() == ConfigDataType.Table)
			{
				return mValue[k] as CDTable;
			}
			return null;
		}
		
		CDTable cdTable = new CDTable();
		mValue.Add(k, cdTable as CfgData);
		return cdTable;
	}
}
