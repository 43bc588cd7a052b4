/*
 * Shows a vertical, scrollable list of task buttons. An unlocked task shows a star count and a
 * title; a locked task shows a lock and a lock title. A frame marks the current selection. Callers
 * add buttons with AddControl, fill each index with SetStarCount and SetTaskTitle, then call
 * AutoCaclContainRect and Init. Tick applies touch drags and flings through a scroll animation and
 * turns button clicks into a selection. Each selection change scrolls the chosen button into view
 * and tells the notify target. Draw paints the list and drops clicks that were really the end of a
 * drag.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class UiTaskSelect : UiControl
{
    [System.Serializable]
    public class TaskUiData
    {
        public Texture2D titleImage;	// 图片标题.
        public Texture2D lockTitleImage; // 锁的前的标题.
        public int starCount;	// 星星数.
        public bool isLock;	// 是否锁定.

        public TaskUiData()
        {
            titleImage = null;
            lockTitleImage = null;
            starCount = 0;
            isLock = true;
        }
    }

    public UiRect _containRect;
    public UiOffset _containOffset;

    public Texture2D _taskBtnNormal;
    public Texture2D _taskBtnHover;
    public Texture2D _taskBtnPressed;
    public Texture2D _taskSelected;
    public UiOffset _taskSelectedOffset;
    public Texture2D _starBg;
    public UiOffset _starBgOffset;
    public Texture2D _starImage;
    public UiOffset _starImageOffset;
    public int _starImageInv;
    public Texture2D _lockImage;
    public UiOffset _lockImageOffset;
    public UiOffset _titleImageOffset;

    /// <summary>
    /// A value of -1 means no selection. Tick compares mCurSelected with mOldSelected to detect a
    /// change, whether it came from a click or from SetCurSel.
    /// </summary>
    protected int mCurSelected;
    protected int mOldSelected;
    protected Vector2 mScrollPosition;
    protected UiScrollAnim mScrollAnim;
    protected UiScrollTouch mScrollTouch;
    protected bool _moveState;

    protected IUiTaskSelectNotify mNotifyParent;

    /// <summary>
    /// These are parallel lists: index i of _taskUiData describes the button at index i of
    /// _controlList, and AddControl appends to both.
    /// </summary>
    protected List<TaskUiData> _taskUiData;
    protected List<UiButtonEx> _controlList;

    public UiTaskSelect()
    {
        mCurSelected = -1;
        mOldSelected = -1;
        mScrollPosition = Vector2.zero;
        mScrollAnim = new UiScrollAnim();
        mScrollTouch = new UiScrollTouch();
        _taskUiData = new List<TaskUiData>();
        _controlList = new List<UiButtonEx>();
    }

    public override void Init()
    {
        // Touch tracking is bound to the control's rect as it is when Init runs, so the rect
        // should be set before Init is called.
        mScrollTouch.StartTouch(GetUiRect());
    }

    public virtual void SetNotify(IUiTaskSelectNotify notify)
    {
        mNotifyParent = notify;
    }

    public virtual int GetCurSel()
    {
        return mCurSelected;
    }

    public virtual void SetCurSel(int sel)
    {
        // Any index outside 0..count-1 clears the selection to -1 instead of being ignored. The
        // change itself is handled on the next Tick.
        if ((sel != -1) && (sel >= 0) && (sel < _controlList.Count))
        {
            mCurSelected = sel;
        }
        else
        {
            mCurSelected = -1;
        }
    }

    public virtual int GetItemCount()
    {
        return _controlList.Count;
    }

    public virtual void AddControl()
    {
        UiButtonEx btn = new UiButtonEx();
        btn.SetTextureNormal(_taskBtnNormal);
        btn.SetTextureHover(_taskBtnHover);
        btn.SetTexturePressed(_taskBtnPressed);
        // Every button starts at the container offset, and AutoCaclContainRect later moves each
        // one to its stacked Y.
        btn.SetX(_containOffset.x);
        btn.SetY(_containOffset.y);
        btn.Init();
        TaskUiData data = new TaskUiData();
        _taskUiData.Add(data);
        _controlList.Add(btn);
    }

    public virtual void SetStarCount(int index, int count, bool isLock)
    {
        // Out-of-range indices are ignored. The lock flag decides whether Draw shows the lock and
        // lock title or the stars and title.
        if ((index < 0) || (index >= _taskUiData.Count))
        {
            return;
        }

        _taskUiData[index].starCount = count;
        _taskUiData[index].isLock = isLock;
    }

    public virtual void SetTaskTitle(int index, Texture2D title, Texture2D locktitle)
    {
        if ((index < 0) || (index >= _taskUiData.Count))
        {
            return;
        }

        _taskUiData[index].titleImage = title;
        _taskUiData[index].lockTitleImage = locktitle;
    }

    public virtual void AutoCaclContainRect()
    {
        _containRect.width = 0;
        _containRect.height = 0;
        // Buttons are stacked with no gap, and the offset pads the top, the bottom and both sides.
        // With two buttons 80 high and an offset y of 10, they sit at y 10 and 90 and the content
        // is 180 high.
        int y = _containOffset.y;
        int maxWidth = 0;
        for (int i = 0; i < _controlList.Count; ++i)
        {
            _controlList[i].SetY(y);
            y += _controlList[i].GetHeight();
            _containRect.height += _controlList[i].GetHeight();
            if (_controlList[i].GetWidth() > maxWidth)
            {
                maxWidth = _controlList[i].GetWidth();
            }
        }

        _containRect.height += 2 * _containOffset.y;
        _containRect.width = maxWidth + 2 * _containOffset.x;
    }

    protected override void Draw(UiRenderState renderState)
    {
        // 处理滚动条
        bool bAdjustScrolllBar = false;
        // A mouse-up inside the list just after a touch drag that has ended and moved is treated
        // as a scroll gesture. The flag makes this pass clear the buttons' clicks, and resetting
        // the last touch stops the same drag from being counted again.
        if (Event.current.type == EventType.MouseUp)
        {
            UiRect lastsRect = GetUiRect();
            if (lastsRect.IsPointInRect(Event.current.mousePosition)
                && mScrollTouch.GetLastTouchY().IsEnd() && mScrollTouch.GetLastTouchY().HasMoved())
            {
                // 刚拖动过，不算点击.
                bAdjustScrolllBar = true;
                mScrollTouch.ResetLastTouchY();	// 上次移动还原.
            }
        }

        Vector2 newTransform = GUI.BeginScrollView(GetRect(), mScrollPosition, _containRect.ToRect());
        // When the scroll bar or wheel changes the position, any running scroll animation is
        // cancelled so the two don't fight.
        if (newTransform != mScrollPosition)
        {
            if (mScrollAnim.IsScrolling())
            {
                mScrollAnim.StopScroll();
            }
            mScrollPosition = newTransform;
        }

        for (int i = 0; i < _controlList.Count; ++i)
        {
            _controlList[i].Render(renderState);
            // 画内部的信息.
            if (_taskUiData[i].isLock)
            {
                // 锁.
                GUI.DrawTexture(new Rect(_controlList[i].GetX() + _lockImageOffset.x, _controlList[i].GetY() + _lockImageOffset.y,
                    _lockImage.width, _lockImage.height), _lockImage);

                if (_taskUiData[i].lockTitleImage != null)
                {
                    // The title is centred horizontally on the button. For a 200-wide button and a
                    // 120-wide title, it is drawn 40 pixels in.
                    GUI.DrawTexture(new Rect(_controlList[i].GetX() + ((_controlList[i].GetWidth() - _taskUiData[i].lockTitleImage.width) >> 1),
                        _controlList[i].GetY() + _titleImageOffset.y, _taskUiData[i].lockTitleImage.width, _taskUiData[i].lockTitleImage.height), _taskUiData[i].lockTitleImage);
                }
            }
            else
            {
                GUI.DrawTexture(new Rect(_controlList[i].GetX() + _starBgOffset.x, _controlList[i].GetY() + _starBgOffset.y,
                    _starBg.width, _starBg.height), _starBg);

                for (int j = 0; j < _taskUiData[i].starCount; ++j)
                {
                    // Each star steps _starImageInv pixels to the right of the star background
                    // offset. With a step of 20, three stars land at 0, 20 and 40.
                    GUI.DrawTexture(new Rect(_controlList[i].GetX() + _starBgOffset.x + _starImageOffset.x + j * _starImageInv, _controlList[i].GetY() + _starBgOffset.y + _starImageOffset.y,
                    _starImage.width, _starImage.height), _starImage);
                }

                if (_taskUiData[i].titleImage != null)
                {
                    GUI.DrawTexture(new Rect(_controlList[i].GetX() + ((_controlList[i].GetWidth() - _taskUiData[i].titleImage.width) >> 1),
                        _controlList[i].GetY() + _titleImageOffset.y, _taskUiData[i].titleImage.width, _taskUiData[i].titleImage.height), _taskUiData[i].titleImage);
                }
            }

            // 拖动时忽略点击.
            if (bAdjustScrolllBar && _controlList[i].IsClick())
            {
                _controlList[i].ResetClick();
            }
        }

        // The selection frame is drawn after all the buttons so it appears on top of them.
        if ((mCurSelected != -1) && (mCurSelected >= 0) && (mCurSelected < _controlList.Count))
        {
            GUI.DrawTexture(new Rect(_controlList[mCurSelected].GetX() + _taskSelectedOffset.x, _controlList[mCurSelected].GetY() + _taskSelectedOffset.y,
                _taskSelected.width, _taskSelected.height), _taskSelected);
        }

        GUI.EndScrollView();
    }

    public override void Tick(float deltaTime)
    {
        if (mScrollTouch.IsListen())
        {
            bool preTouchState = mScrollTouch.IsTouch();
            mScrollTouch.Tick(deltaTime);
            bool bTouch = mScrollTouch.IsTouch();
            // A touch that has just begun halts any scroll animation, so the finger takes over the
            // list.
            if (!preTouchState) // 新的Touch.
            {
                if (bTouch && mScrollAnim.IsScrolling())
                {
                    mScrollAnim.StopScroll();
                }
            }

            if (mScrollTouch.IsMoveY())
            {
                mScrollPosition.y += mScrollTouch.GetMoveY();
            }

            // A fling reported by the touch tracker starts an animation over its distance and
            // time. Resetting the fling makes sure it starts only once.
            if (mScrollTouch.GetLastRunInfoY().IsRun())
            {
                mScrollAnim.StartScroll(mScrollPosition.y, 
                    mScrollPosition.y + mScrollTouch.GetLastRunInfoY().GetRunDistance(),
                    mScrollTouch.GetLastRunInfoY().GetRunTime());
                mScrollTouch.ResetRunTouchY();
            }
        }

        for (int i = 0; i < _controlList.Count; ++i )
        {
            // Only the first clicked button in index order is handled per tick, and later buttons
            // keep their click flag for following ticks. Clicking the button that is already
            // selected scrolls it into view again, because no selection change will be seen below.
            if (_controlList[i].IsClick())
            {
                if (mCurSelected == i)
                {
                    ShowItem(i);
                }

                mCurSelected = i;
                _controlList[i].ResetClick();
                break;
            }
        }

        // Changes from clicks and from SetCurSel alike scroll the new selection into view and
        // notify the parent once. For -1, ShowItem does nothing, but the parent is still told.
        if (mCurSelected != mOldSelected)
        {
            ShowItem(mCurSelected);
            mOldSelected = mCurSelected;
            if (mNotifyParent != null)
            {
                mNotifyParent.OnTaskSelectChanged(this);
            }
        }

        // 滚动状态的变化.
        if (mScrollAnim.IsScrolling())
        {
            // The animation runs last, so while it is active it overrides the drag movement
            // applied above.
            mScrollAnim.Tick(deltaTime);
            mScrollPosition.y = mScrollAnim.GetCurValue();
        }
    }

    private void ShowItem(int index)
    {
        if ((index < 0) || (index >= _controlList.Count))
        {
            return;
        }

        float fTargetValue = 0;
        // Scrolls only when the button is partly outside the view, over 0.4 seconds. If it sticks
        // out above the top, its top is aligned; if it sticks out below the bottom, its bottom is
        // aligned; each target is adjusted by half the selection frame's Y offset. For a button at
        // y 400 with height 80, a view 300 high and a scroll of 100, the bottom edge 480 is past
        // 400, so the target is 180 minus half that offset.
        if (_controlList[index].GetY() < mScrollPosition.y)
        {
            // 滚动到顶部.
            fTargetValue = _controlList[index].GetY() + (_taskSelectedOffset.y >> 1);
            mScrollAnim.StartScroll(mScrollPosition.y, fTargetValue, 0.4f);
        }
        else if (_controlList[index].GetY() + _controlList[index].GetHeight() > mScrollPosition.y + GetHeight())
        {
            // 滚动到底部.
            fTargetValue = _controlList[index].GetY() + _controlList[index].GetHeight() - GetHeight() 
                - (_taskSelectedOffset.y >> 1);
            mScrollAnim.StartScroll(mScrollPosition.y, fTargetValue, 0.4f);
        }
    }

    public override void Main()
    {
    }
}
