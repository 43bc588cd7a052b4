/*
 * Plays a configured animation ID on the effect actor at activation and, at deactivation,
 * optionally stops it and reverses it.
 */
using System;

[System.Serializable]
public class CEESkeletonAnim : CoEffectElement
{
	protected int mAnimationID;

	protected bool mRewind;

	protected bool mStopSmooth;

	protected float mStopSmoothTime;

	public CEESkeletonAnim(CoEffect owner) : base(owner)
	{
		return;
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		mAnimationID = (int)cfg.GetFloat("AnimID");
		mRewind = ((cfg.GetFloat("Rewind") != 0) ? true : false);
		mStopSmooth = ((cfg.GetFloat("StopSmooth") != 0) ? true : false);
		mStopSmoothTime = cfg.GetFloat("StopSmoothTime");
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
		actor.PlayAnimation(mAnimationID);
		return;
	}

	public override void Deactivate()
	{
		CoEffectActor actor = GetActor(mEffectActorID);
		if (actor == null)
		{
			return;
		}
		// Both flags may be set: the stop runs first, then the reverse, with StopSmoothTime passed
		// as the speed argument. With neither set the animation is left playing.
		if (mRewind)
		{
			actor.StopAnimation(mAnimationID);
		}
		if (mStopSmooth)
		{
			actor.ReverseAnimation(mAnimationID, mStopSmoothTime);
		}
		return;
	}

}
