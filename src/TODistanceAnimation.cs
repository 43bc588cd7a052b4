/*
 * Calls SuspendAnimate on every tagged object during each update, whether normal or suspended.
 * Subclasses override it, and the base hooks do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TODistanceAnimation : TagObject
{
	/// <summary>
	/// Both update paths use the same per-object hook, so the result does not change while updates
	/// are suspended.
	/// </summary>
	protected override void InternalUpdate(float deltaTime)
	{
		using (List<GameObject>.Enumerator enumerator = mObjects.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SuspendAnimate(enumerator.Current);
			}
		}
	}

	protected override void InternalSuspendUpdate(float deltaTime)
	{
		using (List<GameObject>.Enumerator enumerator = mObjects.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				SuspendAnimate(enumerator.Current);
			}
		}
	}

	protected virtual void Animate(GameObject obj)
	{
	}

	protected virtual void SuspendAnimate(GameObject obj)
	{
	}
}
