/*
 * Item that slides from a start point toward an end point and snaps back to the start on arrival.
 * It can be killed to play a hit effect and then respawns through the base timer. While alive it
 * moves and hides itself within one unit of the end. While dead it runs the respawn timer and
 * returns to the start once the effect's animation finishes.
 */
using UnityEngine;

[System.Serializable]
public class MoveItem : Item 
{
	Vector3 EndPos;
	Vector3 moveDirection;
	GameObject effectObj;
	public float moveSpeed;
	public float cycle;
	public MoveItem()
	{
		EndPos = Vector3.zero;
		moveDirection = Vector3.zero;
	}
	/// <summary>
	/// Configures the item from a path point and attaches a MoveItemControl carrying the index.
	/// When mp is null every vector stays zero. mTransform must be non-null here, so the prefab has
	/// to load.
	/// </summary>
	public MoveItem( string name, MoveItemPoint mp, int index, string tag, string nameEx )
	{
		EndPos = Vector3.zero;
		moveDirection = Vector3.zero;
		mIndex = index;
		Init( name );
		if ( mp != null )
		{
			Pos = mp.GetStartPos();
			EndPos = mp.GetEndPos();
			moveDirection = mp.GetDirection();
			moveSpeed = mp.GetSpeed();
			rebornTime = mp.GetRebornTime();
		}
		if ( mItem )
			mItem.layer = 21;
		// Optional effect prefab, kept hidden and facing the movement direction until Kill shows
		// it.
		effectObj = ObjectLoader.LoadGameObject( ITEM_PATH + nameEx );
		if(effectObj)
		{
			effectObj.transform.rotation = Quaternion.LookRotation(moveDirection);
			effectObj.SetActiveRecursively(false);
		}
		mTransform.position = Pos;
		mTransform.rotation = Quaternion.LookRotation(moveDirection);
		MoveItemControl mic = mItem.AddComponent(typeof(MoveItemControl)) as MoveItemControl;
		if(mic)
			mic.SetIndex(index);
	}
	
	public override void Update( float deltaTime )
	{
		if( mAlive )
		{
			// An effect still showing after respawn is hidden, and the item is sent back to the
			// start.
			if( effectObj && effectObj.active )
			{
				effectObj.SetActiveRecursively(false);
				Reset ();
			}
			// Direction is not normalized, so the real speed is moveSpeed times its length.
			// Example: speed 5 along (0,0,1) at 0.02 s moves 0.1 units per frame.
			mTransform.position += moveSpeed * moveDirection * deltaTime;
			// The squared distance is compared with 1, which is the same as a distance under 1
			// unit, without a square root.
			if( (EndPos - mTransform.position).sqrMagnitude < 1f )
			{
				Show(false);
				Reset();
			}
		}
		else
		{
			base.Update(deltaTime);
			// Waits for the effect's legacy Animation to stop before hiding it.
			if( effectObj && !effectObj.animation.isPlaying )
			{
				effectObj.SetActiveRecursively(false);
				Reset ();
			}
		}
		
	}
	 
	public override void Release()
	{
		if(effectObj)
			GameObject.Destroy(effectObj);
		effectObj = null;
		base.Release();
	}
	
	public virtual void Kill() 
	{
		if(effectObj)
		{
			// The effect plays where the item was hit, not at its spawn point.
			effectObj.transform.position = mTransform.position;
			effectObj.SetActiveRecursively(true);
		}
		Show( false );
	}

	public virtual void Reset()
	{
		mTransform.position = Pos;
	}
}
