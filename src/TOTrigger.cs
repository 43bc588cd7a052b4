/*
 * Prepares every tagged object as a trigger: moves it to the PhsTrigger layer, adds a
 * TagObjectBehaviour if it has none, and initializes that behaviour with this tag object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TOTrigger : TagObject
{
	protected override void InternalInitialize()
	{
		using (List<GameObject>.Enumerator enumerator = mObjects.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				enumerator.Current.layer = LayerMask.NameToLayer("PhsTrigger");
				TagObjectBehaviour component = enumerator.Current.GetComponent<TagObjectBehaviour>();
				if (component == null)
				{
					component = enumerator.Current.AddComponent<TagObjectBehaviour>();
				}
				component.Initialize(this as TagObject);
			}
		}
	}
}
