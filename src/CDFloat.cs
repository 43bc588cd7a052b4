/*
 * Configuration node holding one float, tagged Float when constructed.
 */
using System;

[Serializable]
public class CDFloat : CfgData
{
	public float mValue;
	
	public CDFloat()
	{
		this.mType = ConfigDataType.Float;
	}

	public virtual float Get()
	{
		return mValue;
	}
}
