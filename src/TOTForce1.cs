/*
 * Force trigger using co-effect template ZO_START_ID plus 12.
 */
using System;

[Serializable]
public class TOTForce1 : TOTForce
{
	public TOTForce1()
	{
		mTriggerEffectTemplateID = EffectFactory.ZO_START_ID + 12;
	}
}
