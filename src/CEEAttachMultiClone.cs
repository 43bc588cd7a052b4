/*
 * Attaches copies of one effect actor's object to several named nodes of an anchor actor. Anchor
 * names come from config. Activate attaches an object at each listed node the anchor has and
 * records it in mClones by name. Deactivate detaches and destroys every recorded object and clears
 * the map. MakeVisible and MakeAnimation switch on renderers, animations and emitters in each
 * attached object's hierarchy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CEEAttachMultiClone : CoEffectElement
{
	protected int mAnchorActorID;

	protected List<string> mAnchorNames;

	/// <summary>
	/// Keyed by anchor name, so a repeated Activate or a duplicated name never attaches twice to
	/// one node.
	/// </summary>
	protected Dictionary<string, GameObject> mClones;

	public CEEAttachMultiClone(CoEffect owner) : base(owner)
	{
		mAnchorNames = new List<string>();
		mClones = new Dictionary<string, GameObject>();
		return;
	}

	public override CoEffectActor GetTargetEffectActor()
	{
		return GetActor(mAnchorActorID);
	}

	public override bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		mAnchorActorID = (int)cfg.GetFloat("AnchorActorID");
		CDArray anchorCfgs = cfg.GetArray("AnchorNodes");
		if (anchorCfgs != null)
		{
			for (int i = 0; i < anchorCfgs.GetNum(); i = checked(i + 1))
			{
				mAnchorNames.Add(anchorCfgs.GetString(i));
			}
		}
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
		GameObject o = actor.GetActor();
		if (!o)
		{
			return;
		}
		CoEffectActor parentActor = GetActor(mAnchorActorID);
		if (parentActor == null)
		{
			return;
		}
		for (int i = 0; i < mAnchorNames.Count; i = checked(i + 1))
		{
			if (!mClones.ContainsKey(mAnchorNames[i]) && parentActor.HasNode(mAnchorNames[i]))
			{
				// Only index 0 reuses the actor's own object; later anchors get an Instantiate
				// copy. If the first anchor is missing on the parent, every attached object is a
				// copy.
				GameObject clone = (i != 0) ? (UnityEngine.Object.Instantiate(o) as GameObject) : o;
				if (!(clone == null))
				{
					MakeVisible(clone);
					MakeAnimation(clone);
					mClones.Add(mAnchorNames[i], clone);
					parentActor.Attach(mAnchorNames[i], clone);
				}
			}
		}
		return;
	}

	public override void Deactivate()
	{
		CoEffectActor actor = GetActor(mEffectActorID);
		if (actor == null)
		{
			return;
		}
		GameObject o = actor.GetActor();
		if (!o)
		{
			return;
		}
		CoEffectActor parentActor = GetActor(mAnchorActorID);
		if (parentActor == null)
		{
			// An early return here keeps mClones and the attached objects as they are.
			return;
		}
		Dictionary<string, GameObject>.Enumerator iter = mClones.GetEnumerator();
		while (iter.MoveNext())
		{
			// Every stored object is destroyed, including the actor's own object when it was
			// attached at index 0.
			parentActor.Detach(iter.Current.Key, iter.Current.Value);
			UnityEngine.Object.Destroy(iter.Current.Value);
		}
		mClones.Clear();
		return;
	}

	public virtual void MakeVisible(GameObject actor)
	{
		if (actor == null)
		{
			return;
		}
		// Enables MeshRenderers on the object and its children, then legacy ParticleRenderers.
		MeshRenderer[] renderers = actor.GetComponentsInChildren<MeshRenderer>() as MeshRenderer[];
		if (renderers != null)
		{
			int i = 0;
			MeshRenderer[] array = renderers;
			int length = array.Length;
			while (i < length)
			{
				array[i].enabled = true;
				i = checked(i + 1);
			}
		}
		ParticleRenderer[] prenderers = actor.GetComponentsInChildren<ParticleRenderer>() as ParticleRenderer[];
		if (prenderers != null)
		{
			int j = 0;
			ParticleRenderer[] array2 = prenderers;
			int length2 = array2.Length;
			while (j < length2)
			{
				array2[j].enabled = true;
				j = checked(j + 1);
			}
		}
		return;
	}

	public virtual void MakeAnimation(GameObject actor)
	{
		if (actor == null)
		{
			return;
		}
		Animation[] anis = actor.GetComponentsInChildren<Animation>() as Animation[];
		if (anis != null)
		{
			int i = 0;
			Animation[] array = anis;
			int length = array.Length;
			while (i < length)
			{
				// Each Animation is enabled and then Play starts its default clip.
				array[i].enabled = true;
				array[i].Play();
				i = checked(i + 1);
			}
		}
		ParticleEmitter[] particles = actor.GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[];
		if (particles != null)
		{
			int j = 0;
			ParticleEmitter[] array2 = particles;
			int length2 = array2.Length;
			while (j < length2)
			{
				array2[j].enabled = true;
				j = checked(j + 1);
			}
		}
		return;
	}

}
