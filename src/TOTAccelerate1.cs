/*
 * Speeds up the host player's craft on contact and, when ChanceEx.HitTarget passes, adds a prop
 * from PropFactory to the player's store.
 */
using System;
using UnityEngine;

[Serializable]
public class TOTAccelerate1 : TOTEffect
{
	public TOTAccelerate1()
	{
		mTag = "TAccelerate1";
		mTriggerEffectTemplateID = EffectFactory.ZO_START_ID + 7;
		mIsRepeatable = true;
	}

	/// <summary>
	/// Replaces the base handler, so no co-effect is created here; a PropFactory result of -1 means
	/// no prop is added.
	/// </summary>
	public override void OnTriggerEnter(GameObject obj, GameObject other)
	{
		if (!other.transform.parent)
		{
			return;
		}
		CraftBehaviour component = other.transform.parent.gameObject.GetComponent<CraftBehaviour>();
		if (!component)
		{
			return;
		}
		Player player = component.GetCraft().GetPlayer();
		if (player != null && player.IsHost())
		{
			component.GetCraft().SpeedUp();
			if (ChanceEx.HitTarget(500000))
			{
				int propID = PropFactory.GetPropID(player);
				if (-1 != propID)
				{
					player.AddStoreProp(propID, player.IsHost());
				}
			}
		}
	}
}
