/*
 * Holds the four wheel probes in WHEEL_LIST order and turns their ground hits into angles.
 * BeginPick casts every probe, GetTargetRotation then reads the front and rear hits as a pitch
 * angle, and EndPick stores each hit as the fallback for the next step. Probes are looked up by
 * EWHEEL_POS through WHEEL_LIST, so an array index and its enum value need not be equal.
 */
using UnityEngine;
using System;

[Serializable]
public class CarWheelCollision
{
 // "F" "B" "L" "R"
  public CarRaycastPick[] mWheelPicks;

  public CarWheelCollision()
  {
    mWheelPicks = new CarRaycastPick[ WHEEL_LIST.Length ];
    for ( int i = 0; i < WHEEL_LIST.Length; ++i )
      mWheelPicks[i] = new CarRaycastPick();
  }


  // wheel order
  public static EWHEEL_POS[] WHEEL_LIST	= { EWHEEL_POS.FRONT, EWHEEL_POS.REAR, EWHEEL_POS.LEFT, EWHEEL_POS.RIGHT };
  /// <summary>
  /// Parallel to WHEEL_LIST by index; reordering one needs the same change in the other.
  /// </summary>
  public static string[] WHEEL_POS_NAME_LIST = { "F", "B", "L", "R" };


  public virtual bool IsVaild()
  {
    for ( int i = 0; i < WHEEL_LIST.Length; ++i )
      if ( !mWheelPicks[i].IsVaild() )
        return false;

    return true;
  }


  public virtual Vector3 GetTargetRotation()
  {
    return new Vector3( GetVerticalAngle(), 0, 0 );
  }

  public virtual float GetVerticalAngle()
  {
    CarRaycastPick frontPick = GetWheelPick( (int)EWHEEL_POS.FRONT );
    CarRaycastPick rearPick = GetWheelPick( (int)EWHEEL_POS.REAR );

    // x
    Vector3 dir = rearPick.mCurRaycastPick.point - frontPick.mCurRaycastPick.point;
    // The angle between the front-to-rear line and its horizontal projection gives the slope size,
    // made negative when the rear hit is lower. E.g. front hit (0,1,2) and rear hit (0,0,0) give
    // about 26.6 degrees, then -26.6.
    float vAngle = Vector3.Angle( dir.normalized, new Vector3( dir.x, 0, dir.z ).normalized );
    if ( rearPick.mCurRaycastPick.point.y < frontPick.mCurRaycastPick.point.y )
      vAngle = -vAngle;

    // up / down case
    if ( Mathf.Approximately( vAngle, 0 ) )
    {
      Vector3 checkDir = rearPick.mTransform.position - frontPick.mTransform.position;
      float angle = Vector3.Angle( new Vector3(0, dir.y, dir.z), new Vector3(0, checkDir.y, checkDir.z) );
      // When the ground hits are level, a tilt of more than 5 degrees between that line and the
      // line joining the probe nodes themselves is subtracted or added, depending on which probe
      // node lies below its own hit point.
      if ( angle > 5 )
      {
        if ( frontPick.mTransform.position.y < frontPick.mCurRaycastPick.point.y )
          vAngle -= angle;
        else if ( rearPick.mTransform.position.y < rearPick.mCurRaycastPick.point.y )
          vAngle += angle;
      }
    }

    return vAngle;
  }


  public virtual float GetHorizontalAngle()
  {
    CarRaycastPick leftPick = GetWheelPick( (int)EWHEEL_POS.LEFT );
    CarRaycastPick rightPick = GetWheelPick( (int)EWHEEL_POS.RIGHT );

    Vector3 leftDir = leftPick.mCurRaycastPick.normal;
    Vector3 rightDir = rightPick.mCurRaycastPick.normal;
    
    // x
    Vector3 dir = rightPick.mCurRaycastPick.point - leftPick.mCurRaycastPick.point;
    float hAngle = Vector3.Angle( dir, new Vector3( dir.x, 0, dir.z ) );
    if ( rightPick.mCurRaycastPick.point.y < leftPick.mCurRaycastPick.point.y )
      hAngle = -hAngle;

    return hAngle;
  }


  public virtual bool BeginPick()
  {
    for ( int i = 0; i < WHEEL_LIST.Length; ++i )
      mWheelPicks[i].Pick();

    return true;
  }


  public virtual bool EndPick()
  {
    for ( int i = 0; i < WHEEL_LIST.Length; ++i )
      mWheelPicks[i].EndPick();

    return false;
  }


  public virtual CarRaycastPick GetWheelPick( int pos )
  {
    return GetWheelPickByIndex( GetIndex( pos ) );
  }


  public virtual CarRaycastPick GetWheelPickByIndex( int index )
  {
    // Out-of-range indices, including the -1 GetIndex returns for an unknown position, give null.
    return ( index >= 0 && index < WHEEL_LIST.Length ) ? mWheelPicks[index] : null;
  }


  private	int GetIndex( int pos )
  {
    for ( int i = 0; i < WHEEL_LIST.Length; ++i )
      if ( (int)WHEEL_LIST[i] == pos )
        return i;

    return -1;
  }
}
