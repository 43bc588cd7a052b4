/*
 * Trigger tag object that starts an effect for a watched player entering any of its sections and
 * stops it on exit, keeping one TriggerEffectMap per player id. Each map records, per section
 * index, the created effect id and a direction vector from OnCreateCoEffect. It also shows an
 * optional binding effect near the player, facing away from the summed vectors. Separately,
 * mStayInSections tracks the sections a watched player is in, so subclasses get OnKeepInside on
 * each entry and OnKeepOutside once the last section is left.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public partial class TOTEffectInside : TOTrigger
{
	protected int mTriggerEffectTemplateID;
	protected string mBindingEffectRes = string.Empty;
	protected List<GameObject> mStayInSections;
	/// <summary>
	/// Keyed by player id; entries are created on first enter or exit and last until
	/// InternalTerminate.
	/// </summary>
	private Dictionary<uint, TriggerEffectMap> mEffects;

	public TOTEffectInside ()
	{
		mEffects = new Dictionary<uint, TriggerEffectMap>();
		mStayInSections = new List<GameObject>();
	}

	protected override void InternalTerminate ()
	{
		StatusTerminate();
		
		// Each map destroys its effects and its binding effect before the dictionary is emptied.
		foreach( KeyValuePair<uint, TriggerEffectMap> kvp in mEffects )
			kvp.Value.ClearEffect();
		
		mEffects.Clear();
	}
	
	protected override void	InternalUpdate( float deltaTime )
	{
		StatusUpdate( deltaTime );
		
		foreach( KeyValuePair<uint, TriggerEffectMap> kvp in mEffects )
			kvp.Value.Update( deltaTime );
	}
	
	public override void OnTriggerEnter( GameObject obj, GameObject other )
	{
		int index = GetIndex( obj );
		// Only objects in mObjects count; the index identifies the section in every map.
		if( index < 0 )										return;
		StatusTriggerEnter( obj, other );

		if( other.transform.parent == null )				return;
		CraftBehaviour cb = other.transform.parent.gameObject.GetComponent<CraftBehaviour>();
		if( cb == null ) 									return;
		Player player = cb.GetCraft().GetPlayer();
		// Only watched players get effects on entry, while the exit path removes effects for any
		// player.
		if( player == null || player.IsBeingWatched() == false )return;
		
		uint id = (uint)player.GetPlayerId();
		if( mEffects.ContainsKey( id ) == false )
			mEffects.Add( id, new TriggerEffectMap( id, mBindingEffectRes ) );
		
		// Re-entering a section already tracked for this player creates no second effect.
		if( mEffects[ id ].IsInTrigger( index ) == true )	return;
		
		CoEffectDesc eDesc = new CoEffectDesc();
		eDesc.mTemplateID = mTriggerEffectTemplateID;
		eDesc.mRTParamUInt.Add( "RTTI_EATargetID0", id );
		
		// Subclasses may add parameters to the description and return the direction used for the
		// binding effect.
		Vector3 vec = OnCreateCoEffect( eDesc, obj );
		
		mEffects[ id ].AddEffect( index, eDesc, vec );
	}
	
	public override void OnTriggerExit( GameObject obj, GameObject other )
	{
		int index = GetIndex( obj );
		if( index < 0 ) 									return;
		StatusTriggerExit( obj, other );

		if( other.transform.parent == null )				return;
		CraftBehaviour cb = other.transform.parent.gameObject.GetComponent<CraftBehaviour>();
		if( cb == null )									return;
		Player player = cb.GetCraft().GetPlayer();
		if( player == null )								return;
		
		uint id = (uint)player.GetPlayerId();
		if( mEffects.ContainsKey( id ) == false )
			mEffects.Add( id, new TriggerEffectMap( id, mBindingEffectRes ) );
		
		if( mEffects[ id ].IsInTrigger( index ) == false )	return;
		
		mEffects[ id ].RemoveEffect( index );
	}
	
	protected virtual Vector3 OnCreateCoEffect( CoEffectDesc eDesc, GameObject obj )
	{
		return Vector3.zero;
	}

	protected virtual void StatusTerminate()
	{
		mStayInSections.Clear();
	}
	
	protected virtual void StatusTriggerEnter( GameObject obj, GameObject other )
	{
		if( other.transform.parent == null )				return;
		CraftBehaviour cb = other.transform.parent.gameObject.GetComponent<CraftBehaviour>();
		if( cb == null ) 									return;
		Player player = cb.GetCraft().GetPlayer();
		if( player == null || player.IsBeingWatched() == false )return;
		
		// An object can be added more than once; exit removes all of its copies.
		mStayInSections.Add( obj );
		
		OnKeepInside( player );
	}
	
	protected virtual void StatusTriggerExit( GameObject obj, GameObject other )
	{
		if( other.transform.parent == null )				return;
		CraftBehaviour cb = other.transform.parent.gameObject.GetComponent<CraftBehaviour>();
		if( cb == null )									return;
		Player player = cb.GetCraft().GetPlayer();
		if( player == null || player.IsBeingWatched() == false )return;
		
		// Indices are collected first and removed from the end, so earlier removals do not shift
		// later targets.
		List<int> indices = new List<int>();
		for( int i = 0; i < mStayInSections.Count; i++ )
			if( mStayInSections[ i ] == obj )
				indices.Add( i );
		for( int i = indices.Count - 1; i >= 0; i-- )
			mStayInSections.RemoveAt( indices[ i ] );
			
		// OnKeepOutside fires only when no tracked section remains; for example, leaving one of
		// two overlapping sections keeps the player inside.
		if( mStayInSections.Count > 0 )						return;
		
		OnKeepOutside( player );
	}
	
	protected virtual void StatusUpdate( float deltaTime )
	{
	}
	
	protected virtual void OnKeepInside( Player player )
	{
	}
	
	protected virtual void OnKeepOutside( Player player )
	{
	}

	/// <summary>
	/// Per-player record of effects by section index. When the player is not host, 0 is stored in
	/// place of an effect id, so IsInTrigger still works.
	/// </summary>
	[Serializable]
	private class TriggerEffectMap
	{
		protected Dictionary<int, int> mEffects;
		protected uint mPlayerId;
		protected string mBindingEffectRes = string.Empty;
		protected Dictionary<int, Vector3> mVectors;
		protected Vector3 mTargetVector;
		protected GameObject mBindingEffect = null;
		
		public TriggerEffectMap( uint playerId, string bindingEffectRes )
		{
			mEffects = new Dictionary<int, int>();
			mVectors = new Dictionary<int, Vector3>();
			mTargetVector = Vector3.zero;
			mPlayerId = playerId;
			
			if( !string.IsNullOrEmpty( bindingEffectRes ) )
				mBindingEffectRes = string.Copy( bindingEffectRes );
		}

		public virtual bool IsInTrigger( int objIndex )
		{
			return mEffects.ContainsKey( objIndex );
		}

		public virtual void AddEffect( int objIndex, CoEffectDesc efDesc, Vector3 vec )
		{
			// Removing first replaces any existing entry for the index, destroying its effect and
			// keeping Dictionary.Add from throwing on a duplicate key.
			RemoveEffect( objIndex );
			
			int index = 0;
			Player tp = G.PlayerMgr.GetPlayer( (int)mPlayerId );
			if( tp != null && tp.IsHost() == true )
				index = G.EffectMgr.CreateCoEffect( efDesc );
			
			mEffects.Add( objIndex, index );
			mVectors.Add( objIndex, vec );
			
			RefreshBindingEffect();
		}

		public virtual void RemoveEffect( int objIndex )
		{
			if( IsInTrigger( objIndex ) == false ) 			return;
			
			Player tp = G.PlayerMgr.GetPlayer( (int)mPlayerId );
			if( tp != null && tp.IsHost() == true )
				G.EffectMgr.DestroyCoEffect( mEffects[ objIndex ] );
			
			mEffects.Remove( objIndex );
			mVectors.Remove( objIndex );
			
			RefreshBindingEffect();
		}

		public virtual void ClearEffect()
		{
			foreach( KeyValuePair<int, int> kvp in mEffects )
				G.EffectMgr.DestroyCoEffect( kvp.Value );
			
			mEffects.Clear();
			mVectors.Clear();
			
			RefreshBindingEffect();
		}
		
		protected virtual void CreateBindingEffect()
		{
			if( string.IsNullOrEmpty( mBindingEffectRes ) ) return;
			
			if( mBindingEffect != null ) 					return;
			
			mBindingEffect = (GameObject)ObjectLoader.LoadGameObject( mBindingEffectRes );
		}
		
		protected virtual void DestroyBindingEffect()
		{
			if( mBindingEffect != null )
			{
				GameObject.Destroy( mBindingEffect );
				mBindingEffect = null;
			}
		}
		
		protected virtual void RefreshBindingEffect()
		{
			if( string.IsNullOrEmpty( mBindingEffectRes ) ) 	return;
			
			Player player = G.PlayerMgr.GetPlayer( (int)mPlayerId );
			if( player == null )
			{
				DestroyBindingEffect();
				return;
			}
			
			// The binding effect exists only while the summed vectors are non-zero; for example,
			// two opposite forces of 50 cancel out and destroy it.
			mTargetVector = Vector3.zero;
			foreach( KeyValuePair<int, Vector3> kvp in mVectors )
				mTargetVector += kvp.Value;
			
			if( ( mVectors.Count == 0 || mTargetVector == Vector3.zero ) && mBindingEffect != null )
				DestroyBindingEffect();
			else if( mVectors.Count > 0 && mTargetVector != Vector3.zero && mBindingEffect == null )
				CreateBindingEffect();
			
			// Called right away so that a new or moved effect is placed before the next Update.
			UpdateBindingEffect( 0 );
		}
		
		protected virtual void UpdateBindingEffect( float deltaTime )
		{
			if( mBindingEffect == null )					return;
			
			Player player = G.PlayerMgr.GetPlayer( (int)mPlayerId );
			if( player == null ) 							return;
			
			// vOut points opposite the summed vector. For example, a sum of (50,0,50) gives about
			// (-0.707,0,-0.707), placing the effect 0.2 units from the player in that direction
			// with its forward turned to match.
			Vector3 vOut = -mTargetVector.normalized;
			vOut.Normalize();
			
			Quaternion q = new Quaternion();
			q.SetFromToRotation( Vector3.forward, vOut );
			mBindingEffect.transform.rotation = q;
			mBindingEffect.transform.position = player.GetPosition() + vOut * 0.2f;
		}
		
		public virtual void Update( float deltaTime )
		{
			UpdateBindingEffect( deltaTime );
		}
	}
}
