/*
 * Turns animation on for the effect actor when activated; initialization always succeeds and
 * update and deactivation do nothing.
 */
using System;

[System.Serializable]
public class CEEParticleAnim : CoEffectElement
{
	public CEEParticleAnim(CoEffect owner) : base(owner)
	{
		return;
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		return true;
	}

	public override void InternalUpdate(float deltaTime)
	{
		return;
	}

	public override void Activate()
	{
		CoEffectActor actor = GetActor(mEffectActorID);
		if (actor == null)
		{
			return;
		}
		// Animation is not switched off on deactivation.
		actor.MakeAnimation(true);
		return;
	}

	public override void Deactivate()
	{
		return;
	}

}
