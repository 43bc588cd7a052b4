/*
 * Configuration node holding one string, starting empty, tagged String.
 */
using System;

[Serializable]
public class CDString : CfgData
{
	public string mValue;
	
	public CDString()
	{
		mValue = string.Empty;
		this.mType = ConfigDataType.String;
	}

	public virtual string Get()
	{
		return mValue;
	}
}
