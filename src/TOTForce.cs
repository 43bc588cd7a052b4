/*
 * Adds to the co-effect a push along the trigger's forward direction and a duration.
 */
using System;
using UnityEngine;

[Serializable]
public class TOTForce : TOTEffect
{
	protected override void OnCreateCoEffect(CoEffectDesc eDesc, GameObject obj)
	{
		if (obj == null || eDesc == null)
		{
			return;
		}
		// The defaults of 50 and 0.5 apply unless a TagObjectParam supplies a first or second
		// float; for example, floats [80] give forward × 80 for 0.5.
		float num = 50f;
		float num2 = 0.5f;
		TagObjectParam componentInChildren = obj.GetComponentInChildren<TagObjectParam>();
		if ((bool)componentInChildren)
		{
			if (componentInChildren.mParamFloat.Count >= 1)
			{
				num = componentInChildren.mParamFloat[0];
			}
			if (componentInChildren.mParamFloat.Count >= 2)
			{
				num2 = componentInChildren.mParamFloat[1];
			}
		}
		eDesc.mRTParamVector.Add("RTTI_EEParamVector30", obj.transform.forward * num);
		eDesc.mRTParamFloat.Add("RunTimeDuration", num2);
	}
}
