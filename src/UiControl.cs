/*
 * Builds a base UI control that lives on a UiPage, plus small serializable value types for
 * rectangles, offsets, sizes, scales, game-key settings and modal backdrop darkening. Startup
 * binds the page and its position transform, lets CreateChild add children, starts each child with
 * the same page and then runs DoInit. Each frame DoUpdate advances the children first, then this
 * control's fade, auto-rotate and scale animations, and then the Tick hook. Render applies pivot
 * rotation, scale and alpha around Draw, which renders the children in list order inside a GUI
 * group. Hit testing walks the same list in reverse, so the last-drawn visible child wins. A page
 * size change adjusts each control's rect by its alignment settings and then passes down the tree.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

#region ctrl_off_on_canvas
[System.Serializable]
public class UiControl : IUiCtrlMsg
{
    [System.Serializable]
    private class ScaleAnim
    {
        public bool mPlay;
        /// <summary>
        /// When false, each Update advances by Time.fixedDeltaTime instead of the delta it is
        /// given.
        /// </summary>
        public bool mDependTime = true;
        public float mStartTime;
        public float mMidTime;
        public float mTotalTime;
        public Vector2 mBeginScale = Vector2.one;
        public Vector2 mMidScale = Vector2.one;
        public Vector2 mEndScale = Vector2.one;

        private Vector2 mCurScale;
        private float   mTimePass = 0;

        public ScaleAnim()
        {
        }

        /// <summary>
        /// Copies the play flag, timing and scales, and starts at the begin scale; mDependTime
        /// keeps its default of true.
        /// </summary>
        public ScaleAnim(ScaleAnim other)
        {
            mPlay       = other.mPlay;
            mStartTime  = other.mStartTime;
            mMidTime    = other.mMidTime;
            mTotalTime  = other.mTotalTime;
            mBeginScale = other.mBeginScale;
            mMidScale   = other.mMidScale;
            mEndScale   = other.mEndScale;

            mCurScale   = mBeginScale;
        }
        public virtual void Init() { mCurScale = mBeginScale; }
        public virtual Vector2 GetCurrentScale() { return mCurScale; }

        public virtual void Update(float deltaTime)
        {
            // While stopped, the animation stays pinned to the begin scale with zero elapsed time,
            // so each PlayScaleAnim starts from the first leg.
            if (!mPlay)
            {
                mCurScale = mBeginScale;
                mTimePass = 0;
                return;
            }
            // Passing mTotalTime clears mPlay, but this frame still updates; the next Update snaps
            // back to mBeginScale and rewinds the time, so a later play starts over.
            if (mTimePass > mTotalTime)
            {
                mPlay = false;
            }
            float dt = deltaTime;
            if (!mDependTime)
                dt = Time.fixedDeltaTime;
            mTimePass += dt;

            // In the first leg, t is the time elapsed since mStartTime divided by the mid-leg
            // length. Before mStartTime, t is negative and Vector2.Lerp clamps it to 0, so the
            // scale holds.
            float dstTime = mMidTime;
            Vector2 dstScale = mMidScale;
            float deltaTimeS = dstTime - mStartTime;
            float passTimeS = mTimePass - mStartTime;
            // For the second leg, both lengths are reduced by mMidTime. With start 0, mid 0.5 and
            // total 1, a time of 0.75 gives 0.25 / 0.5 = 0.5.
            if (mTimePass > dstTime)
            {
                dstTime = mTotalTime;
                dstScale = mEndScale;
                deltaTimeS = dstTime - mMidTime - mStartTime;
                passTimeS = passTimeS - mMidTime;
            }
            // Lerps from the current scale, not from the leg's starting scale, so each step covers
            // a fraction of the remaining distance and reaches the target once t clamps at 1.
            mCurScale = Vector2.Lerp(mCurScale, dstScale, passTimeS / deltaTimeS);
        }
    }

    [System.Serializable]
    public class AutoRotate
    {
        public float mAnglePerFrame;
        public bool mDependTime = true;
        public bool mPlay;

        private float mTotalAngle = 0;

        public AutoRotate() { }
        public AutoRotate(AutoRotate other)
        {
            mAnglePerFrame = other.mAnglePerFrame;
            mDependTime = other.mDependTime;
            mPlay = other.mPlay;
        }

        public virtual void Reset() { mTotalAngle = 0; }
        public virtual float GetAngles() { return mTotalAngle; }
        public virtual void Update(float deltaTime)
        {
            float dt = deltaTime;
            // A zero delta is replaced by Time.fixedDeltaTime only when not tied to frame time;
            // otherwise a zero or negative delta skips the step.
            if (!mDependTime && dt == 0)
                dt = Time.fixedDeltaTime;

            if (!mPlay || dt <= 0)
                return;
            // The step is a fixed angle per Update call and does not scale with dt. Only totals
            // above 360 wrap: 350 plus 20 gives 10, while exactly 360 and negative totals stay as
            // they are.
            mTotalAngle += mAnglePerFrame;
            if (mTotalAngle > 360)
                mTotalAngle %= 360;
        }
    }

    [System.Serializable]
    public class FadeAnimInfo
    {
        public bool mLoop;
        public float mFrom;
        public float mTo;

        public bool mDependTime;
        public float mTime;

        public EFADE_ANIMATION mAnimType;
        public bool mStop;
        public float mSpeedMul;

        private float mTimePass;

        private float mCurrentValue;
        private float mFromValue;
        private float mTargetValue;

        public FadeAnimInfo()
        {
            mFrom = 1.0f;
            mTo = 1.0f;
            mDependTime = true;
            mTime = 1.0f;
            mAnimType = EFADE_ANIMATION.None;
            // Starts stopped; Play clears mStop, and Stop rewinds the value to mFrom.
            mStop = true;
            mSpeedMul = 1.0f;

            mCurrentValue = 1.0f;
            mFromValue = mFrom;
        }

        public FadeAnimInfo(FadeAnimInfo other)
        {
            // A copy is always stopped, whatever the source's state, and starts at mFrom heading
            // to mTo.
            mStop = true;

            mLoop = other.mLoop;
            mFrom = other.mFrom;
            mTo = other.mTo;

            mDependTime = other.mDependTime;
            mTime = other.mTime;

            mAnimType = other.mAnimType;
            mSpeedMul = other.mSpeedMul;

            mCurrentValue = mFrom;
            mFromValue = mFrom;
            mTargetValue = mTo;
        }

        public virtual void Init()
        {
            mCurrentValue = mFrom;
            mFromValue = mFrom;
            mTargetValue = mTo;
        }

        public virtual void Stop()
        {
            mStop = true;
            mCurrentValue = mFrom;
            mFromValue = mFrom;
            mTargetValue = mTo;
            mTimePass = 0;
        }

        public virtual void Play() { mStop = false; }

        public virtual void Update(float deltaTime)
        {
            if (EFADE_ANIMATION.None == mAnimType)
                return;
            if (mStop)
                return;

            float dt = deltaTime;
            // With mDependTime set, a zero delta stays zero, so elapsed time does not move that
            // frame.
            if (dt == 0)
                dt = (!mDependTime) ? Time.fixedDeltaTime : deltaTime;
            mTimePass += dt * mSpeedMul;
            // The value is computed before the leg-end check, so the last frame of a leg lands on
            // its target before the two ends swap.
            DoAnim();
            if (mTimePass >= mTime)
            {
                // A looping fade keeps playing into the reversed leg. A non-looping fade stops
                // holding its target value, with the ends already swapped and elapsed time reset.
                mStop = !mLoop;
                DoChange();
                mTimePass = 0;
            }
        }

        public virtual float GetCurAlpha() { return mCurrentValue; }

        void DoChange()
        {
            // Each call toggles both ends between mFrom and mTo, giving a ping-pong. With mFrom 1
            // and mTo 0, the first leg runs 1 to 0 and the next runs 0 to 1; when mFrom equals mTo
            // nothing changes.
            mFromValue = (mFromValue != mFrom) ? mFrom : mTo;
            mTargetValue = (mTargetValue != mTo) ? mTo : mFrom;
        }

        void DoAnim()
        {
            switch (mAnimType)
            {
                case EFADE_ANIMATION.Fade:
                    // Mathf.Lerp clamps the ratio at 1, so overshooting mTime within a frame still
                    // ends exactly on the target.
                    mCurrentValue = Mathf.Lerp(mFromValue, mTargetValue, mTimePass / mTime);
                    break;
                case EFADE_ANIMATION.Flash:
                    // Flash keeps the previous value for the whole leg and switches only when the
                    // leg's time is used up.
                    if (mTimePass >= mTime)
                        mCurrentValue = mTargetValue;
                    break;
            }
        }
    }

    //--------------------------------------------------------------
    [System.Serializable]
    private class PivotRotateAndScale
    {
        public bool _AlwaysCenter;
        public Vector2 _Pivot;
        public Vector2 _Scale;
        public float _Angle;

        public PivotRotateAndScale()
        {
            _AlwaysCenter = true;
            _Pivot = Vector2.zero;
            _Scale = Vector2.one;
            _Angle = 0;
        }

        public PivotRotateAndScale(PivotRotateAndScale other)
        {
            _AlwaysCenter = other._AlwaysCenter;
            _Pivot = other._Pivot;
            _Scale = other._Scale;
            _Angle = other._Angle;
        }
    }

    [System.Serializable]
    public enum EFADE_ANIMATION
    {
        None = 0,
        Fade = 1,
        Flash = 2,
    }
    //-------interface define------------------------------------
    public string _Name;
    /// <summary>
    /// Position relative to the parent control, or to the page for a top-level control;
    /// GetGlobalRect adds up the chain of offsets.
    /// </summary>
    public int _PosX;
    public int _PosY;
    public int _Width;
    public int _Height;

    /// <summary>
    /// Added to the global rect by GetMaskRect, so negative values shrink the mask and positive
    /// ones grow it.
    /// </summary>
    public int _MaskOffsetX;
    public int _MaskOffsetY;
    public int _MaskOffsetWidth;
    public int _MaskOffsetHeight;

    public float _Alpha = 1.0f;
    public bool mIsVisible = true;
    public bool mIsEnable = true;

    public UiCtrlProperty _Property = new UiCtrlProperty();
    public UiTipsInfo _TipsInfo = new UiTipsInfo();

    private PivotRotateAndScale mPivotRotateAndScale;
    public FadeAnimInfo _FadeAnimInfo;      // 储存数据，方便编辑使用
    public AutoRotate _AutoRotate;

    /// <summary>
    /// Receives tips notifications. The SetParent calls point it at the page unless it was replaced
    /// through SetMsg.
    /// </summary>
    private IUiMsg mUiMsg;
    private UiPage mParent;
    private UiControl mParentCtrl;
    /// <summary>
    /// Taken from the page in Startup. GetActualWidth, GetActualHeight and PointOnThis dereference
    /// it, so they need Startup to have run.
    /// </summary>
    private UiPosTransform mPosTransform;
    /// <summary>
    /// Render draws children in list order and hit testing searches backwards, so later entries sit
    /// on top.
    /// </summary>
    protected List<UiControl> _ChildList;
    private int mUserData;
    private ScaleAnim mScaleAnim;

    //--------------------------------------------------------------
    public UiControl()
    {
        _Name = string.Empty;
        _Alpha = 1.0f;
        mIsVisible = true;
        mIsEnable = true;

        _Property = new UiCtrlProperty();
        _TipsInfo = new UiTipsInfo();

        mPivotRotateAndScale = new PivotRotateAndScale();

        _FadeAnimInfo = new FadeAnimInfo();
        _AutoRotate = new AutoRotate();

        mScaleAnim = new ScaleAnim();

        _ChildList = new List<UiControl>();
        mUserData = -1;
    }
    
    /// <summary>
    /// Copies geometry, flags, properties, tips, user data and animation settings. The copy has no
    /// children, parent, page, message target or position transform, and its alpha starts at 1.
    /// </summary>
    public UiControl(UiControl other)
    {
        _Name = string.Empty;
        _Alpha = 1.0f;
        mIsVisible = true;
        mIsEnable = true;

        _Property = new UiCtrlProperty();
        _TipsInfo = new UiTipsInfo();

        _ChildList = new List<UiControl>();
        mUserData = -1;

        _Name = other._Name;
        _PosX = other._PosX;
        _PosY = other._PosY;
        _Width = other._Width;
        _Height = other._Height;
        _MaskOffsetX = other._MaskOffsetX;
        _MaskOffsetY = other._MaskOffsetY;
        _MaskOffsetWidth = other._MaskOffsetWidth;
        _MaskOffsetHeight = other._MaskOffsetHeight;
        mIsVisible = other.mIsVisible;
        mIsEnable = other.mIsEnable;

        _Property = new UiCtrlProperty(other._Property);
        _TipsInfo = new UiTipsInfo(other._TipsInfo);
        mUserData = other.mUserData;

        mPivotRotateAndScale = new PivotRotateAndScale(other.mPivotRotateAndScale);

        _FadeAnimInfo = new FadeAnimInfo(other._FadeAnimInfo);
        _AutoRotate = new AutoRotate(other._AutoRotate);
        mScaleAnim = new ScaleAnim(other.mScaleAnim);
    }
    //-------------------------------------------------------------
    public virtual void PlayScaleAnim() { mScaleAnim.mPlay = true; }
    public virtual void PlayFadeAnim()
    {
        _FadeAnimInfo.Play();
    }

    /// <summary>
    /// These setters only store values. Render overwrites the pivot when _AlwaysCenter is set, the
    /// angle while auto-rotate plays, and the scale while the scale animation plays.
    /// </summary>
    public virtual void SetPivotPos(Vector2 pivot) { if (mPivotRotateAndScale != null) mPivotRotateAndScale._Pivot = pivot; }
    public virtual void SetPivotRotate(float angle) { if (mPivotRotateAndScale != null) mPivotRotateAndScale._Angle = angle; }
    public virtual void SetPivotScale(float x, float y) { SetPivotScale(new Vector2(x, y)); }
    public virtual void SetPivotScale(Vector2 scale) { if (mPivotRotateAndScale != null) mPivotRotateAndScale._Scale = scale; }

    // create by code !!! these function not effect xml config
    public virtual void AddChild(UiControl ctrl)
    {
        // SetParent runs before the add, so the child takes this control's current page as its
        // page and message target. A child added before this control has a page ends up with
        // neither.
        ctrl.SetParent(this);
        _ChildList.Add(ctrl);
    }
    public virtual void SetAlpha(float a) { _Alpha = a; }
    public virtual void AddChild(UiControl[] ctrlList)
    {
        for (int i = 0; i < ctrlList.Length; ++i)
            AddChild(ctrlList[i]);
    }

    /// <summary>
    /// Clearing the parent control leaves the child's page and message target as they were.
    /// </summary>
    public virtual void DeleteChild(UiControl ctrl) { ctrl.SetParent((UiControl)null); _ChildList.Remove(ctrl); }
    /// <summary>
    /// Unlike DeleteChild, this leaves the removed children still referring to this control as
    /// their parent.
    /// </summary>
    public virtual void ClearChild() { _ChildList.Clear(); }

    //-------------------------------------------------------------
    public virtual void SetName(string name) { _Name = name; }// must be set to subcontrol when use in uipage
    public virtual string GetName() { return _Name; }

    public virtual void SetPos(int x, int y) { SetX(x); SetY(y); }
    public virtual void SetPos(UiOffset offset) { SetX(offset.x); SetY(offset.y); }
    public virtual Rect GetRect() { return new Rect(GetX(), GetY(), GetWidth(), GetHeight()); }

    public virtual UiRect GetUiRect() { return new UiRect(GetX(), GetY(), GetWidth(), GetHeight()); }

    /// <summary>
    /// For a global rect (100,50,80,20) and offsets (-2,-2,4,4), the mask is (98,48,84,24).
    /// </summary>
    public virtual Rect GetMaskRect()
    {
        Rect rect = GetGlobalRect();
        rect.x += _MaskOffsetX;
        rect.y += _MaskOffsetY;
        rect.width += _MaskOffsetWidth;
        rect.height += _MaskOffsetHeight;
        return rect;
    }
	
	/// <summary>
	/// Walks up the parent controls, adding each offset; the top-level control adds the page
	/// position, and a control with neither returns its local rect. A child at (5,5) under a
	/// control at (10,10) on a page at (100,50) ends at (115,65).
	/// </summary>
	public virtual Rect GetGlobalRect()
    {
        if (mParentCtrl != null)
        {
            Rect rect = mParentCtrl.GetGlobalRect();
            rect.x += GetX();
            rect.y += GetY();
            rect.width = GetWidth();
            rect.height = GetHeight();
            return rect;
        }

        if (mParent == null)
            return GetRect();
        return new Rect(GetX() + mParent.GetX(), GetY() + mParent.GetY(), GetWidth(), GetHeight());
    }
	
    public virtual void SetRect(int x, int y, int width, int height)
    {
        SetX(x); SetY(y); SetWidth(width); SetHeight(height);
    }
    public virtual void SetRect(Rect rect) { SetX((int)rect.x); SetY((int)rect.y); SetWidth((int)rect.width); SetHeight((int)rect.height); }
    public virtual void SetRect(UiRect rect) { SetX(rect.x); SetY(rect.y); SetWidth(rect.width); SetHeight(rect.height); }
    public virtual void SetX(int x) { _PosX = x; }
    public virtual void SetY(int y) { _PosY = y; }
    public virtual void SetWidth(int width) { _Width = width; }
    public virtual void SetHeight(int height) { _Height = height; }
    public virtual int GetX() { return _PosX; }
    public virtual float GetXF() { return _PosX; }
    public virtual int GetY() { return _PosY; }
    public virtual float GetYF() { return _PosY; }
    public virtual int GetWidth() { return _Width; }
    public virtual float GetWidthF() { return _Width; }
    public virtual int GetActualWidth() { return mPosTransform.GetWidth(_Width); }
    public virtual int GetHeight() { return _Height; }
    public virtual float GetHeightF() { return _Height; }
    public virtual int GetActualHeight() { return mPosTransform.GetHeight(_Height); }
    /// <summary>
    /// The message target follows the new page only when it currently equals the old page (both
    /// null counts as equal), so a target set with SetMsg survives a page change.
    /// </summary>
    public virtual void SetParent(UiPage page)
    {
        bool parent_msg = false;
        if (mUiMsg==mParent)
            parent_msg = true;
        mParent = page;
        if (parent_msg)
            mUiMsg = mParent;
    }
    public virtual UiPage GetParentPage() { return mParent; }
    /// <summary>
    /// A non-null parent copies its page and resets the message target to that page, dropping any
    /// SetMsg target. Passing null only detaches from the parent control.
    /// </summary>
    public virtual void SetParent(UiControl ctrl)
    {
        mParentCtrl = ctrl;
        if (mParentCtrl != null)
        {
            mParent = mParentCtrl.GetParentPage();
            mUiMsg = mParent;
        }
    }
    public virtual void SetMsg(IUiMsg msg) { mUiMsg = msg; }
    public virtual IUiMsg GetUiMsg() { return mUiMsg; }
    public virtual void SetVisible(bool show) { if (show) Show(); else Hide(); }
    public virtual void Show() { mIsVisible = true; }
    public virtual void Hide() { mIsVisible = false; }
    public virtual bool IsVisible() { return mIsVisible; }
    public virtual void Enable(bool enable) { mIsEnable = enable; }
    public virtual bool IsEnable() { return mIsEnable; }
    public virtual UiPosTransform GetPosTransform(){ return mPosTransform; }
    public virtual void SetUserData(int data){ mUserData = data; }
    public virtual int GetUserData() { return mUserData; }
    public virtual bool IsPenetrateMouse(){ return _Property._PenetrateMouse; }
    public virtual void SetPenetrateMouse(bool val){ _Property._PenetrateMouse = val; }
    public virtual bool IsCaptureMouse(){ return _Property._CaptureMouse; }
    public virtual void SetCaptureMouse(bool val){ _Property._CaptureMouse = val; }
    //-------------------------------------------------------------
    public virtual void Startup(UiPage uipage)
    {
        // The page is set directly, leaving the message target unchanged. Children are started
        // with the same page after CreateChild, so they finish their Init before this control's
        // Init runs in DoInit.
        mParent = uipage;
        mPosTransform = mParent.GetPosTransform();

        CreateChild();
        for (int i = 0; i < _ChildList.Count; ++i)
        {
            _ChildList[i].Startup(uipage);
        }

        DoInit();
    }

    /// <summary>
    /// Resets the fade to mFrom and the scale animation to its begin scale before the Init hook.
    /// </summary>
    protected virtual void DoInit()
    {
        _FadeAnimInfo.Init();
        mScaleAnim.Init();

        Init();
    }

    public virtual void Render(UiRenderState renderState)
    {
        // A hidden control returns before anything is pushed, so Draw never runs and its children
        // are not drawn either.
        if (!mIsVisible)
            return;

        float posx = GetGlobalRect().x;
        // The pivot is the global top-left plus the pivot offset. With _AlwaysCenter, a 100x40
        // control at (20,30) pivots at (70,50).
        Vector2 pivotPos = new Vector2(posx, GetGlobalRect().y);
        if (mPivotRotateAndScale._AlwaysCenter)
            mPivotRotateAndScale._Pivot = new Vector2(GetWidthF() / 2, GetHeightF() / 2);
        pivotPos += mPivotRotateAndScale._Pivot;
		// Angle and scale come from the animations only while they play; otherwise the last values
		// set through SetPivotRotate and SetPivotScale stay in use.
		if (_AutoRotate.mPlay)
			mPivotRotateAndScale._Angle = _AutoRotate.GetAngles();
        if (mScaleAnim.mPlay)
            mPivotRotateAndScale._Scale = mScaleAnim.GetCurrentScale();

        // PushState and PopState bracket the rotation, the scale and the drawing of this control
        // and, through Draw, of its children.
        UiRender.PushState();
        UiRender.RotateAroundPivot(mPivotRotateAndScale._Angle, pivotPos);
        UiRender.ScaleAroundPivot(mPivotRotateAndScale._Scale, pivotPos);

        // While a fade plays, its value replaces _Alpha every frame, so a SetAlpha call is
        // overwritten until the fade stops.
        if (!_FadeAnimInfo.mStop)
            SetAlpha(_FadeAnimInfo.GetCurAlpha());

        BeforeDraw();

        bool bUseSubColor = false;
        Color oldColor = new Color(), oldContentColor = new Color(), oldBackgroundColor = new Color();
        // An alpha of exactly 1 leaves the GUI colors untouched, so the page alpha is applied only
        // when _Alpha differs from 1. The computed alpha replaces, rather than multiplies, the
        // alpha already in the GUI colors.
        if (_Alpha != 1.0f)
        {
            // Without a parent page, _Alpha is used alone; a page alpha of 0.5 with _Alpha 0.8
            // gives 0.4.
            float alpha = !GetParentPage() ? _Alpha : GetParentPage().GetAlpha() * _Alpha; 

            oldColor = GUI.color;
            oldContentColor = GUI.contentColor;
            oldBackgroundColor = GUI.backgroundColor;
            {
                float a = alpha;
                Color c = GUI.color;
                c.a = a;
                GUI.color = c;
            }
            {
                float a = alpha;
                Color c = GUI.contentColor;
                c.a = a;
                GUI.contentColor = c;
            }
            {
                float a = alpha;
                Color c = GUI.backgroundColor;
                c.a = a;
                GUI.backgroundColor = c;
            }
            bUseSubColor = true;
        }

        Draw(renderState);
        // The three GUI colors are restored before AfterDraw, so AfterDraw draws without this
        // control's alpha.
        if (bUseSubColor)
        {
            GUI.color = oldColor;
            GUI.contentColor = oldContentColor;
            GUI.backgroundColor = oldBackgroundColor;
        }

        AfterDraw();

        UiRender.PopState();
    }

    /// <summary>
    /// The point is converted through the position transform before the test. Rect.Contains
    /// includes the left and top edges but excludes the right and bottom ones.
    /// </summary>
    public virtual bool PointOnThis(Vector2 point)
    {
        if (!IsVisible() )  
            return false;

        if ( IsPenetrateMouse() )
            return false;

        point = mPosTransform.GetVector2(point);

        if (GetGlobalRect().Contains(point))
            return true;
        return false;
    }

    /// <summary>
    /// A child is found only when the point also lies on every ancestor, so parts of a child
    /// outside its parent's rect cannot be hit. If no visible child claims the point, the control
    /// itself is returned; null means the point missed it.
    /// </summary>
    public virtual UiControl GetPointTopCtrl(Vector2 point)
    {
        if (PointOnThis(point))
        {
            if (_ChildList.Count > 0)
            {
                for (int i = _ChildList.Count - 1; i >= 0; --i)
                {
                    if (!_ChildList[i].IsVisible())
                        continue;

                    UiControl top = _ChildList[i].GetPointTopCtrl(point);
                    if (top != null)
                        return top;
                }
            }
            return this;
        }
        else
            return null;
    }
    //------------------------------------------------------
    public virtual void UiEvent_MouseMove(Vector2 point)
    {
        OnMouseMove(point);
    }
    public virtual void UiEvent_MouseEnter()
    {
        // Tips appear only when enabled and when both OnShowTips and the message target's
        // OnControlShowTips return true. The &= operator does not short-circuit, so the message
        // target is asked even after OnShowTips refuses.
        if (_TipsInfo.IsEnable())
        {
            bool bShow = OnShowTips(_TipsInfo);
            if ( GetMsg() != null )
                bShow &= GetMsg().OnControlShowTips(this, _TipsInfo);
            if (bShow)
                G.UiMgr.ShowTips(_TipsInfo);
        }
        OnMouseEnter();
    }
    public virtual void UiEvent_MouseLeave()
    {
        // Tips are hidden on every leave, whether or not this control showed them.
        G.UiMgr.HideTips();
        OnMouseLeave();
    }

    public virtual void UiEvent_OnPageChangedSize(UiSize deltaSize)
    {
        // Right alignment moves by the whole change and center alignment by half, using integer
        // division. A width change of 15 moves a right-aligned control by 15 and a centered one by
        // 7; Full sizing grows the dimension by the whole change.
        if (_Property._ResolutionSetting._AlignHorizontal == UiCtrlAlign_Horizontal.Right)
            SetX(GetX() + deltaSize.width);
        if (_Property._ResolutionSetting._AlignHorizontal == UiCtrlAlign_Horizontal.Center)
            SetX(GetX() + deltaSize.width / 2);
        if (_Property._ResolutionSetting._AlignVertical == UiCtrlAlign_Vertical.Bottom)
            SetY(GetY() + deltaSize.height);
        if (_Property._ResolutionSetting._AlignVertical == UiCtrlAlign_Vertical.Center)
            SetY(GetY() + deltaSize.height / 2);

        if (_Property._ResolutionSetting._SizeHorizontal == UiCtrlSize_Horizontal.Full)
            SetWidth(GetWidth() + deltaSize.width);
        if (_Property._ResolutionSetting._SizeVertical == UiCtrlSize_Vertical.Full)
            SetHeight(GetHeight() + deltaSize.height);

        // Runs after this control's rect is adjusted and before the children receive the same
        // delta.
        OnChangeResolution();

        // Update the child controls of this .
        for (int i = 0; i < _ChildList.Count; ++i)
        {
            _ChildList[i].UiEvent_OnPageChangedSize(deltaSize);
        }
    }
    //-------------------------------------------------------------
    public virtual void CreateChild()
    {
    }

    public virtual void Init()
    {
    }

    /// <summary>
    /// The group uses the local rect, so children are positioned relative to this control's
    /// top-left. The base version only draws the children.
    /// </summary>
    protected virtual void Draw(UiRenderState renderState)
    {
        GUI.BeginGroup(GetRect());

        for (int i = 0; i < _ChildList.Count; ++i)
        {
            _ChildList[i].Render(renderState);
        }

        GUI.EndGroup();
    }

    protected virtual void BeforeDraw()
    {
    }

    protected virtual void AfterDraw()
    {
    }

    /// <summary>
    /// Hidden controls and their subtrees stop advancing. Children update first, then this
    /// control's fade, rotation and scale, with Tick running last after all of them have moved.
    /// </summary>
    public virtual void DoUpdate(float deltaTime)
    {
        if (!IsVisible())
            return;

        for (int i = 0; i < _ChildList.Count; ++i)
        {
            _ChildList[i].DoUpdate(deltaTime);
        }

        bool fading = !_FadeAnimInfo.mStop;
        _FadeAnimInfo.Update(deltaTime);
        // A fade that stops in this update hands over its final value here, since Render copies
        // only while it plays.
        if (fading && _FadeAnimInfo.mStop)
            SetAlpha(_FadeAnimInfo.GetCurAlpha());
        _AutoRotate.Update(deltaTime);

        mScaleAnim.Update(deltaTime);

        Tick(deltaTime);
    }

    public virtual void Tick(float deltaTime)
    {
    }

    public virtual void OnChangeResolution()
    {
    }
    public virtual IUiMsg GetMsg()
    {
        return mUiMsg;
    }

    public virtual void OnMouseMove(Vector2 mousePos)
    {
    }
    public virtual void OnMouseEnter()
    {
    }
    public virtual void OnMouseLeave()
    {
    }

    public virtual bool OnMouseButtonDown(EUM_MouseButton button, Vector2 mousePos)
    {
        return true;
    }

    public virtual bool OnMouseButtonUp(EUM_MouseButton button, Vector2 mousePos)
    {
        return true;
    }

    /// <summary>
    /// An override returning false keeps the tips hidden in UiEvent_MouseEnter.
    /// </summary>
    public virtual bool OnShowTips(UiTipsInfo tipsInfo)
    {
        return true;
    }
    public virtual void OnProcessResume()
    {
    }
    public virtual void OnProcessPause()
    {
    }
    public virtual void OnBeforeDestroy()
    {
    }

    public virtual void Main() { }
    //---------------------------------------------
}
#endregion //end ctrl_off_on_canvas

#region rect_offset_size_alphablend
/// <summary>
/// A serializable pair of flags; the copy constructor copies both.
/// </summary>
[System.Serializable]
public class ForceAlphaBlend
{
    public bool _isForce;
    public bool _alphablend;

    public ForceAlphaBlend()
    {
        
    }

    public ForceAlphaBlend(ForceAlphaBlend other)
    {
        _isForce = other._isForce;
        _alphablend = other._alphablend;
    }
} ;

/// <summary>
/// Integer rectangle. The Rect constructor truncates each field toward zero, so (1.9, -1.9, 10.5,
/// 4.2) becomes (1, -1, 10, 4).
/// </summary>
[System.Serializable]
public class UiRect
{
    public int x;
    public int y;
    public int width;
    public int height;

	public UiRect() { x = 0; y = 0; width = 0; height = 0;}
    public UiRect(UiRect other) { x = other.x; y = other.y; width=other.width; height=other.height;}
	public UiRect(int posX, int posY, int w, int h){ x=posX; y=posY; width=w; height=h;}
	public UiRect(Rect rect){ x=(int)rect.x; y=(int)rect.y; width=(int)rect.width; height=(int)rect.height;}

	public virtual void SetSize(int w, int h){ width=w; height=h;}
	public virtual void SetSize(UiSize size){ width=size.width; height=size.height;}
	public virtual Rect ToRect(){ return new Rect(x, y, width, height); }
	/// <summary>
	/// All four edges count as inside, unlike Rect.Contains: for the rect (0,0,10,10), the point
	/// (10,10) is inside.
	/// </summary>
	public virtual bool IsPointInRect(Vector2 point){ if(point.x<x ||
																point.x>x+width ||
																point.y<y ||
																point.y>y+height)
															return false;
													return true;
												}
	public virtual void Offset(int posX, int posY){ x+=posX; y+=posY; }
	public virtual int GetX(){ return x;}
	public virtual int GetY(){ return y;}
	public virtual int GetWidth(){ return width;}
	public virtual int GetHeight(){ return height;}
	public virtual int GetLeft(){ return x; }
	public virtual int GetTop() { return y;}
	public virtual int GetRight() { return x+width;}
	public virtual int GetBottom() { return y+height;}
    /// <summary>
    /// Writes x,y,width,height separated by commas, with no spaces.
    /// </summary>
    public override string ToString() { return x + "," + y + "," + width + "," + height; }
}
#endregion rect_offset_size_alphablend

#region pos_size
[System.Serializable]
public class UiOffset
{
    public int x;
    public int y;

	public UiOffset() { x=0;y=0;}
	public UiOffset(int newX, int newY) { x=newX;y=newY;}
    public UiOffset(UiOffset other) { x = other.x; y = other.y; }
    /// <summary>
    /// Casting truncates toward zero, so (3.7, -1.2) becomes (3, -1).
    /// </summary>
    public UiOffset(Vector2 vec) { x = (int)vec.x; y = (int)vec.y; }
	public virtual Vector2 GetVector(){ return new Vector2(x,y);}
}

[System.Serializable]
public class UiSize
{
    public int width;
    public int height;

	public UiSize() { width=0; height=0; }
    public UiSize(UiSize other) { width = other.width; height = other.height; }
    public UiSize(int w, int h) { width=w; height=h; }
	public virtual int GetWidth(){ return width; }
	public virtual int GetHeight(){ return height; }
}
#endregion //pos_size


[System.Serializable]
public class UiScale
{
    public float mWidth;
    public float mHeigth;

    public UiScale(float w, float h) { mWidth = w; mHeigth = h; }
    public UiScale(UiScale other) { mWidth = other.mWidth; mHeigth = other.mHeigth; }

    /// <summary>
    /// True when either dimension is nonzero; the per-axis checks report each dimension on its own.
    /// </summary>
    public virtual bool IsVaild() { bool result = (mWidth != 0); result |= (mHeigth != 0); return result; }
    public virtual bool IsScaleWidthVaild() { return (mWidth != 0); }
    public virtual bool IsScaleHeigthVaild() { return (mHeigth != 0); }
    public virtual float GetWidth() { return mWidth; }
    public virtual float GetHeight() { return mHeigth; }
    public virtual void SetWidth(float w) { mWidth = w; }
    public virtual void SetHeight(float h) { mHeigth = h; }
}

#region gamekey
/// <summary>
/// Pairs an input key with a key state; it has plain getters and no other logic.
/// </summary>
[System.Serializable]
public class UiPageGameKey
{
    public EInputKey mKey;
    public UiPageGameKeyState mState;
    
    public virtual EInputKey GetKey() { return mKey; }
    public virtual UiPageGameKeyState GetState() { return mState; }
}

[System.Serializable]
public class UiPageGameKeySettting
{
    public bool mNotifyGameKey;
    public UiPageGameKey[] mKeyList;
}
#endregion //gamekey

/// <summary>
/// A MonoBehaviour with an empty Main method and no fields.
/// </summary>
[System.Serializable]
public class UiDefine : MonoBehaviour
{
    public void Main() { }
}

#region ModalProperty
/// <summary>
/// Tracks progress from 0 to 1 over _DarkTime seconds and passes it to MathExf.EaseLinear with
/// start 0 and end _DarkAlpha.
/// </summary>
[System.Serializable]
public class UiBackDark
{
    public bool  _DarkWhenModal;
    public float _DarkAlpha;
    public float _DarkTime;
    private float mProcessDark;
    private float mCurValue;

    public UiBackDark()
    {
        _DarkWhenModal = false;
        _DarkAlpha = 0.5f;
        _DarkTime = 0.5f;
        mProcessDark = 0;
        mCurValue = 0;
    }
    public UiBackDark(UiBackDark other)
    {
        _DarkWhenModal = other._DarkWhenModal;
        _DarkAlpha = other._DarkAlpha;
        _DarkTime = other._DarkTime;
        // The copy carries the source's progress and current value, not just its settings.
        mProcessDark = other.mProcessDark;
        mCurValue = other.mCurValue;
    }

    public virtual void Reset()
    {
        mProcessDark = 0;
        mCurValue = 0;
    }

    public virtual float GetCurValue() { return mCurValue; }
    /// <summary>
    /// Finished once progress reaches 1; Reset clears progress so the darkening can run again.
    /// </summary>
    public virtual bool IsFinish() {return !(mProcessDark < 1.0f);}
    public virtual void Tick(float deltaTime)
    {
        if (IsFinish()) return;
        // Progress can pass 1 on the final tick. With _DarkTime 0.5 and steps of 0.2 it goes 0.4,
        // 0.8, 1.2, and the last value is computed with 1.2.
        mProcessDark += deltaTime / this._DarkTime;
        mCurValue = MathExf.EaseLinear(0, _DarkAlpha, mProcessDark);
    }
};

[System.Serializable]
public class UiModalProperty
{
    public UiBackDark _BackDark;
    public UiModalProperty() { _BackDark = new UiBackDark(); } 
    /// <summary>
    /// Assigns the same UiBackDark instance, so both properties share its progress and ticking
    /// either one advances both.
    /// </summary>
    public UiModalProperty(UiModalProperty other) { _BackDark = other._BackDark; }
};
#endregion ModalProperty
