/*
 * A list-entry UI control that shows a rank, a message, a score and a head image over a background
 * texture, with read and click flags and an id for its owner to query. The copy constructors build
 * new child controls and nine-slicing settings from the source's, but share its textures. Only the
 * two-argument copy sets the read flag, and neither copies the id, title, click flag or scroll
 * offset. CreateChild registers the four children with the base control, Draw paints the
 * background and then the children, and pause and resume are passed on to the labels.
 */
using System;

using UnityEngine;

/*************************************************************
 * ui名字： 消息条目（MsgItem）
 * 描绘事物：游戏四周的消息条目（MsgItem）
 *************************************************************/
[System.Serializable]
public class MsgItem : UiControl
{
	/**
	* 显示排名的控件
	**/
	public UiLabel _rank = null;
	/**
	* 显示名字的控件
	**/
	public UiLabel _msg = null;
	/**
	* 显示蓝钻的控件
	**/
	public UiLabel _score = null;
	
	/**
	* 显示头像的控件
	**/
	public UiBox _head = null;


	/*
	 * 按钮底图
	 */
	public Texture2D _OnBtnTexture = null;

	/**
	* 静止状态贴图
	*/
	public Texture2D _mBgNormal = null;
	/**
	* 移上状态贴图
	*/
	public Texture2D _mBgHover = null;
	/**
	* 激活状态贴图
	*/
	public Texture2D _mBgOnNormal = null;
	/**
	* 不可点击状态贴图
	*/
	public Texture2D _mBgDisable = null;

	/**
	* 九宫格设置
	*/
	public NineSlicing _nineSlicing = null;

	/**
	* 条目类型
	*/
	public MSG_ITEM_TYPE _type = MSG_ITEM_TYPE.None;

	private int _mId;
	/**
	* 是否自动支持文本大小自动调整
	*/
	public bool _mAutoSize = false;
	/**
	* 失去焦点自动响应
	*/
	public bool _mAutoFocusOut = false;
	/**
	* 滚动偏移
	*/
	public Vector2 _ScrollPos;
	
	/*
	* 是否已读
	*/
	private bool _read;
	/*
	* 文字显示
	*/
	private string _title;


	/*
	* 是否点击
	*/
	private bool _click;
	/*
	 * 系统UI风格，用于显示道具拥有的
	 */
	private GUIStyle guiStyle;
	
	#region 构造方法
	
	///<summary>
	///无参构造方法
	///</summary>
	public MsgItem()
	{
		_type = MSG_ITEM_TYPE.None;
		_title = String.Empty;
		guiStyle = new GUIStyle();
	}
	
	///<summary>
	///复制构造方法
	///</summary>
	public MsgItem (MsgItem other) : base(other)
	{
		_title = String.Empty;
		guiStyle = new GUIStyle();
		// Children and nine-slicing settings go through their own copy constructors, while the
		// textures below are assigned by reference.
		_msg = new UiLabel(other._msg);
		_rank = new UiLabel(other._rank);
		_score = new UiLabel(other._score);
		_head = new UiBox(other._head);
		_OnBtnTexture = other._OnBtnTexture;
		_mBgNormal = other._mBgNormal;
		_mBgHover = other._mBgHover;
		_mBgOnNormal = other._mBgOnNormal;
		_mBgDisable = other._mBgDisable;
		_nineSlicing = new NineSlicing(other._nineSlicing);
		_mAutoSize = other._mAutoSize;
		_mAutoFocusOut = other._mAutoFocusOut;
		
		_type = other._type;
	}

	///<summary>
	///复制构造方法
	///</summary>
	public MsgItem (MsgItem other,bool read) : base(other)
	{
		_title = String.Empty;
		guiStyle = new GUIStyle();
		_msg = new UiLabel(other._msg);
		_rank = new UiLabel(other._rank);
		_score = new UiLabel(other._score);
		_head = new UiBox(other._head);
		_OnBtnTexture = other._OnBtnTexture;
		_mBgNormal = other._mBgNormal;
		_mBgHover = other._mBgHover;
		_mBgOnNormal = other._mBgOnNormal;
		_mBgDisable = other._mBgDisable;
		_nineSlicing = new NineSlicing(other._nineSlicing);
		_mAutoSize = other._mAutoSize;
		_mAutoFocusOut = other._mAutoFocusOut;
		// This is the only difference from the one-argument copy constructor, which leaves _read
		// at false.
		_read = read;
		_type = other._type;
	}

