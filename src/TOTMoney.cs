/*
 * Collects a coin when the host player's craft touches it: hides the coin, plays a pickup effect
 * and sound on the craft body, and adds money.
 */
using System;
using UnityEngine;

[Serializable]
public class TOTMoney : TOTEffect
{
	private int mMoneyAdd;

	public TOTMoney()
	{
		mMoneyAdd = 100;
		mTag = "TMoney";
	}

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
			if ((bool)obj)
			{
				// The coin is deactivated rather than destroyed, so ResetItems can show it again.
				obj.SetActiveRecursively(false);
			}
			int num = G.EffectMgr.CreateLifeTimeEffect("getMoney", Vector3.zero, Vector3.zero, 0.5f);
			Effect effect = G.EffectMgr.GetEffect(num);
			if (effect != null)
			{
				G.SoundMgr.PlaySound(ESndGameSound.PickProp);
				effect.AttachTo(player.GetPlayerCraft().GetCarBodyNode());
			}
			// Adds 100 while CanFristPurchase is true, otherwise 200.
			player.AddMoney(((!WalletManager.Instance().CanFristPurchase()) ? (2 * mMoneyAdd) : mMoneyAdd));
		}
	}
}
