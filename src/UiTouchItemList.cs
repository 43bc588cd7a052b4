/*
 * A scroll view whose content is a vertical stack of items. The data interface gives the item
 * count, the custom view sizes and draws each item, and the notify interface is told when the
 * selection changes. Drawing the items does nothing until both the view and the data interface are
 * set.
 */
using UnityEngine;
using System;

[Serializable]
public class UiTouchItemList : UiTouchScrollView
{
	protected IUiTouchItemListCustomView _CustomView = null;

	protected IUiTouchItemListData _DataInterface = null;

	protected IUiTouchItemNotify _NotifyInterface = null;

	/// <summary>
	/// -1 means no selection, and SetCurSel keeps this either -1 or a valid index.
	/// </summary>
	protected int _CurSelected = -1;

	public UiTouchItemList()
	{
	}

	public void SetCustomView(IUiTouchItemListCustomView view)
	{
		this._CustomView = view;
	}

	public void SetDataInterface(IUiTouchItemListData data)
	{
		this._DataInterface = data;
	}

	public void SetNotifyInterface(IUiTouchItemNotify data)
	{
		this._NotifyInterface = data;
	}

	protected override void DrawContain(UiRenderState renderState)
	{
		if (this._CustomView == null || this._DataInterface == null)
		{
			return;
		}
		int itemX = 0;
		int itemY = 0;
        // One ItemState object is reused for every item, so DrawItem only ever sees the rectangle
        // of the item being drawn.
        ItemState itemState = new ItemState();
		int count = this._DataInterface.GetCount();
		for (int i = 0; i < count; i++)
		{
			itemState.renderRect.SetSize(this._CustomView.GetItemSize(i));
			itemState.renderRect.x = itemX;
			itemState.renderRect.y = itemY;
			this._CustomView.DrawItem(i, itemState, renderState);
			// Each item starts where the previous one ended, so item heights of 20, 30 and 25 give
			// y positions of 0, 20 and 50.
			itemY += itemState.renderRect.GetHeight();
		}
	}

	public override void Tick(float deltaTime)
	{
		base.Tick(deltaTime);
		if (this._CustomView == null || this._DataInterface == null)
		{
			return;
		}
	}

	public int GetCurSel()
	{
		return this._CurSelected;
	}

	public void SetCurSel(int sel)
	{
		int curSelected = this._CurSelected;
		// The count is read whenever sel is not -1, so the data interface must be set first.
		// Out-of-range values, such as 7 in a 5-item list, clear the selection rather than clamp
		// it.
		if (sel != -1 && sel >= 0 && sel < this._DataInterface.GetCount())
		{
			this._CurSelected = sel;
		}
		else
		{
			this._CurSelected = -1;
		}
		// The notify interface is called only on a real change, so setting the same index twice
		// notifies once.
		if (curSelected != this._CurSelected && this._NotifyInterface != null)
		{
			this._NotifyInterface.OnSelectChanged();
		}
	}

    public int GetItemCount()
    {
        return this._DataInterface.GetCount();
    }

	public override void Main()
	{
	}

	[Serializable]
	public class ItemState
	{
		public UiRect renderRect;

		public bool selected;

		public ItemState()
		{
			this.renderRect = new UiRect();
		}
	}
}
