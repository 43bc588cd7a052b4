using System;
using System.Collections.Generic;

/// <summary>
/// Ordered list of parameter values (numbers or PDTable). An index out of range reads as 0 or null.
/// </summary>
[Serializable]
public class PDArray
{
	List<object> mValues = new List<object>();

	public virtual int GetCount() { return mValues.Count; }

	/// <summary>
	/// Appends a new empty table and returns it to be filled.
	/// </summary>
	public virtual PDTable AddTable()
	{
		PDTable table = new PDTable();
		mValues.Add(table);
		return table;
	}

	public virtual PDTable GetTable(int i)
	{
		return (i >= 0 && i < mValues.Count) ? mValues[i] as PDTable : null;
	}

	public virtual float GetFloat(int i)
	{
		object val = (i >= 0 && i < mValues.Count) ? mValues[i] : null;
		return val is IConvertible ? Convert.ToSingle(val) : 0;
	}
}
