using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Named parameter table: numbers, strings, any object, and nested arrays of tables.
/// A missing key reads as 0 or null; a later Set replaces the value.
/// </summary>
[Serializable]
public class PDTable
{
	Dictionary<string, object> mValues = new Dictionary<string, object>();

	public virtual bool HasValue(string key) { return mValues.ContainsKey(key); }

	public virtual void SetInt(string key, int val) { mValues[key] = val; }
	public virtual void SetFloat(string key, float val) { mValues[key] = val; }
	public virtual void SetString(string key, string val) { mValues[key] = val; }
	public virtual void SetObject(string key, object val) { mValues[key] = val; }

	public virtual object GetObject(string key)
	{
		object val;
		return mValues.TryGetValue(key, out val) ? val : null;
	}

	public virtual int GetInt(string key)
	{
		object val = GetObject(key);
		return val == null ? 0 : Convert.ToInt32(val);
	}

	public virtual float GetFloat(string key)
	{
		object val = GetObject(key);
		return val == null ? 0 : Convert.ToSingle(val);
	}

	/// <summary>
	/// Null when the key is missing or holds something else.
	/// </summary>
	public virtual PDArray GetArray(string key)
	{
		return GetObject(key) as PDArray;
	}

	/// <summary>
	/// Stores a new empty array under key, replacing what was there.
	/// </summary>
	public virtual PDArray AddArray(string key)
	{
		PDArray array = new PDArray();
		mValues[key] = array;
		return array;
	}

	/// <summary>
	/// Copies every entry of the hashtable; its keys are taken as strings.
	/// </summary>
	public virtual void AddFromHashtable(Hashtable table)
	{
		foreach (DictionaryEntry entry in table)
			mValues[entry.Key.ToString()] = entry.Value;
	}
}
