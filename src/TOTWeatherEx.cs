/*
 * Trigger tag object that switches the weather entry named by its tag as a watched player's
 * sections are entered and left. Trigger events only update mStayInSections and set
 * mNeedToRefresh, and InternalUpdate then makes a single Suspend or Resume call on the weather
 * manager. While suspended, the section list is instead rebuilt every frame from the main camera's
 * position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class TOTWeatherEx : TOTrigger
{
	protected List<GameObject> mStayInSections;
	protected bool mNeedToRefresh;
	/// <summary>
	/// False by default, so being inside any section suspends the weather and being outside resumes
	/// it; setting it to true reverses this.
	/// </summary>
	protected bool mOperatePositive;

	public TOTWeatherEx ()
	{
		mStayInSections = new List<GameObject>();
	}
	
	protected override void InternalTerminate ()
	{
		mStayInSections.Clear();
	}

	protected override void InternalResume ()
	{
		// Dropping the list on resume makes the next update apply the outside state until trigger
		// events refill it.
		mStayInSections.Clear();
		mNeedToRefresh = true;
	}
	
	public override void OnTriggerEnter( GameObject obj, GameObject other )
	{
		if( other.transform.parent == null )				return;
		CraftBehaviour cb = other.transform.parent.gameObject.GetComponent<CraftBehaviour>();
		if( cb == null )									return;
		
		Player player = cb.GetCraft().GetPlayer();
		if( player == null || player.IsBeingWatched() == false ) return;
	
		mStayInSections.Add( obj );
		
		mNeedToRefresh = true;
	}
	
	public override void OnTriggerExit( GameObject obj, GameObject other )
	{
		if( other.transform.parent == null )				return;
		CraftBehaviour cb = other.transform.parent.gameObject.GetComponent<CraftBehaviour>();
		if( cb == null )									return;
		
		Player player = cb.GetCraft().GetPlayer();
		if( player == null || player.IsBeingWatched() == false ) return;
	
		List<int> indices = new List<int>();
		for( int i = 0; i < mStayInSections.Count; i++ )
			if( mStayInSections[ i ] == obj )
				indices.Add( i );
		for( int i = indices.Count - 1; i >= 0; i-- )
			mStayInSections.RemoveAt( indices[ i ] );
		
		mNeedToRefresh = true;
	}

	protected override void InternalUpdate( float deltaTime )
	{
		if( mNeedToRefresh == false ) 						return;
		
		if( mStayInSections.Count == 0 )
			if( mOperatePositive == true )
				G.WeatherMgr.Suspend( mTag );
			else
				G.WeatherMgr.Resume( mTag );
		else
			if( mOperatePositive == true )
				G.WeatherMgr.Resume( mTag );
			else
				G.WeatherMgr.Suspend( mTag );
				
		mNeedToRefresh = false;
	}

	protected override void InternalSuspendUpdate( float deltaTime )
	{
		CheckSectionChange();
		InternalUpdate( deltaTime );
	}
	
	protected virtual void CheckSectionChange()
	{
		if( Camera.main == null )							return;
		
		mStayInSections.Clear();
		
		foreach( GameObject obj in mObjects )
		{
			// Only the first child collider is tested, against its axis-aligned world bounds.
			Collider section = obj.GetComponentInChildren<Collider>();
			if( section != null )
				if( section.bounds.Contains( Camera.main.transform.position ) == true )
					mStayInSections.Add( obj );
		}
		
		mNeedToRefresh = true;
	}
}
