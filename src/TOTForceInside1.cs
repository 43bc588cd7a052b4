/*
 * Force zone for tag TForceInside1 with template ZO_START_ID plus 17 and a binding effect.
 */
using UnityEngine;
using System;

[Serializable]
public class TOTForceInside1 : TOTForceInside
{
	public TOTForceInside1 ()
	{
		mTag = "TForceInside1";
		mTriggerEffectTemplateID = EffectFactory.ZO_START_ID + 17;
		mBindingEffectRes = "Effect/Zone/WindFlush/WindFlush";
	}
}
