/*
 * Force trigger tagged TForce2, using template ZO_START_ID plus 18.
 */
using System;

[Serializable]
public class TOTForce2 : TOTForce
{
	public TOTForce2()
	{
		mTag = "TForce2";
		mTriggerEffectTemplateID = EffectFactory.ZO_START_ID + 18;
	}
}
