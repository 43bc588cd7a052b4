/*
 * Menu that turns its serialized command list into a vertical stack of buttons, each carrying its
 * command number as user data. A type-0 click looks up the button's index and closes the menu,
 * either through the manager when it is the current menu or by hiding itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
[System.Serializable]
public class UiCommandMenu : UiMenu
{
	[Serializable]
	public class Cmd
	{
		public string mName;
		public int mCmd;
	}
	//----------------------------------------	


 //! Property
	public UiSize _Border;
	public int _ItemHeight = 18;											///<菜单项目高度 
	public int _ItemSpace;
	public Color _ItemNormalColor = Color.black;
	public Color _ItemMouseOverColor = Color.black;
	public Color _ItemMouseClickColor = Color.black;
	
	public int _ItemTextFontSize;
	public FontStyle _ItemTextFontStyle = FontStyle.Normal;
	public TextAnchor _ItemTextAlignment = TextAnchor.MiddleLeft;
	public RectOffset _ItemContainOffset;
	
	public List<Cmd> _CommandList = new List<Cmd>();	 ///<命令列表
	
	private List<UiButtonEx> _CmdBtnList = new List<UiButtonEx>();


    public UiCommandMenu()
        : base()
	{
	}
    public override void CreateChild()
	{
		// Buttons are appended in _CommandList order, so index i in _CmdBtnList matches command i;
		// SetCommand and DoMeneuButton rely on that pairing.
		for (int i = 0; i < _CommandList.Count; i++)
		{
			UiButtonEx item = new UiButtonEx();
			_CmdBtnList.Add(item);
			AddControl(item);
			item.Init();
			item.SetText(_CommandList[i].mName);
			item.SetUserData(_CommandList[i].mCmd);
			item.SetTextColor(_ItemNormalColor, _ItemMouseOverColor, _ItemMouseClickColor);
			item.SetItemFont(_ItemTextFontSize, _ItemTextFontStyle, _ItemTextAlignment);
			item.SetAutoFitSize(false);
		}
		MakeupMenuItem();
	}
	/// 重新排列菜单组件 以便绘制
    protected void MakeupMenuItem()
	{
		// Visible buttons stack from the border offset. With a 4x4 border, 18-pixel items and
		// three visible buttons, they sit at y 4, 22 and 40, and a zero menu height becomes 62.
		// Hidden buttons take no space.
		int curHeight = _Border.height;
		int curWidth = _Border.width;
		int curButtonWitdh = GetWidth() - _Border.width * 2;
		for (int i = 0; i < _CmdBtnList.Count; i++)
		{
			UiButtonEx item = _CmdBtnList[i];
			if (!item.IsVisible())
			{
				continue;
			}

			item.SetX(curWidth);
			item.SetY(curHeight);
			item.SetWidth(curButtonWitdh);
			item.SetHeight(_ItemHeight);
			curHeight += _ItemHeight;
		}
		if (GetHeight() == 0)
			SetHeight(curHeight + _Border.height);
	}
	
    protected void SetCommand(int index, int cmd)
	{
		if (index >= 0 && index < _CommandList.Count)
		{
			_CommandList[index].mCmd = cmd;
			_CmdBtnList[index].SetUserData(cmd);
		}
	}
	
    protected void DoMeneuButton(UiButtonEx button)
	{
		for (int i = 0; i < _CmdBtnList.Count; i++)
		{
			if (_CmdBtnList[i] == button)
			{
				if (DoMenuCommand(i, button.GetUserData()))
					if(G.UiMgr.GetCurMenu() == this)
					   G.UiMgr.HideMenu();
					else
						Hide();
				break;
			}
		}
	}

    /// <summary>
    /// Always returns true, so every button click closes the menu.
    /// </summary>
    protected bool DoMenuCommand(int index, int cmd){

        return true;
    }

	public override void OnButtonExClick(UiButtonEx button, int type)
	{
		if (type == 0)
		{
			DoMeneuButton(button);
		}
	}
	public override void Main()
	{
	}
}
/// END OF FILE
