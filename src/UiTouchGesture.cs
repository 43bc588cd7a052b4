/*
 * Tracks one finger on the touch screen, but only a finger that begins inside the rectangle given
 * to StartListen, and keeps its latest phase and movement for callers that poll it. Tick has to
 * run every frame while listening. With no finger tracked, Tick takes the first touch that begins
 * inside the rectangle. Once a finger is tracked, Tick finds that finger again each frame, copies
 * its data into the nested TouchInfo, and lets go when it ends, is canceled or is gone. A finger
 * id of -1 means nothing is tracked, and IsTouch, IsMoveY and GetMoveY all read that id together
 * with the TouchInfo copy.
 */
using UnityEngine;
using System;

[Serializable]
public class UiTouchGesture
{

    
    public bool IsListen()
    {
        return this.mIsListen;
    }

    //! 是否正在触摸。
    public bool IsTouch()
    {
        // -1 is the value set by the constructor and by EndTouch, so any other id counts as an
        // active touch.
        return -1 != this.mCurTouchID;
    }

    public bool IsMoveY()
    {
        // Only the phase stored by the last Tick counts, so a finger held still for a frame
        // reports Stationary and this returns false.
        if (IsTouch() && TouchPhase.Moved == this.mTouchInfo.GetPhase())
			return true;
		return false;
    }

    public bool IsMoveX()
    {
        if (IsTouch() && TouchPhase.Moved == this.mTouchInfo.GetPhase())
			return true;
		return false;
    }

    public float GetMoveY()
    {
        // With no finger tracked, the old delta left in TouchInfo is ignored and 0 is returned.
        if (false == IsTouch())
            return 0;
        // This is the signed deltaPosition.y that Unity reports for the last frame, in screen
        // pixels, and it is positive when the finger moved up the screen.
        return this.mTouchInfo.GetDeltaMoveY();
    }

    public void StartListen(UiRect rect)
    {
        this.mIsListen = true;
        // Tick compares touch positions against this rectangle only after converting them to GUI
        // coordinates, so the rectangle must be in GUI space.
        this.mListenRect = rect;
    }

    //! 结束监听。
    public void StopListen()
    {
        this.mIsListen = false;
        // Drops any tracked finger so that a later StartListen starts with nothing tracked.
        EndTouch();
        this.mListenRect = new UiRect(0, 0, 0, 0);
    }

    //! 刷新。
    public void Tick(float deltaTime)
    {
        // Nothing is adopted or updated while not listening, so TouchInfo keeps whatever the last
        // tick left in it.
        if (false == this.mIsListen)
            return;

        //! 之前没有触摸，查找是否有新的触摸发生
        if (-1 == this.mCurTouchID)
        {
            for (int i = 0; i < Input.touches.Length; ++i)
            {
                Touch touch = Input.touches[i];
                // Only a touch in its Began phase can be taken, so a finger that is already down
                // and slides into the rectangle is never picked up.
                if (TouchPhase.Began == touch.phase)
                {
                    Vector2 pos = UiManager.ScreenToGUIPoint(touch.position);
                    //! 只支持在范围内触发触摸
                    if (this.mListenRect.IsPointInRect(pos))
                    {
                        this.mCurTouchID = touch.fingerId;
                        this.mTouchInfo.BeginTouch(touch);
                        // The first matching touch in array order wins, and other fingers that
                        // begin in the same frame are ignored.
                        break;
                    }
                }
            }
        }
        //! 之前有触摸
        else
        {
            // Input.GetTouch takes an index, not a finger id. The tracked touch is therefore
            // looked up by its finger id and dropped when it is no longer present.
            int index = InputManager.GetTouchIndex(this.mCurTouchID);
            if (-1 == index)
            {
                EndTouch();
                return;
            }

            Touch touch = Input.GetTouch(index);

            // The touch is copied before the phase check, so the final Ended or Canceled phase and
            // its last delta stay in TouchInfo after the finger is released.
            this.mTouchInfo.MoveTouch(touch);

            //! 取消或者抬起
            if (TouchPhase.Canceled == touch.phase || TouchPhase.Ended == touch.phase)
            {
                EndTouch();
                return;
            }
        }
    }

