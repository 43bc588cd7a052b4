/*
 * Starts a co-effect for the host player's craft when it touches a tagged trigger, using the
 * template id set by subclasses.
 */
using System;
using UnityEngine;

[Serializable]
public class TOTEffect : TOTrigger
{
	protected int mTriggerEffectTemplateID;

	protected bool mIsRepeatable;

	/// <summary>
	/// Repeatable triggers always pass; the others pass only while no co-effect of this template
	/// exists for the given player id.
	/// </summary>
	protected virtual bool CheckRepeatable(uint other)
	{
		int result;
		if (mIsRepeatable)
		{
			result = 1;
		}
		else if (G.EffectMgr.IsCoEffectKindExist(mTriggerEffectTemplateID, other))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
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
		if (player == null || !player.IsHost() || !CheckRepeatable((uint)player.GetPlayerId()))
		{
			return;
		}
		// The descriptor targets the host player's id, and OnCreateCoEffect lets subclasses add
		// parameters before the effect manager creates the effect.
		CoEffectDesc coEffectDesc = new CoEffectDesc();
		coEffectDesc.mTemplateID = mTriggerEffectTemplateID;
		coEffectDesc.mRTParamUInt.Add("RTTI_EATargetID0", (uint)player.GetPlayerId());
		OnCreateCoEffect(coEffectDesc, obj);
		G.EffectMgr.CreateCoEffect(coEffectDesc);
	}

	protected virtual void OnCreateCoEffect(CoEffectDesc eDesc, GameObject obj)
	{
	}
}
