/*
 * Sets the effect actor visible or hidden at activation from the MakeVisible config flag, and does
 * nothing on deactivation.
 */
using System;

[System.Serializable]
public class CEEVisible : CoEffectElement
{
	protected bool mMakeVisible;

	public CEEVisible(CoEffect owner) : base(owner)
	{
		return;
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		// Any nonzero MakeVisible value shows the actor; zero hides it.
		mMakeVisible = ((cfg.GetFloat("MakeVisible") != 0) ? true : false);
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
		actor.MakeVisible(mMakeVisible);
		return;
	}

	public override void Deactivate()
	{
		return;
	}

}
