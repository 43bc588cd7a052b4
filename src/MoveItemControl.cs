/*
 * MonoBehaviour attached to each moving item's GameObject so trigger callbacks can identify the
 * item by its index; the trigger handler itself is an empty hook for subclasses.
 */
using UnityEngine;

[System.Serializable]
public class MoveItemControl : MonoBehaviour 
{
	public int mIndex;
	public MoveItemControl()
	{
	}
	
	public virtual void OnTriggerEnter( Collider other )
	{
	}
	
	public virtual void SetIndex( int index )
	{
		mIndex = index;
	}
}
