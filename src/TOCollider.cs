/*
 * Base for collider tag objects: it moves every tagged object onto the RealPhsObj layer and
 * attaches a TagObjectBehaviour that forwards its physics events here.
 */
using System;
using UnityEngine;

[Serializable]
public class TOCollider : TagObject
{
	public TOCollider ()
	{
	}
	
	protected override void InternalInitialize()
	{
		foreach( GameObject obj in mObjects )
		{
			obj.layer = LayerMask.NameToLayer( "RealPhsObj" );
			
			TagObjectBehaviour tob = obj.GetComponent<TagObjectBehaviour>();
			if( tob == null )
				tob = obj.AddComponent<TagObjectBehaviour>();
			tob.Initialize( this as TagObject );
		}
	}
}
