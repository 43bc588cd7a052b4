/*
 * Base node of the configuration tree; its typed getters trust the mType tag that each subclass
 * constructor sets.
 */
using System;

[Serializable]
public class CfgData
{
	public ConfigDataType mType;

	public CfgData()
	{
		mType = ConfigDataType.Undefined;
	}
	
	/// <summary>
	/// Any node not tagged Float gives 0 here, and GetString likewise gives null.
	/// </summary>
	public virtual float GetFloat()
	{
		if (mType == ConfigDataType.Float)
		{
			CDFloat cdFloat = this as CDFloat;
			return cdFloat.Get();
		}
		return 0;
	}
	
	public virtual string GetString()
	{
		if (mType == ConfigDataType.String)
		{
			CDString cdString = this as CDString;
			return cdString.Get();
		}
		return null;
	}

	public virtual ConfigDataType GetCDType()
	{
		return mType;
	}
}
