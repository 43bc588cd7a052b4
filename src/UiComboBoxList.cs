/*
 * Popup page that draws a combo box's item list. It reads all its styling and items from the
 * attached UiComboBox and shows them as a one-column selection grid inside a scroll view. It
 * writes the new selection and scroll position back, and closes itself once a click lands on an
 * item. While shown it holds the manager's mouse capture, and a left or right press outside the
 * page releases capture and hides it. SetComboBox must be called before the page draws.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UiComboBoxList : UiPage
{
	private GUIStyle _ListButtonGuiStyle = new GUIStyle();
	private UiComboBox _ComboBoxSlot;
	public UiComboBoxList() : base()
	{
		_PageProperty._AutoClose = true;
	}

	public void SetComboBox(UiComboBox comboBox)
	{
		_ComboBoxSlot = comboBox;
	}
	protected override void  DrawPage(UiRenderState renderState)
	{
		// Keyboard events are filtered out; Layout, repaint and mouse events reach the scroll view
		// and grid.
		if(Event.current.type!=EventType.Repaint &&
		Event.current.type != EventType.Layout&&
		Event.current.type != EventType.MouseDown&&
		Event.current.type != EventType.MouseUp&&
		Event.current.type != EventType.MouseDrag &&
		Event.current.type != EventType.Ignore)
			return;
		_BackgroundSetting._BackgroundTexture = _ComboBoxSlot._listBackground;
		_BackgroundSetting._BackgroundDrawType = _ComboBoxSlot._listBackgroundDrawType;
		
		// The viewport shows at most _dropDownMaxItem rows, while the scroll content spans every
		// item. For example, 8 items of 20 pixels with max 5 and a 2-pixel border on each side
		// give a viewport 100 high and content 156 high.
		int maxItem = Mathf.Min(_ComboBoxSlot.GetItemCount(), _ComboBoxSlot._dropDownMaxItem);
		int realListItemHeight = _ComboBoxSlot.GetItemCount() * _ComboBoxSlot._ItemHeight;
		int realItemWidth = _ComboBoxSlot._ItemWidth;
		int realListItemHeight2 = _ComboBoxSlot._ItemHeight;
		RectOffset border = _ComboBoxSlot._ListBorder;
		
		int listWidth = (realItemWidth != -1 ? realItemWidth : _ComboBoxSlot._edit.GetWidth()) + border.left + border.right;
		int listHeight = realListItemHeight2 * maxItem + border.top + border.bottom;
		
		int realListWidth = listWidth;
		int realListHeight = listHeight;
		
		_ListButtonGuiStyle.normal.textColor = _ComboBoxSlot._listNormalColor;
		_ListButtonGuiStyle.normal.background = _ComboBoxSlot._listNormalTexture;
		
		_ListButtonGuiStyle.hover.textColor = _ComboBoxSlot._listHoverColor;
		if (_ComboBoxSlot._listHoverTexture)
			_ListButtonGuiStyle.hover.background = _ComboBoxSlot._listHoverTexture;
		else
			_ListButtonGuiStyle.hover.background = G.UiMgr.GetBlankTexture();
		
		_ListButtonGuiStyle.onNormal.textColor = _ComboBoxSlot._listSelectedColor;
		if (_ComboBoxSlot._listSelectedTexture)
			_ListButtonGuiStyle.onNormal.background = _ComboBoxSlot._listSelectedTexture;
		else
			_ListButtonGuiStyle.onNormal.background = G.UiMgr.GetBlankTexture();
		
		_ListButtonGuiStyle.font = _ComboBoxSlot._listFont;
		_ListButtonGuiStyle.fontSize = _ComboBoxSlot._listFontSize;
		_ListButtonGuiStyle.fontStyle = _ComboBoxSlot._listFontStyle;
		_ListButtonGuiStyle.alignment = _ComboBoxSlot._listTextAlignment;
		_ListButtonGuiStyle.fixedHeight = realListItemHeight2;
		
		EventType ev = Event.current.type;
		
		int oldSel = _ComboBoxSlot.GetCurSel();
		GUI.SetNextControlName("_combobox_popup_");
		Rect rect = new Rect(border.left, border.top, realListWidth - border.left - border.right, realListHeight - border.top - border.bottom);
		Rect srect = new Rect(0, 0, realListWidth - border.left - border.right, realListItemHeight - border.top - border.bottom);
		Vector2 scrollPos = GUI.BeginScrollView(rect, _ComboBoxSlot.GetScrollPos(),
		                                        srect, _ComboBoxSlot._alwaysShowHorizontal, _ComboBoxSlot._alwaysShowVertial);
		
		_ComboBoxSlot.SetScrollPos(scrollPos);
		string[] showTextArray = _ComboBoxSlot.GetContainTextArray();
		// With one column the grid stacks the item texts vertically. Its return value goes through
		// SetCurSel, which maps out-of-range values to -1, before being compared with the old
		// selection.
		int newSel = GUI.SelectionGrid(new Rect(0, 0, listWidth, realListItemHeight), 
		                               _ComboBoxSlot.GetCurSel(), showTextArray, 1, _ListButtonGuiStyle);
		_ComboBoxSlot.SetCurSel(newSel);
		if (_ComboBoxSlot.GetCurSel() != oldSel)
			_ComboBoxSlot.NotifySelChanged();
		GUI.EndScrollView();
		// The event type is captured before drawing; if the grid turned a MouseUp into Used, an
		// item was clicked and the list closes.
		if (ev == EventType.MouseUp && Event.current.type == EventType.Used)
		{
			Hide();
		}
	}
	public override void OnShow()
	{
		G.UiMgr.SetCapturePage(this, new Vector2(GetX(), GetY()), EUM_MouseButton.Left);
	}
	
	public override void  Hide()
	{
		// Capture is released only when this page still holds it, leaving another page's capture
		// alone.
		if (G.UiMgr.GetCapturePage() == this)
			G.UiMgr.ReleaseCapturePage();
		base.Hide();
	}
	public override void OnDestroy()
	{
		if (G.UiMgr.GetCapturePage() == this)
		{
			G.UiMgr.ReleaseCapturePage();
			Hide();
		}
		base.OnDestroy();
	}
	public override bool UiEvent_MouseDown(int button)
	{
		base.UiEvent_MouseDown(button);
		// Every path returns false, including after hiding on an outside press.
		if (button == 0 || button == 1)
		{
			if (!IsMouseInPage())
			{
				G.UiMgr.ReleaseCapturePage();
				Hide();
				return false;
			}
		}
		
		return false;
	}
	public override bool UiEvent_MouseUp (int button)
	{
		base.UiEvent_MouseUp (button);
		return false;
	}

    public override void Main()
    {
    }
}
