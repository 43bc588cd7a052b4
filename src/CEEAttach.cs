/*
 * Attaches one effect actor to a named node of an anchor actor. Initialization reads the anchor,
 * node, flags, listener actor IDs and a runtime resource name. Activate shows and animates the
 * actor, plays its sound at most once, optionally resets its local transform, parents a loaded
 * object under it and then attaches it. Deactivate hides it and detaches it from the same node.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CEEAttach : CoEffectElement
{
	protected int mAnchorActorID;

	protected string mAnchorName;

	protected bool mAttachByOffsetZero;

	protected bool mVisible;

	protected bool mAnimable;

	protected string mGameObjectFile;

	protected List<int> mListener;

	public CEEAttach(CoEffect owner) : base(owner)
	{
		mVisible = true;
		mAnimable = true;
		mGameObjectFile = string.Empty;
		mListener = new List<int>();
		return;
	}

	public override CoEffectActor GetTargetEffectActor()
	{
		return GetActor(mAnchorActorID);
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		mAnchorActorID = (int)cfg.GetFloat("AnchorActorID");
		mAnchorName = cfg.GetString("AnchorNode");
		mAttachByOffsetZero = ((cfg.GetFloat("AttachByOffsetZero") != 0) ? true : false);
		// The config stores negated flags, so a zero NotVisible or NotAnimable leaves the actor
		// visible or animated.
		mVisible = ((cfg.GetFloat("NotVisible") != 0) ? false : true);
		mAnimable = ((cfg.GetFloat("NotAnimable") != 0) ? false : true);
		CDArray cfgs = cfg.GetArray("Listeners");
		if (cfgs != null)
		{
			for (int i = 0; i < cfgs.GetNum(); i = checked(i + 1))
			{
				mListener.Add((int)cfgs.GetFloat(i));
			}
		}
		mGameObjectFile = desc.GetRTString(cfg.GetString("RunTimeSource"));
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
		CoEffectActor parentActor = GetActor(mAnchorActorID);
		// A billboard actor anchored to a player who is neither host nor being watched is left
		// untouched, with no visibility, sound or attach.
		if (actor.GetBillBoard() != null && parentActor != null && parentActor.GetPlayer() != null && !parentActor.GetPlayer().IsHost() && !parentActor.GetPlayer().IsBeingWatched())
		{
			return;
		}
		actor.MakeVisible(mVisible);
		actor.MakeAnimation(mAnimable);
		// Sound plays once if any listener's player is being watched; the break stops repeats.
		for (int i = 0; i < mListener.Count; i = checked(i + 1))
		{
			CoEffectActor listener = GetActor(mListener[i]);
			if (listener != null && listener.GetPlayer() != null && listener.GetPlayer().IsBeingWatched())
			{
				actor.PlaySound();
				break;
			}
		}
		// Without an anchor, visibility, animation and sound are still applied but nothing is
		// attached.
		if (parentActor == null)
		{
			return;
		}
		GameObject o = null;
		if (mAttachByOffsetZero)
		{
			o = actor.GetActor();
			if ((bool)o)
			{
				o.transform.localPosition = Vector3.zero;
				o.transform.localRotation = Quaternion.identity;
			}
		}
		if (!string.IsNullOrEmpty(mGameObjectFile))
		{
			GameObject instance = ObjectLoader.LoadGameObject(mGameObjectFile);
			if ((bool)instance)
			{
				o = actor.GetActor();
				if ((bool)o)
				{
					instance.transform.parent = o.transform;
					instance.transform.localPosition = Vector3.zero;
					instance.transform.localRotation = Quaternion.identity;
				}
			}
		}
		parentActor.Attach(mAnchorName, actor);
		return;
	}

	public override void Deactivate()
	{
		CoEffectActor actor = GetActor(mEffectActorID);
		if (actor == null)
		{
			return;
		}
		actor.MakeVisible(false);
		CoEffectActor parentActor = GetActor(mAnchorActorID);
		if (parentActor == null)
		{
			return;
		}
		parentActor.Detach(mAnchorName, actor);
		return;
	}

}
