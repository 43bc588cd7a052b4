/*
 * Component that relays a GameObject's Unity collision and trigger messages to its TagObject,
 * passing its own GameObject as the section and the other object as the second argument. Nothing
 * is relayed until Initialize sets the target.
 */
using System;
using UnityEngine;

[Serializable]
public class TagObjectBehaviour : MonoBehaviour
{
	private TagObject mTO;

	public TagObjectBehaviour ()
	{
	}
	
	public virtual void Initialize( TagObject obj )
	{
		mTO = obj;
	}
	
	public virtual TagObject GetTO ()
	{
		return mTO;
	}

	public virtual void OnCollisionEnter(Collision collision) 
	{
		if(mTO==null)	return;

		// Collisions with objects on the RealPhsObj layer, where TOCollider places its own
		// sections, are not relayed; trigger messages have no such filter.
		if(collision.collider.gameObject.layer==LayerMask.NameToLayer("RealPhsObj"))	return;
				
		mTO.OnCollisionEnter( collision, gameObject, collision.gameObject );
	}
	
	public virtual void OnCollisionStay(Collision collision) 
	{
		if(mTO==null)	return;

		if(collision.collider.gameObject.layer==LayerMask.NameToLayer("RealPhsObj"))	return;
				
		mTO.OnCollisionStay( collision, gameObject, collision.gameObject );
	}
	
	public virtual void OnCollisionExit(Collision collision) 
	{
		if(mTO==null)	return;

		if(collision.collider.gameObject.layer==LayerMask.NameToLayer("RealPhsObj"))	return;
				
		mTO.OnCollisionExit( collision, gameObject, collision.gameObject );
	}
	
	public virtual void OnTriggerEnter(Collider other) 
	{
		if(mTO==null)	return;
				
		mTO.OnTriggerEnter( gameObject, other.gameObject );
	}

	public virtual void OnTriggerStay(Collider other) 
	{
		if(mTO==null)	return;
				
		mTO.OnTriggerStay( gameObject, other.gameObject );
	}

	public virtual void OnTriggerExit(Collider other) 
	{
		if(mTO==null)	return;
				
		mTO.OnTriggerExit( gameObject, other.gameObject );
	}
	
	public virtual void Main()
	{
	}
}
