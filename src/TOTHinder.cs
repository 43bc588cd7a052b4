/*
 * Handles a craft hitting a live obstacle. The host craft gets SlowDown(0.5), the hit is recorded,
 * the device vibrates and the obstacle dies at its own position using the craft's speed. Other
 * players' crafts are affected only when near the host.
 */
using System;
using UnityEngine;

[Serializable]
public class TOTHinder : TOTEffect
{
	public TOTHinder()
	{
		mTag = "THinder";
	}

	public override void OnTriggerEnter(GameObject obj, GameObject other)
	{
		if (!obj)
		{
			return;
		}
		HinderBehaviour component = obj.GetComponent<HinderBehaviour>();
		if (!component || !component.IsAlive())
		{
			return;
		}
		if ((bool)other.transform.parent)
		{
			CraftBehaviour component2 = other.transform.parent.gameObject.GetComponent<CraftBehaviour>();
			if ((bool)component2)
			{
				Player player = component2.GetCraft().GetPlayer();
				if (player != null && player.IsHost())
				{
					// Host hits apply only when the craft can collide.
					if (component2.GetCraft() != null && component2.GetCraft().CanCollision())
					{
						component2.GetCraft().SlowDown(0.5f);
						if (component.IsAlive())
						{
							player.UpdateHitHinder();
							VibrateManager.Instance().Vibrate();
							component.Die(other, obj.transform.position, component2.GetCraft().GetCurSpeed());
						}
					}
				}
				else if (player != null)
				{
					HostPlayer hostPlayer = G.PlayerMgr.GetHostPlayer();
					if (hostPlayer == null)
					{
						return;
					}
					// Other players react only within 200 units of rest distance from the host;
					// for example, rests of 1000 and 1150 differ by 150 and qualify. The obstacle
					// then dies at the craft's position with a fixed speed of 50.
					float num = hostPlayer.GetRaceInfo().GetRestDistance() - player.GetRaceInfo().GetRestDistance();
					if (!(Mathf.Abs(num) > 200f) && component2.GetCraft() != null)
					{
						component2.GetCraft().SlowDown(0.5f);
						if (component.IsAlive())
						{
							component.Die(other, other.transform.position, 50f);
						}
					}
				}
			}
		}
	}
}
