/*
 * Plain co-effect trigger tagged TReset1, using template ZO_START_ID plus 4.
 */
using System;

[Serializable]
public class TOTReset1 : TOTEffect
{
	public TOTReset1()
	{
		mTag = "TReset1";
		mTriggerEffectTemplateID = EffectFactory.ZO_START_ID + 4;
	}
}
