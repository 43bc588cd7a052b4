/*
 * A scrollable list of message rows, each made by copying the msgItem template. Each AddItem
 * overload builds a row, registers it as a child, appends it to msgList, rebuilds the msgItems
 * array and reruns CalculatePos. The remove paths undo this and lay the list out again. Ids come
 * either from the caller or from the mIndex counter. Draw turns mouse drags inside the control
 * into vertical scrolling, then renders rows in a Unity GUI scroll view whose content size comes
 * from CalculatePos.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class MsgList : UiControl
{
    /// <summary>
    /// Template passed to the MsgItem copy constructor for every new row.
    /// </summary>
    public MsgItem msgItem;

    /// <summary>
    /// Array snapshot of msgList, rebuilt by the add and remove methods.
    /// </summary>
    public MsgItem[] msgItems;

    public UiOffset mOffset;

    public int _ItemSpace;

    private UiScrollAnim mScrollAnim = new UiScrollAnim();

    private UiScrollTouch mScrollTouch = new UiScrollTouch();

    public Vector2 mScrollPosition = Vector2.zero;

    private List<MsgItem> msgList = new List<MsgItem>();

    /// <summary>
    /// Next automatic id for the AddItem overloads that take no id; the checked increment throws
    /// OverflowException past int.MaxValue.
    /// </summary>
    public int mIndex;

    /// <summary>
    /// Content rect passed to GUI.BeginScrollView; CalculatePos sets its height and width.
    /// </summary>
    private Rect rectContainRect = default(Rect);

    /// <summary>
    /// Mouse position at the previous drag event, used as the base for the next scroll delta.
    /// </summary>
    public Vector2 mLastPos = default(Vector2);

    public Vector2 inputPos = default(Vector2);

    public bool CanDrag;

    public override void CreateChild()
    {
    }

    public virtual MsgItem AddItem(string title)
    {
        // Post-increment: the first automatic item gets id 0 and mIndex becomes 1.
        int id = mIndex;
        mIndex = checked(id + 1);
        return AddItem(title, id);
    }

    public virtual MsgItem AddItem(byte[] title)
    {
        int id = mIndex;
        mIndex = checked(id + 1);
        return AddItem(title, id);
    }

    public virtual MsgItem AddItem(string title, int id)
    {
        return AddItem(title, string.Empty, string.Empty, id, false);
    }

    /// <summary>
    /// Copies the template, sets rank, title and score, starts the row on the parent page and gives
    /// it the id; read marks it read before it joins the list.
    /// </summary>
    public virtual MsgItem AddItem(string title, string rank, string score, int id, bool read)
    {
        MsgItem msgItem = new MsgItem(this.msgItem);
        msgItem.SetText(rank, title, score);
        msgItem.Startup(GetParentPage());
        msgItem.SetId(id);
        if (read)
        {
            msgItem.Read();
        }
        AddChild(msgItem);
        msgList.Add(msgItem);
        msgItems = msgList.ToArray();
        CalculatePos();
        return msgItem;
    }

    public virtual MsgItem AddItem(byte[] title, int id)
    {
        MsgItem msgItem = new MsgItem(this.msgItem);
        msgItem.SetTitle(StringEx.FromUnicodeByte(title));
        msgItem.Startup(GetParentPage());
        msgItem.SetId(id);
        AddChild(msgItem);
        msgList.Add(msgItem);
        msgItems = msgList.ToArray();
        CalculatePos();
        return msgItem;
    }

    /// <summary>
    /// Only the first item with a matching id is removed; when none matches, the array and layout
    /// are still refreshed.
    /// </summary>
    public virtual void Remove(int id)
    {
        MsgItem msgItem = null;
        foreach (MsgItem item in msgList)
        {
            if (item.GetId() == id)
            {
                msgItem = item;
                break;
            }
        }
        if (msgItem != null)
        {
            DeleteChild(msgItem);
            msgList.Remove(msgItem);
        }
        msgItems = msgList.ToArray();
        CalculatePos();
    }

    public virtual void Remove(MsgItem item)
    {
        if (msgList.Contains(item))
        {
            DeleteChild(item);
            msgList.Remove(item);
        }
        msgItems = msgList.ToArray();
        CalculatePos();
    }

    public virtual void Clear()
    {
        msgList.Clear();
        ClearChild();
        // The counter starts again at 0, so later automatic ids can repeat ids handed out before
        // the clear.
        mIndex = 0;
        CalculatePos();
    }

    /// <summary>
    /// Clears the click state of every item whose id differs, so every item carrying this id keeps
    /// its state.
    /// </summary>
    public virtual void Reset(int id)
    {
        foreach (MsgItem item in msgList)
        {
            if (item.GetId() != id)
            {
                item.SetClick(false);
            }
        }
    }

    public virtual void Reset(MsgItem target)
    {
        foreach (MsgItem item in msgList)
        {
            if (!RuntimeServices.EqualityOperator(item, target))
            {
                item.SetClick(false);
            }
        }
    }

    public virtual int GetCount()
    {
        return msgList.Count;
    }

    /// <summary>
    /// Only the first item with the id is marked read.
    /// </summary>
    public virtual void SetReadById(int id)
    {
        for (int i = 0; i < msgList.Count; i = checked(i + 1))
        {
            if (msgList[i].GetId() != id)
            {
                continue;
            }
            msgList[i].Read();
            break;
        }
    }

    public override void Tick(float deltaTime)
    {
    }

    protected override void Draw(UiRenderState renderState)
    {
        if (!mIsVisible || !mIsEnable)
        {
            return;
        }
        UiRect uiRect = GetUiRect();
        // A drag scrolls by five times the vertical mouse movement since the last drag event: with
        // mLastPos.y at 100 and the mouse at 112, the offset grows by 60.
        if (Event.current.type == EventType.MouseDrag && uiRect.IsPointInRect(InputManager.GetMousePosition()))
        {
            inputPos = InputManager.GetMousePosition();
            // A negative y is replaced by the last position, which makes the delta 0.
            if (!(inputPos.y >= 0f))
            {
                inputPos = mLastPos;
            }
            int num = checked((int)(inputPos.y - mLastPos.y));
            // Jumps larger than half the control height are dropped: with height 200, a move of
            // 150 scrolls nothing, though mLastPos still moves to the new point.
            if (Mathf.Abs(num) > GetHeight() / 2)
            {
                num = 0;
            }
            mScrollPosition.y = mScrollPosition.y + checked((float)(num * 5));
            mLastPos = inputPos;
        }
        // BeginScrollView returns the offset after its own scrollbar handling, so the result is
        // stored back.
        mScrollPosition = GUI.BeginScrollView(GetRect(), mScrollPosition, rectContainRect);
        foreach (MsgItem item in msgList)
        {
            // A row is skipped only when its top is above the scroll offset and its bottom also
            // lies past the bottom of the visible area; every other row is rendered.
            if (!(item._PosY < mScrollPosition.y) || checked(item._PosY + item.GetHeight()) <= mScrollPosition.y + GetRect().height)
            {
                item._ScrollPos = mScrollPosition;
                item.Render(renderState);
            }
        }
        GUI.EndScrollView();
    }

    /// <summary>
    /// Lays out the items from top to bottom and sizes the scroll content. stackHeight stacks
    /// heights plus spacing, and each y adds i * mOffset.y on top of that. With heights of 50,
    /// mOffset.y 10 and _ItemSpace 4, the items sit at y 0, 64 and 128, and the content is 192
    /// tall. An empty list gives height 0.
    /// </summary>
    private void CalculatePos()
    {
        int contentHeight = 0;
        int stackHeight = 0;
        for (int i = 0; i < msgList.Count; i = checked(i + 1))
        {
            msgList[i].SetY(checked(stackHeight + i * mOffset.y));
            stackHeight = checked(stackHeight + msgList[i].GetHeight());
            contentHeight = checked(contentHeight + (msgList[i].GetHeight() + mOffset.y));
            stackHeight = checked(stackHeight + _ItemSpace);
            contentHeight = checked(contentHeight + _ItemSpace);
        }
        rectContainRect.x = 0f;
        rectContainRect.y = 0f;
        rectContainRect.height = (float)contentHeight;
        rectContainRect.width = (float)GetWidth();
    }

    public override void OnProcessResume()
    {
        foreach (MsgItem item in msgList)
        {
            item.OnProcessResume();
        }
    }

    public override void OnProcessPause()
    {
        foreach (MsgItem item in msgList)
        {
            item.OnProcessPause();
        }
    }

    public override void Main()
    {
    }
}
