/*
 * Base for objects that drive all scene objects carrying one tag. Initialize gathers those
 * objects, Update dispatches each frame to the normal or the suspended hook, and the collision and
 * trigger handlers receive events forwarded per object. Subclasses override the Internal hooks and
 * the event handlers rather than the public methods.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class TagObject
{
	protected string mTag;
	protected List<GameObject> mObjects;
	protected bool mIsSuspended = false;
	
	public TagObject ()
	{
		mTag = string.Empty;
		mObjects = new List<GameObject>();
	}
	
	public virtual string GetTagName()
	{
		return mTag;
	}
	
	/// <summary>
	/// Returns the object's position in mObjects, or -1 when the object is not tagged here.
	/// </summary>
	protected virtual int GetIndex( GameObject obj )
	{
		for( int i = 0; i < mObjects.Count; i++ )
			if( obj == mObjects[ i ] ) return i;

		return -1;
	}

	public virtual void Initialize()
	{
		// With no tag, nothing is gathered and InternalInitialize is not called.
		if( string.IsNullOrEmpty( mTag ) ) 					return;
		
		GameObject[] gos = GameObject.FindGameObjectsWithTag( mTag );
		if( gos == null )									return;
		
		foreach( GameObject go in gos )
			mObjects.Add( go );

		InternalInitialize();
	}
	
	public virtual void Terminate()
	{
		// The hook runs before mObjects is cleared, so subclasses can still reach the objects.
		InternalTerminate();
		mObjects.Clear();
	}

	public virtual void Update( float deltaTime )
	{
		if( mIsSuspended == true )
			InternalSuspendUpdate( deltaTime );
		else
			InternalUpdate( deltaTime );
	}

	public virtual void Suspend()
	{
		// Repeated calls are ignored, and the hook runs before the flag flips.
		if( mIsSuspended == true )							return;
		
		InternalSuspend();
		mIsSuspended = true;
	}
	
	public virtual void Resume()
	{
		if( mIsSuspended == false )							return;

		InternalResume();
		mIsSuspended = false;
	}
	
	protected virtual void InternalInitialize()
	{
	}

	protected virtual void InternalTerminate()
	{
	}
	
	protected virtual void InternalSuspend()
	{
	}
	
	protected virtual void InternalResume()
	{
	}
	
	protected virtual void InternalUpdate( float deltaTime )
	{
	}
	
	protected virtual void InternalSuspendUpdate( float deltaTime )
	{
	}
	
	#region Collider
	public virtual void OnCollisionEnter( Collision collision, GameObject obj, GameObject other )
	{
	}
	
	public virtual void OnCollisionStay( Collision collision, GameObject obj, GameObject other )
	{
	}
	
	public virtual void OnCollisionExit( Collision collision, GameObject obj, GameObject other )
	{
	}
	#endregion
	
	#region Trigger
	public virtual void OnTriggerEnter( GameObject obj, GameObject other )
	{
	}
	
	public virtual void OnTriggerStay( GameObject obj, GameObject other )
	{
	}
	
	public virtual void OnTriggerExit( GameObject obj, GameObject other )
	{
	}
	#endregion

	public virtual void Main()
	{
	}
}
