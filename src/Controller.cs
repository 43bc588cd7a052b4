/*
 * ControllerData is a plain snapshot of input flags, stored statuses and a joystick position, with
 * ResetData to clear it and Clone to copy another snapshot over it field by field. ControllerBase
 * extends it with one saved copy: PushData stores the current state and PopData writes it back, so
 * a second push overwrites the first and a pop with no push restores all-zero defaults.
 * ProcessControll forwards to HandleControll, an empty hook for derived controllers.
 */
using System;
using UnityEngine;





[Serializable()]
public class ControllerData
{
    public bool mIsUpKeyDown;
    public bool mIsDownKeyDown;
    public bool mIsLeftKeyDown;
    public bool mIsRightKeyDown;
    public bool mIsZKeyDown;
    public bool mIsZKeyDownTrigger;
    public bool mIsShiftKeyDown;
    public bool mIsLeftKeyDownTrigger;
    public bool mIsRightKeyDownTrigger;
    public bool mIsUpKeyDownTrigger;
    public bool mIsUpKeyUpTrigger;
    public bool mIsShiftKeyDownTrigger;
    public bool mIsCtrlKeyDownTrigger;
    public bool mIsCtrlKeyUpTrigger;
    public bool mIsTabKeyDownTrigger;
    
    public Vector2 mOldJSPos;
    public bool mOldZStatus;
    public bool mOldDriftStatus;
    public bool mOldN2oStatus;

    public int mOldRocketUp;
    public int mOldRocketDown;
    public int mOldRocketLeft;
    public int mOldRocketRight;

    public int mOldCtrlStatus;
    public int mCtrlStatus;

    public ControllerData()
    {
        mOldJSPos = Vector2.zero;
    }
    
    /// <summary>
    /// Any field added to this class must be cleared here and copied in Clone, or reset and
    /// push/pop will miss it.
    /// </summary>
    public virtual void ResetData()
    {
        mIsUpKeyDown = false;
        mIsDownKeyDown = false;
        mIsLeftKeyDown = false;
        mIsRightKeyDown = false;
        mIsZKeyDown = false;
        mIsZKeyDownTrigger = false;
        mIsShiftKeyDown = false;
        mIsLeftKeyDownTrigger = false;
        mIsRightKeyDownTrigger = false;
        mIsUpKeyDownTrigger = false;
        mIsUpKeyUpTrigger = false;
        mIsShiftKeyDownTrigger = false;
        mIsCtrlKeyDownTrigger = false;
        mIsCtrlKeyUpTrigger = false;
        mIsTabKeyDownTrigger = false;
        
        mOldJSPos = Vector2.zero;
        mOldZStatus = false;
        mOldDriftStatus = false;
        mOldN2oStatus = false;

        mOldRocketUp = 0;
        mOldRocketDown = 0;
        mOldRocketLeft = 0;
        mOldRocketRight = 0;

        mOldCtrlStatus = 0;
        mCtrlStatus = 0;
    }

    /// <summary>
    /// Every field is a value type, so assignment copies it fully and the two objects share nothing
    /// afterward; other must not be null.
    /// </summary>
    public virtual void Clone( ControllerData other )
    {
        mIsUpKeyDown = other.mIsUpKeyDown;
        mIsDownKeyDown = other.mIsDownKeyDown;
        mIsLeftKeyDown = other.mIsLeftKeyDown;
        mIsRightKeyDown = other.mIsRightKeyDown;
        mIsZKeyDown = other.mIsZKeyDown;
        mIsZKeyDownTrigger = other.mIsZKeyDownTrigger;
        mIsShiftKeyDown = other.mIsShiftKeyDown;
        mIsLeftKeyDownTrigger = other.mIsLeftKeyDownTrigger;
        mIsRightKeyDownTrigger = other.mIsRightKeyDownTrigger;
        mIsUpKeyDownTrigger = other.mIsUpKeyDownTrigger;
        mIsUpKeyUpTrigger = other.mIsUpKeyUpTrigger;
        mIsShiftKeyDownTrigger = other.mIsShiftKeyDownTrigger;
        mIsCtrlKeyDownTrigger = other.mIsCtrlKeyDownTrigger;
        mIsCtrlKeyUpTrigger = other.mIsCtrlKeyUpTrigger;
        mIsTabKeyDownTrigger = other.mIsTabKeyDownTrigger;
        
        mOldJSPos = other.mOldJSPos;
        mOldZStatus = other.mOldZStatus;
        mOldDriftStatus = other.mOldDriftStatus;
        mOldN2oStatus = other.mOldN2oStatus;

        mOldRocketUp = other.mOldRocketUp;
        mOldRocketDown = other.mOldRocketDown;
        mOldRocketLeft = other.mOldRocketLeft;
        mOldRocketRight = other.mOldRocketRight;

        mOldCtrlStatus = other.mOldCtrlStatus;
        mCtrlStatus = other.mCtrlStatus;
    }
}





[Serializable()]
public class ControllerBase : ControllerData
{
    /// <summary>
    /// Single save slot filled by PushData and read by PopData; created in the constructor so
    /// PopData never sees null.
    /// </summary>
    private ControllerData mPushControllerData;

    /// <summary>
    /// Set and read through SetWaitForStart and IsWaitForStart; nothing else in ControllerBase
    /// reads it.
    /// </summary>
    private bool mWaitForStart;
    
    public ControllerBase()
    {
        mPushControllerData = new ControllerData();
    }

    public virtual void ProcessControll( float deltaTime )
    {
        HandleControll( deltaTime );
    }

    public virtual void InitTarget()
    {
    }
    
    protected virtual void HandleControll( float deltaTime )
    {
    }

    public virtual void PushData()
    {
        // Clone copies only the ControllerData fields, so mWaitForStart and the slot itself are
        // untouched by push and pop.
        mPushControllerData.Clone( this );
    }
    
    public virtual void PopData()
    {
        Clone( mPushControllerData );
    }

    public virtual void SetWaitForStart( bool wait )
    {
        mWaitForStart = wait;
    }

    public virtual bool IsWaitForStart()
    {
        return mWaitForStart;
    }

    public virtual CarController CopyToCarController()
    {
        // The base returns null; derived controllers may override it.
        return null;
    }

    public virtual void Main()
    {
    }
};
