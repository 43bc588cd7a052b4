/*
 * Follows one finger that starts inside a listen rectangle and turns its frame-by-frame movement
 * into drag deltas and, when it lifts, a fling ("run") on each axis. Call StartTouch first, then
 * call Tick every frame. While no finger is held, Tick waits for a Began touch inside the rect.
 * Once a finger is held, Tick follows that finger id and adds up distance and time for as long as
 * the direction on an axis stays the same. On release, a speed above the minimum writes a signed
 * run into LastRunInfo, and EndTouch clears the running totals. Callers read results through the
 * getters and reset them themselves.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UiScrollTouch
{
	public enum ETouchVerticalDir
	{
		None,
		Up,
		Down,
	}

	public enum ETouchHorizontalDir
	{
		None,
		Left,
		Right,
	}

	/// <summary>
	/// Holds the latest frame of the held finger for one axis: its phase and delta, whether the
	/// summed movement has passed the minimum distance, and whether the touch has ended.
	/// </summary>
	[System.Serializable]
    public class LastTouchInfo 
	{  
		public bool mIsEnd = false;
		public bool mHasMoved = false;
		public TouchPhase mTouchPhase = TouchPhase.Ended;	
		public float mDeltaMove = 0.0f;
		
		public void Reset ()
		{
			mIsEnd = false;
			mHasMoved = false;
			mTouchPhase = TouchPhase.Ended;	
			mDeltaMove = 0.0f;
		}

		public void SetTouchEnd( bool isEnd )			{ mIsEnd = isEnd; }
		public void SetTouchMove( bool isMove )			{ mHasMoved = isMove; }
		public void SetDeltaMove( float move )			{ mDeltaMove = move; }
		public void SetPhase( TouchPhase phase )		{ mTouchPhase = phase; }		
		public bool IsEnd()								{ return mIsEnd; }
		public bool HasMoved()							{ return mHasMoved; }
		public float GetDeltaMove()						{ return mDeltaMove; }
		public TouchPhase GetPhase()					{ return mTouchPhase; }
    };

	/// <summary>
	/// Holds the fling result for one axis. It is written once, when a fast touch ends, and stays
	/// set until the next touch begins or ResetRunTouchX/Y is called.
	/// </summary>
	[System.Serializable]
    public class LastRunInfo
	{
		public bool mIsRun = false;
		public float mDeltaRunDistance = 0.0f;
		public float mRunTime = 0.0f;
		
		public void Reset()
		{
			mIsRun = false;	
			mDeltaRunDistance = 0.0f;
			mRunTime = 0.0f;
		}

		public void Run( float distance, float time )
		{
			mIsRun = true;
			mDeltaRunDistance = distance;
			mRunTime = time;
		}

		public bool IsRun()					{ return mIsRun; }
		public float GetRunDistance()		{ return mDeltaRunDistance; }
		public float GetRunTime()			{ return mRunTime; }
    };
	
    /// <summary>
    /// Scales the fling distance. It cancels out of the run time, so every run lasts exactly this
    /// many seconds.
    /// </summary>
    private const float RUN_TIME = 0.5f;
    /// <summary>
    /// Default speed threshold in distance per second, taken from the summed delta divided by the
    /// summed frame time. A slower release produces no fling.
    /// </summary>
    private const float MIN_RUN_SPEED = 550.0f;
	/// <summary>
	/// Default threshold for HasMoved. With zero, any summed distance above zero counts as
	/// movement.
	/// </summary>
	private const float MIN_MOVE_DISTANCE = 0.0f;
	
    // state
    private UiRect mListenRect = null;
    private bool mIsListen = false;
    /// <summary>
    /// Finger id of the held touch, or -1 when no finger is followed. IsTouch and Tick both test
    /// this sentinel.
    /// </summary>
    private int mCurTouchID = -1;
	
	private LastTouchInfo mLastTouchInfoY = new LastTouchInfo();
	private LastRunInfo mLastRunInfoY = new LastRunInfo();
	
	private LastTouchInfo mLastTouchInfoX = new LastTouchInfo();
	private LastRunInfo mLastRunInfoX = new LastRunInfo();
	
	// collect info
	private float mUseTimeY = 0.0f;
	/// <summary>
	/// Distance and time summed since the finger last changed direction on this axis. A reversal
	/// restarts them from that frame's values, so a fling measures only the final stroke.
	/// </summary>
	private float mDistanceY = 0.0f;
	private ETouchVerticalDir mVerticalDir = ETouchVerticalDir.None;
	
	private float mUseTimeX = 0.0f;
	private float mDistanceX = 0.0f;
	private ETouchHorizontalDir mHorizontalDir = ETouchHorizontalDir.None;
    
	private float mMinRunAwaySpeed = MIN_RUN_SPEED;
	private float mMinMoveDistance = MIN_MOVE_DISTANCE;
	
	// Methods
	public void StartTouch( UiRect rect ) 
	{
		// This only marks the object as listening. A finger that is already down is not picked up,
		// because Tick adopts touches only in their Began phase.
		mIsListen = true;
		mListenRect = rect;
	}
	
	public void StopTouch() 
	{
		mIsListen = false;
		// Drops the held finger without computing a fling, and leaves the last touch and run info
		// unchanged.
		EndTouch();
	}

	public void SetMinRunAwaySpeed( float speed )							{ mMinRunAwaySpeed = speed;				}
	public void SetMinMoveDistance( float distance )						{ mMinMoveDistance = distance;			}

	public bool IsListen()													{ return mIsListen;						}
	public bool IsTouch()													{ return (mCurTouchID != -1);			}
	
	public LastTouchInfo GetLastTouchY()									{ return mLastTouchInfoY;				}
	public LastTouchInfo GetLastTouchX()									{ return mLastTouchInfoX;				}
	
	public void ResetLastTouchY()											{ mLastTouchInfoY.Reset();				}
	public void ResetLastTouchX()											{ mLastTouchInfoX.Reset();				}
	
	public LastRunInfo GetLastRunInfoY()									{ return mLastRunInfoY;					}
	public LastRunInfo GetLastRunInfoX()									{ return mLastRunInfoX;					}
	
	public void ResetRunTouchY()											{ mLastRunInfoY.Reset();				}
	public void ResetRunTouchX()											{ mLastRunInfoX.Reset();				}
	
	/// <summary>
	/// True only while the held finger's last phase was Moved. A stationary finger reports false.
	/// </summary>
	public bool IsMoveY()													{ return IsTouch() && mLastTouchInfoY.GetPhase() == TouchPhase.Moved;	}	
	public bool IsMoveX()													{ return IsTouch() && mLastTouchInfoX.GetPhase() == TouchPhase.Moved;	}	
	/// <summary>
	/// Returns 0 until the summed distance has passed mMinMoveDistance. After that it returns this
	/// frame's signed delta, not the total.
	/// </summary>
	public float GetMoveY()													{ return IsTouch() && mLastTouchInfoY.HasMoved() ? mLastTouchInfoY.GetDeltaMove() : 0.0f;	}
	public float GetMoveX()													{ return IsTouch() && mLastTouchInfoX.HasMoved() ? mLastTouchInfoX.GetDeltaMove() : 0.0f;	}

	public void Tick( float deltaTime )
    {
		if( false == mIsListen )
			return;

		// The first Began touch whose GUI-space point lies in the rect is adopted, and the method
		// returns at once, so movement is read from the next Tick on.
		if( mCurTouchID == -1 )
		{
			foreach( Touch t in Input.touches )
			{
				if( t.phase == TouchPhase.Began )
				{
				    Vector2 pos = UiManager.ScreenToGUIPoint( t.position );
					if( false == mListenRect.IsPointInRect( pos ) )
						continue;
					
					mCurTouchID = t.fingerId;

					mLastTouchInfoY.SetPhase( t.phase );
					mLastTouchInfoX.SetPhase( t.phase );
					
					// Reset also sets the phase back to Ended, overwriting the Began just set.
					// IsMoveX/Y therefore stay false until the next frame writes a phase.
					mLastTouchInfoY.Reset();
					mLastRunInfoY.Reset();
					
					mLastTouchInfoX.Reset();
					mLastRunInfoX.Reset();
					break;
				}
			}
			
			return;
		}

		// GetTouch takes an index, so the held finger is looked up by its id, and the touch ends
		// when no current touch has that id.
		int touchIndex = InputManager.GetTouchIndex( mCurTouchID );
		// The finger is gone without an Ended or Canceled phase being seen. The touch is dropped,
		// the end flags are not set, and no fling is produced.
		if( touchIndex == -1 )
		{
			EndTouch();
			return;
		}
		
		Touch touch = Input.GetTouch( touchIndex );
	
		// Phase and delta are refreshed every frame, whatever the phase.
		mLastTouchInfoY.SetPhase( touch.phase );
		mLastTouchInfoX.SetPhase( touch.phase );
		
		mLastTouchInfoY.SetDeltaMove( touch.deltaPosition.y );
		mLastTouchInfoX.SetDeltaMove( touch.deltaPosition.x );
		
		if( touch.phase == TouchPhase.Ended || 
		    touch.phase == TouchPhase.Canceled )
		{
			mLastTouchInfoY.SetTouchEnd( true );
			mLastTouchInfoX.SetTouchEnd( true );
			
			{
				float Speed = 0.0f;
				float RealMoveDis = 0.0f;
				
				// Example: 300 summed over 0.4 s gives speed 750, which is above 550. With a rect
				// height of 600, RealMoveDis is 0.5, realSpeed is 750*0.5*0.5 = 187.5, and
				// realRunTime is 0.5. A Down drag then stores -187.5 as the run distance.
				if( mDistanceY > 0 && mUseTimeY > 0 )	
				{
					Speed = mDistanceY / mUseTimeY;
					if( Speed > mMinRunAwaySpeed )
					{
						if( Speed > 0 && mListenRect.height > 0 )
						{
							if( mListenRect.height <= 0 ) 
								RealMoveDis = 1.0f;
							else
								RealMoveDis = mDistanceY / mListenRect.height;	
							
							float realSpeed =  Speed * RUN_TIME * RealMoveDis;
							float realRunTime =  realSpeed / ( Speed * RealMoveDis );
							// On Y a downward drag gives a negative run distance. The X block
							// below negates Right instead, so each axis has its own sign
							// convention.
							if( mVerticalDir == ETouchVerticalDir.Down )
								realSpeed = -realSpeed;	
							
							mLastRunInfoY.Run( realSpeed, realRunTime );
						}
					}	
				}
				
				if( mDistanceX > 0 && mUseTimeX > 0 )	
				{
					Speed = mDistanceX / mUseTimeX;
					if( Speed > mMinRunAwaySpeed )
					{
						if( Speed > 0 && mListenRect.width > 0 )
						{
							if( mListenRect.width <= 0 ) 
								RealMoveDis = 1.0f;
							else
								RealMoveDis = mDistanceX / mListenRect.width;	
							float realSpeed =  Speed * RUN_TIME * RealMoveDis;
							float realRunTime =  realSpeed / ( Speed * RealMoveDis );
							if( mHorizontalDir == ETouchHorizontalDir.Right )
								realSpeed = -realSpeed;
							
							mLastRunInfoX.Run( realSpeed, realRunTime );
						}
					}	
				}
				
				// This runs only after both runs are computed, because EndTouch clears the totals
				// they read.
				EndTouch();
			}
		}
		else if( touch.phase == TouchPhase.Moved )
		{
			// The previous directions are kept so the code can tell whether this frame continues
			// the stroke or reverses it.
			ETouchVerticalDir lastVerticalDir = mVerticalDir;
			ETouchHorizontalDir lastHorizontalDir = mHorizontalDir;
			
			float deltaDistanceY = 0.0f;
			float deltaDistanceX = 0.0f;
			
			// A zero delta falls into the else branch and counts as Down. The same holds for X,
			// where zero counts as Left.
			if( touch.deltaPosition.y > 0 )
			{
				deltaDistanceY = touch.deltaPosition.y;
				mVerticalDir = ETouchVerticalDir.Up;
			}
			else 
			{
				deltaDistanceY = -touch.deltaPosition.y;
				mVerticalDir = ETouchVerticalDir.Down;
			}
			
			if( lastVerticalDir != mVerticalDir ) 
			{
				mDistanceY = deltaDistanceY;
				mUseTimeY = touch.deltaTime;
			}
			else
			{
				mDistanceY += deltaDistanceY;
				mUseTimeY += touch.deltaTime;
			}
			
			if( touch.deltaPosition.x > 0 )
			{
				deltaDistanceX = touch.deltaPosition.x;
				mHorizontalDir = ETouchHorizontalDir.Right;
			}
			else 
			{
				deltaDistanceX = -touch.deltaPosition.x;
				mHorizontalDir = ETouchHorizontalDir.Left;
			}
			
			if( lastHorizontalDir != mHorizontalDir ) 
			{
				mDistanceX = deltaDistanceX;
				mUseTimeX = touch.deltaTime;
			}
			else
			{
				mDistanceX += deltaDistanceX;
				mUseTimeX += touch.deltaTime;
			}
			
			// HasMoved latches once per touch. It is cleared only by the Reset at the next Began
			// or by ResetLastTouchX/Y.
			if( false == mLastTouchInfoY.mHasMoved )
			{
				if( mDistanceY > mMinMoveDistance )
					mLastTouchInfoY.SetTouchMove( true );
			}
			
			if( false == mLastTouchInfoX.mHasMoved )
			{
				if( mDistanceX > mMinMoveDistance )
					mLastTouchInfoX.SetTouchMove( true );
			}
		}
    }

    /// <summary>
    /// Clears the finger and the running totals but keeps LastTouchInfo and LastRunInfo, so callers
    /// can still read the end-of-touch state after this frame.
    /// </summary>
    private void EndTouch()
    { 
		mCurTouchID = -1;
		mUseTimeY = 0;
		mDistanceY = 0;
		mVerticalDir = ETouchVerticalDir.None;
		
		mUseTimeX = 0;
		mDistanceX = 0;
		mHorizontalDir = ETouchHorizontalDir.None;
    }
}
