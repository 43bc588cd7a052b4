/*
 * Slow-down collider bound to tag TSlowDown1, using effect template ZO_START_ID plus 11.
 */
using UnityEngine;
using System;

[Serializable]
public class TOCSlowDown1 : TOCEffect
{
	public TOCSlowDown1 ()
	{
		mTag = "TSlowDown1";
		mColliderEffectTemplateID = EffectFactory.ZO_START_ID + 11;
	}
}