	#endregion

	#region Item相关


	/**
	 * 获取Item的Id
	 */
	public virtual int GetId()
	{
		return _mId;
	}
	
	/**
	 * 设置Item的Id
	 */
	public virtual void SetId(int id)
	{
		_mId = id;
	}
	
	/**
	* 获取是否已读
	*/
	public virtual bool GetRead()
	{
		return _read;
	}
	
	/**
	* 设置是否已读
	*/
	public virtual void SetRead(bool read)
	{
		_read = read;
	}

	/**
	* 获取是否已点击
	*/
	public virtual bool GetClick()
	{
		return _click;
	}
	
	/**
	* 设置是否已点击
	*/
	public virtual void SetClick(bool click)
	{
		_click = click;
	}

	/**
	* 获取仅仅文字
	*/
	public virtual string GetTitle()
	{
		return _title;
	}

	/**
	* 设置仅仅文字
	*/
	public virtual void SetTitle(string text)
	{
		_title = text;
		// The title is also pushed into the message label, so both show the same text after this
		// call.
		_msg.SetText(_title);
	}
	#endregion
	
	#region UiControl方法
	
	/**
	* 创建子控件
	*/
	public override void CreateChild()
	{
		AddChild(_head);
		AddChild(_msg);
		AddChild(_rank);
		AddChild(_score);
	}
	
	/**
	* 设置为已读
	*/
	public virtual void Read()
	{
		_read = true;
	}
	
	/**
	* 设置控件显示数据
	**/
	public virtual void SetText(string rank, string name , string score)
	{
		// The name replaces the _msg label's text without touching _title, so GetTitle keeps
		// returning what SetTitle last stored.
		_msg.SetText(name);
		_rank.SetText(rank);
		_score.SetText(score);
	}


	/// <summary>
	/// 绘制控件
	/// </summary>
	/// <param name='renderState'>
	/// Render state 渲染状态
	/// </param>
	protected override void Draw(UiRenderState renderState)
	{
		// Nothing is drawn in the layout or input passes of OnGUI, only on Repaint.
		if (Event.current.type == EventType.Repaint)
		{
			Rect r = this.GetRect();
			// A disabled item draws _OnBtnTexture and an enabled one draws _mBgNormal, each
			// nine-sliced when mUseNineSlicing is set. If the matching texture is missing, no
			// background is drawn.
			if(_OnBtnTexture && !IsEnable())
				if (_nineSlicing.mUseNineSlicing)
					UiDraw.DrawNineSlicingTexture(r, _OnBtnTexture, _nineSlicing);
				else
					GUI.DrawTexture(r, _OnBtnTexture);
			else if(IsEnable() && _mBgNormal)
				if (_nineSlicing.mUseNineSlicing)
					UiDraw.DrawNineSlicingTexture(r, _mBgNormal, _nineSlicing);
				else
					GUI.DrawTexture(r, _mBgNormal);

			// The group makes r's top-left corner the origin and clip area, so child rects are
			// relative to the item. EndGroup must follow to restore them.
			GUI.BeginGroup(r);
			_msg.Render(renderState);
			_rank.Render(renderState);
			_score.Render(renderState);
			_head.Render(renderState);
			GUI.EndGroup();
		}
	}
	
	#endregion

	#region IUiProcess
	/// <summary>
	/// Resume and pause reach only the three labels; _head is not included.
	/// </summary>
	public override void OnProcessResume()
	{
		_msg.OnProcessResume();
		_rank.OnProcessResume();
		_score.OnProcessResume();
	}
	
	public override void OnProcessPause()
	{
		_msg.OnProcessPause();
		_rank.OnProcessPause();
		_score.OnProcessPause();
	}
	#endregion
	
	public override void Main()
	{}
}
