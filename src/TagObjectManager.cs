/*
 * Owns the list of tag objects: Initialize builds a fixed set and initializes each one, and
 * Update, Terminate and the camera-mode hooks fan out to every entry. Tag objects added later
 * through AddTagObject are initialized at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class TagObjectManager
{
	protected List<TagObject> mObjects;
	
	public TagObjectManager ()
	{
		mObjects = new List<TagObject>();
	}
	
	public virtual void Initialize()
	{
		TagObject to = null;
		
		to = new TODAAlpha1() as TagObject;
		mObjects.Add( to );
		
		to = new TOTAccelerate1() as TagObject;
		mObjects.Add( to );
		
		to = new TOTReset1() as TagObject;
		mObjects.Add( to );

		to = new TOTSectionVision() as TagObject;
		mObjects.Add( to );

		to = new TOTWeaSnow() as TagObject;
		mObjects.Add( to );

		to = new TOTWeaLeaf() as TagObject;
		mObjects.Add( to );

		to = new TOTWeaFire() as TagObject;
		mObjects.Add( to );

		to = new TOTWeaFlower() as TagObject;
		mObjects.Add( to );

		to = new TOCSlowDown1() as TagObject;
		mObjects.Add( to );
		
		to = new TOTForce1() as TagObject;
		mObjects.Add( to );

		to = new TOTMoney() as TagObject;
		mObjects.Add( to );
		
		to = new TOTHinder() as TagObject;
		mObjects.Add( to );
		
		to = new TOTForce2() as TagObject;
		mObjects.Add( to );
		
		to = new TOTForceInside1() as TagObject;
		mObjects.Add( to );

		foreach( TagObject tagobject in mObjects )
			tagobject.Initialize();
	}
	
	public virtual bool AddTagObject( TagObject obj )
	{
		// A null object is rejected and false is returned; duplicates are not checked.
		if( obj == null )									return false;
		
		mObjects.Add( obj );
		
		obj.Initialize();
		
		return true;
	}
	
	public virtual TagObject GetTagObject( string name )
	{
		// Linear search that returns the first object whose tag matches, or null.
		foreach( TagObject obj in mObjects )
			if( obj.GetTagName() == name )
				return obj;
				
		return null;
	}
	
	public virtual void Terminate()
	{
		foreach( TagObject obj in mObjects )
			obj.Terminate();
			
		mObjects.Clear();
	}

	public virtual void Update( float deltaTime )
	{
		foreach( TagObject obj in mObjects )
			obj.Update( deltaTime );
	}

	public virtual void OnShiftCameraToOBMode()
	{
		foreach( TagObject obj in mObjects )
		{
			// Only these three types are suspended, matched by type equality, so the other weather
			// zones keep running. A suspended TOTWeaSnow then follows the camera through
			// TOTWeatherEx's suspended update.
			if( UnityScript.Lang.UnityRuntimeServices.GetTypeOf(obj) == typeof( TODAAlpha1 )
			||  UnityScript.Lang.UnityRuntimeServices.GetTypeOf(obj) == typeof( TOTSectionVision )
			||  UnityScript.Lang.UnityRuntimeServices.GetTypeOf(obj) == typeof( TOTWeaSnow ) )
				obj.Suspend();
		}
	}

	public virtual void OnShiftCameraFromOBMode()
	{
		foreach( TagObject obj in mObjects )
		{
			// Resumes the same three types that were suspended on entering the mode.
			if( UnityScript.Lang.UnityRuntimeServices.GetTypeOf(obj) == typeof( TODAAlpha1 )
			||  UnityScript.Lang.UnityRuntimeServices.GetTypeOf(obj) == typeof( TOTSectionVision )
			||  UnityScript.Lang.UnityRuntimeServices.GetTypeOf(obj) == typeof( TOTWeaSnow ) )
				obj.Resume();
		}
	}
	
	public virtual void Main()
	{
	}


}
