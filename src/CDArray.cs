/*
 * Holds an ordered, mixed-type list of config values. Index getters return 0 or null for an
 * out-of-range index instead of throwing, and the typed getters also check each element's reported
 * type. Add methods append at the end, and AddArray and AddTable return the new child so callers
 * can fill it in place.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class CDArray : CfgData
{
	public List<CfgData> mValue;
	public CDArray()
	{
		mValue = new List<CfgData>();
		mType = ConfigDataType.Array;
	}
	public virtual int GetNum()
	{
		return mValue.Count;
	}
	public float GetFloat(int i)
	{
		// With three elements, index 3 or -1 returns 0, which cannot be told apart from a stored
		// 0.
		if(i>=0&&i<mValue.Count)
		{
			return mValue[i].GetFloat();
		}
		return 0;
	}
	public string GetString(int i)
	{
		if(i>=0 && i < mValue.Count)
		{
			return mValue[i].GetString();
		}
		return null;
	}
	public virtual CDTable GetTable(int i)
	{
		if(i>=0 && i < mValue.Count)
		{
			if(mValue[i].GetCDType()==ConfigDataType.Table)
			{
				return mValue[i] as CDTable;
			}
		}
		return null;
	}
	public virtual CDArray GetArray(int i)
	{
		if(i>=0 && i < mValue.Count)
		{
			if(mValue[i].GetCDType()==ConfigDataType.Array)
			{
				return mValue[i] as CDArray;
			}
		}
		return null;
	}
	public virtual void AddFloat(float v)
	{
		var a = new CDFloat();
		a.mValue = v;
		mValue.Add(a);
	}
	public virtual void AddString(string v)
	{
		var a = new CDString();
		a.mValue= v;
		mValue.Add(a);
	}
	public virtual CDArray AddArray()
	{
		var a = new CDArray();
		mValue.Add(a);
		return a;
	}
	public virtual CDTable AddTable()
	{
		var a = new CDTable();
		mValue.Add(a);
		return a;
	}
}
