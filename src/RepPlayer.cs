/*
 * Acts as a shadow player that never updates props, and AiPlayer never picks shadow players as aim
 * targets.
 */
using System;
using UnityEngine;

[Serializable]
public class RepPlayer : Player
{
	public  RepPlayer (int id) : base(id)
	{
	}
	protected override void UpdateProp ()
	{
	}
	public override bool IsShadow ()
	{
		return true;
	}
}
