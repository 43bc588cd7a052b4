/*
 * Combo box control made of an edit field, a drop-down button and a separate UiComboBoxList page
 * that it creates on its parent page. Items hold display text and an integer of user data. The
 * selection index is -1 when nothing is chosen, and SetCurSel rewrites the edit's text on every
 * call. Drawing renders the edit and button in the control's own coordinates, opens the list page
 * when the button is clicked, and on repaint places the page under the edit in screen space. The
 * list page reads the styling fields here and writes back selection and scroll position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UiComboxBoxItem
{
	public string mText;
	public int mUserData;
	public UiComboxBoxItem(string text, int userData)
	{
		mText = text;
		mUserData = userData;
	}
	public virtual string GetText()
	{
		return mText;
	}
	public virtual int GetUserData()
	{
		return mUserData;
	}
}

[System.Serializable]
public class UiComboBox : UiControl
{
	public UiEdit _edit;
	public UiButtonEx _button;

	public int _dropDownMaxItem = 5;

	public int _ItemWidth = -1;
	public int _ItemHeight = 20;
	public Texture2D _listBackground;
	public TexDrawType _listBackgroundDrawType = TexDrawType.Normal;

	public Color _listNormalColor = Color.black;
	public Texture2D _listNormalTexture;
	
	public  Color _listHoverColor = Color.black;
	public Texture2D _listHoverTexture;
	
	public  Color _listSelectedColor = Color.black;
	public Texture2D _listSelectedTexture;
	
	public Font _listFont;
	public int _listFontSize;
	public FontStyle _listFontStyle;
	public TextAnchor _listTextAlignment;

	public UiOffset _ListOffset;
	public RectOffset _ListBorder;

	public bool _alwaysShowHorizontal;
	public bool _alwaysShowVertial;

	private Vector2 _scrollPosition = new Vector2(0, 0);
	
	private int _curSel = -1;
	private  List<UiComboxBoxItem> _ContainItem = new List<UiComboxBoxItem>();

	private GUIStyle _guiWindowStyle = new GUIStyle();
	private GUIStyle _guiListButtonStyle = new GUIStyle();

	private int _curListWidth;
	private int _curListHeight;
	private int _curWindowWidth;
	private int _curWindowHeight;
	private int _realTotalHeight;

	private UiComboBoxList _ListPage;
	public UiComboBox() : base()
	{

	}
	/// <summary>
	/// Edit, button and list offset get new instances, while textures, font and the _ListBorder
	/// RectOffset are shared with the source.
	/// </summary>
	public UiComboBox(UiComboBox other) : base(other)
	{
		_edit = new UiEdit(other._edit);
		_button = new UiButtonEx(other._button);

		_dropDownMaxItem = other._dropDownMaxItem;
		_ItemWidth = other._ItemWidth;
		_ItemHeight = other._ItemHeight;

		_listNormalColor = other._listNormalColor;
		_listNormalTexture = other._listNormalTexture;
		_listHoverColor = other._listHoverColor;
		_listHoverTexture = other._listHoverTexture;
		_listSelectedColor = other._listSelectedColor;
		_listSelectedTexture = other._listSelectedTexture;
		_listFont = other._listFont;
		_listFontSize = other._listFontSize;
		_listFontStyle = other._listFontStyle;
		_listTextAlignment = other._listTextAlignment;
		_ListOffset = new UiOffset(other._ListOffset);
		_ListBorder = other._ListBorder;

		_alwaysShowHorizontal = other._alwaysShowHorizontal;
		_alwaysShowVertial = other._alwaysShowVertial;

		_guiWindowStyle = new GUIStyle(_guiWindowStyle);
		_guiListButtonStyle = new GUIStyle(_guiListButtonStyle);
	}

	public virtual void AddString( string text)
	{
		_ContainItem.Add(new UiComboxBoxItem(text, 0));
	}

	public virtual void AddString( string text, int userData)
	{
		_ContainItem.Add(new UiComboxBoxItem(text, userData));
	}
	
	public virtual void ClearList()
	{
		_ContainItem.Clear();
	}

	/// <summary>
	/// Any index outside 0..Count-1, including any index on an empty list, becomes -1, and the edit
	/// text is refreshed either way.
	/// </summary>
	public virtual void SetCurSel(int sel)
	{
		if (sel >= 0 && sel < _ContainItem.Count)
			_curSel = sel;
		else
			_curSel = -1;
		RefreshEditWhenChanged();
	}

	public virtual void SetCurSelByItemData(int data)
	{
		int i = 0;
		// When no item has the given data, the loop ends with i equal to the count, which
		// SetCurSel turns into -1. With duplicate data, the first match wins.
		for (i=0;i<_ContainItem.Count;i++)
		{
			if (_ContainItem[i].GetUserData() == data)
				break;
		}
		SetCurSel(i);
	}
	public virtual Vector2 GetScrollPos()
	{
		return _scrollPosition;
	}

	public virtual void SetScrollPos(Vector2 pos)
	{
		_scrollPosition = pos;
	}

	protected virtual void RefreshEditWhenChanged()
	{	
		if (_curSel >= 0&&_curSel < _ContainItem.Count)
			_edit.SetText(_ContainItem[_curSel].GetText());
		else
			_edit.SetText("");
	}

	public virtual int GetCurSel()
	{
		return _curSel;
	}
	
	public virtual UiComboxBoxItem GetCurSelItem()
	{
		if (_curSel < 0 || _curSel >= _ContainItem.Count)
			return null;
		return _ContainItem[_curSel];
	}
	
	public virtual int GetCurSelUserData()
	{
		UiComboxBoxItem item = GetCurSelItem();
		if (item == null)
			return 0;
		return item.GetUserData();
	}

	public virtual int GetItemCount()
	{
		return _ContainItem.Count;
	}

	public override void CreateChild()
	{
		AddChild(_edit);
		AddChild(_button);
	}
	public override void Init()
	{
		// Creates the list page at most once, as a component on the parent page's GameObject, so a
		// parent page must exist by the time Init runs.
		if (!_ListPage)
		{
			UiPage page = GetParentPage();
			_ListPage = page.gameObject.AddComponent<UiComboBoxList>();
			_ListPage.SetComboBox(this);
		}
	}
	protected override void Draw(UiRenderState renderState)
	{
		if(Event.current.type!=EventType.Repaint &&
		   Event.current.type != EventType.Layout&&
		   Event.current.type != EventType.KeyDown&&
		   Event.current.type != EventType.KeyUp&&
		   Event.current.type != EventType.MouseDown&&
		   Event.current.type != EventType.MouseUp&&
		   Event.current.type != EventType.MouseDrag &&
		   Event.current.type != EventType.Ignore)
			return;
		GUI.BeginGroup(GetRect ());
		{
			_edit.Render(renderState);
			_button.Render(renderState);
			// The list is raised one z-order above the parent page, or set to 0 when there is no
			// parent page.
			if (_button.IsClick() && _ListPage)
			{
				_ListPage.Show();
				int zorder = 0;
				if (GetParentPage())
					zorder = GetParentPage().GetZOrder() + 1;
				_ListPage.SetZOrder(zorder);
			}

		} 
		GUI.EndGroup();

		if (Event.current.type == EventType.Repaint && _ListPage && _ListPage.IsVisible())
		{
			/// 设置LIST 的位置和 大小
			int listWidth = (_ItemWidth != -1 ? _ItemWidth : _edit.GetWidth()) + _ListBorder.left + _ListBorder.right;
			int listHeight = _ItemHeight * GetItemCount() + _ListBorder.top + _ListBorder.bottom;
			Rect r = GetGlobalRect();
			r.x += _edit.GetX() + _ListOffset.x;
			r.y += _edit.GetY() + _edit.GetHeight() + _ListOffset.y;
			r.width = listWidth;
			r.height = listHeight;
			_ListPage.SetRect(r);
		}
	}

	public virtual string[] GetContainTextArray()
	{
		// Returns null rather than an empty array when there are no items.
		string[] ss = null;
		if (_ContainItem.Count > 0)
		{
			ss = new string[_ContainItem.Count];
			for (int i = 0; i < _ContainItem.Count; i++)
				ss[i] = _ContainItem[i].GetText();
		}
		return ss;
	}

	public virtual void  NotifySelChanged()
	{
		RefreshEditWhenChanged();
		// The edit text is refreshed first; handler exceptions are then logged and swallowed.
		try
		{
			GetMsg().OnComboBoxChanged(this);
		}
		catch (System.Exception ex)
		{
			Debug.LogError(ex);
		}
	}
	public override void Main()
	{
	}
}
