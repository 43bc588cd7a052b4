/*
 * Casts one ground-probe ray from a child transform and keeps this step's hit and the previous
 * one, so a missed cast can fall back on the last known hit.
 */
using System;
using UnityEngine;

[Serializable]
public class CarRaycastPick
{
  public Transform		mTransform;		// who need to pick
  public RaycastHit		mCurRaycastPick;	// newest data
  public RaycastHit		mLastRaycastPick;	// last data


  public CarRaycastPick()
  {
    mTransform = null;
  }


  public virtual bool IsVaild()
  {
    return mTransform ? true : false;
  }


  public virtual bool IsCurPick()
  {
    return mCurRaycastPick.transform ? true : false;
  }


  public virtual void Pick()
  {
    // 射線開始--倒著射
    Vector3 dir = mTransform.TransformDirection( Vector3.down );
    
    // If the downward cast along the probe's own axis misses, an upward cast from the same point
    // is tried; if both miss, the previous hit is reused unchanged.
    if ( !Physics.Raycast( mTransform.position, dir, out mCurRaycastPick, CarPhysics.CAR_RAY_MAX_DISTANCE, CarPhysics.PICK_LAYER ) )
    {
      // if can't pick ground, the try up to pick.
      Vector3 dir1 = mTransform.TransformDirection( Vector3.up );
      if ( !Physics.Raycast( mTransform.position, dir1, out mCurRaycastPick, CarPhysics.CAR_RAY_MAX_DISTANCE, CarPhysics.PICK_LAYER ) )
        mCurRaycastPick = mLastRaycastPick;
      else
        Debug.Log( "RePick" + mTransform.name );
    }
  }


  public virtual void EndPick()
  {
    // Must follow Pick each step, or the fallback would hand back an older hit.
    mLastRaycastPick = mCurRaycastPick;
  }


  public virtual void Main() {}
}