    public void Main()
    {
    }

    //! 结束触摸
    private void EndTouch()
    {
        // Only the id is reset; TouchInfo keeps its last values until the next BeginTouch.
        this.mCurTouchID = -1;
    }

    private bool mIsListen = false;

    private UiRect mListenRect;

    private int mCurTouchID;
    private TouchInfo mTouchInfo;

    public UiTouchGesture()
    {
        this.mCurTouchID = -1;
        this.mTouchInfo = new TouchInfo();
        this.mIsListen = false;
        this.mListenRect = new UiRect();
    }

    [System.Serializable]
    public enum ETouchVerticalDir
    {
        None = 0,
        Up = 1,
        Down = 2,
    }

    [System.Serializable]
    public enum ETouchHorizontalDir
    {
        None = 0,
        Left = 1,
        Right = 2,
    }

    /// <summary>
    /// Holds a copy of the tracked touch's phase, position and per-frame movement, split into size
    /// and direction per axis.
    /// </summary>
    [System.Serializable]
    public class TouchInfo
    {
        public TouchPhase mTouchPhase;
        private UiTouchGesture.ETouchVerticalDir mVerticalDir;
        private UiTouchGesture.ETouchHorizontalDir mHorizontalDir;
        public Vector2 mCurPos;
        public Vector2 mDeltaPos;
        public float mDeltaTime;
        public Vector2 mDeltaVolume;

        public TouchInfo()
        {
			// Starting as Ended means a new instance never reads as moving.
			this.mTouchPhase = TouchPhase.Ended;
            this. mVerticalDir = ETouchVerticalDir.None;
            this.mHorizontalDir = ETouchHorizontalDir.None;
        }

        public void BeginTouch(Touch touch)
        {
            this.mTouchPhase = touch.phase;
            this. mVerticalDir = ETouchVerticalDir.None;
            this.mHorizontalDir = ETouchHorizontalDir.None;
            this. mCurPos = touch.position;
            this.  mDeltaPos = touch.deltaPosition;
            this. mDeltaTime = touch.deltaTime;
            // The directions and sizes stay reset on the first frame and are first set by
            // MoveTouch.
            this.   mDeltaVolume = new Vector2(0, 0);
        }

        public void MoveTouch(Touch touch)
        {
            this.mTouchPhase = touch.phase;
            this.mCurPos = touch.position;
            this.mDeltaPos = touch.deltaPosition;
            this.mDeltaTime = touch.deltaTime;
            // y 
            if (this.mDeltaPos.y <= 0)
            {
                // mDeltaVolume holds the size of the movement on each axis and the Dir fields hold
                // its sign. A zero delta counts as Down here and as Left below. For example, a
                // delta of (3, -4) gives a volume of (3, 4), Right and Down.
                this.mDeltaVolume.y = -this.mDeltaPos.y;
                this.mVerticalDir = UiTouchGesture.ETouchVerticalDir.Down;
            }
            else
            {
                this.mDeltaVolume.y = this.mDeltaPos.y;
                this.mVerticalDir = UiTouchGesture.ETouchVerticalDir.Up;
            }
            // x
            if (this.mDeltaPos.x <= 0)
            {
                this.mDeltaVolume.x = -this.mDeltaPos.x;
                this.mHorizontalDir = UiTouchGesture.ETouchHorizontalDir.Left;
            }
            else
            {
                this.mDeltaVolume.x = this.mDeltaPos.x;
                this.mHorizontalDir = UiTouchGesture.ETouchHorizontalDir.Right;
            }
        }
        public TouchPhase GetPhase()
        {
            return this.mTouchPhase;
        }
        public float GetDeltaMoveY()
        {
            return this.mDeltaPos.y;
        }

    }
}
