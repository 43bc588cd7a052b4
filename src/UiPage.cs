/*
 * MonoBehaviour base for a UI page: it holds the page rect, an ordered list of child controls and
 * a visibility flag, and forwards Unity callbacks to them. Start creates children, starts each
 * control and then calls Init. DoUpdate reacts once to a non-default screen size, then to size
 * changes since the last frame, before updating controls and Tick. OnGUI sets depth and manager
 * state and runs DoGUI, which wraps background, mask and controls in BeginDraw and EndDraw. A
 * masked page darkens the screen except its guest controls' rects, computed by repeatedly
 * splitting the screen rect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UiPage : MonoBehaviour, IUiMsg
{
	public string _Name;

	public int _PosX;

	public int _PosY;

	public int _Width;

	public int _Height;

	public int _ZOrder;

	public UiPageSizeType _PageSizeType;

	public UiPageDockType _PageDockType;

	/// <summary>
	/// A page counts as visible only when this flag and the component's enabled flag are both true.
	/// </summary>
	public bool _IsVisible;

	public UiPageProperty _PageProperty;

	public UiBackgroundSetting _BackgroundSetting;

	public bool _IsMask;

	public float _MaskAlpha;

	public Texture2D _MaskTexture;

	public Texture2D _MaskExceptionTexture;

	/// <summary>
	/// Drawn in list order and hit-tested in reverse, so the last added control is on top.
	/// </summary>
	protected List<UiControl> _ControlList;

	/// <summary>
	/// Controls whose mask rects become holes in this page's mask; only collected when _IsMask is
	/// set.
	/// </summary>
	protected List<UiControl> _GuestCtrlList;

	private bool _IsAnimation;

	private UiPageAnimationManager.AnimInfo _CurAnimInfo;

	private bool _HasStarted;

	private bool _IsStatic;

	private UiPosTransform _PosTransform;

	private bool _HasFixResolution;

	/// <summary>
	/// Size and position at the end of the previous DoUpdate, compared to detect resizing.
	/// </summary>
	private LastFrameState _LastFrameState;

	/// <summary>
	/// mMaskRects are the darkened pieces and mExceptionRects the holes; both are rebuilt by
	/// ReCalculateMask.
	/// </summary>
	private List<Rect> mMaskRects;

	private List<Rect> mExceptionRects;

	public UiPage()
	{
		this.mMaskRects = new List<Rect>();
		this.mExceptionRects = new List<Rect>();
		this._Name = null;
		this._PosX = 0;
		this._PosY = 0;
		this._Width = 0;
		this._Height = 0;
		this._ZOrder = 0;
		this._PageSizeType = UiPageSizeType.Normal;
		this._PageDockType = UiPageDockType.None;
		this._IsVisible = false;
		this._PageProperty = new UiPageProperty();
		this._BackgroundSetting = new UiBackgroundSetting();
		this._ControlList = new List<UiControl>();
		this._GuestCtrlList = new List<UiControl>();
		this._IsAnimation = false;
		this._CurAnimInfo = new UiPageAnimationManager.AnimInfo();
		this._HasStarted = false;
		this._IsStatic = false;
		this._PosTransform = new UiPosTransform();
		this._HasFixResolution = false;
		this._LastFrameState = new LastFrameState();
		this._LastFrameState.posX = this._PosX;
		this._LastFrameState.posY = this._PosY;
		this._LastFrameState.width = this._Width;
		this._LastFrameState.height = this._Height;
	}

	public virtual void SetName(string name)
	{
		this._Name = name;
	}

	public virtual string GetName()
	{
		return this._Name;
	}

	public virtual void SetRect(Rect rect)
	{
		// Each component is truncated to int, so x 10.7 becomes 10.
		this.SetX((int)rect.x);
		this.SetY((int)rect.y);
		this.SetWidth((int)rect.width);
		this.SetHeight((int)rect.height);
	}

	public virtual Rect GetRect()
	{
		return new Rect((float)this.GetX(), (float)this.GetY(), (float)this.GetWidth(), (float)this.GetHeight());
	}

	public virtual UiRect GetUiRect()
	{
		return new UiRect(this.GetX(), this.GetY(), this.GetWidth(), this.GetHeight());
	}

	public virtual int GetX()
	{
		return this._PosX;
	}

	public virtual float GetXF()
	{
		return (float)this._PosX;
	}

	public virtual int GetY()
	{
		return this._PosY;
	}

	public virtual float GetYF()
	{
		return (float)this._PosY;
	}

	public virtual void SetPos(Vector2 pos)
	{
		this.SetX((int)pos.x);
		this.SetY((int)pos.y);
	}

	public virtual void SetX(int x)
	{
		this._PosX = x;
	}

	public virtual void SetY(int y)
	{
		this._PosY = y;
	}

	public virtual void CenterMe()
	{
		// Uses the raw screen size and integer division: screen 1280 and width 401 give x = 439.
		int x = (Screen.width - this.GetWidth()) / 2;
		int y = (Screen.height - this.GetHeight()) / 2;
		this.SetX(x);
		this.SetY(y);
	}

	public virtual int GetWidth()
	{
		return this._Width;
	}

	public virtual float GetWidthF()
	{
		return (float)this._Width;
	}

	public virtual int GetHeight()
	{
		return this._Height;
	}

	public virtual float GetHeightF()
	{
		return (float)this._Height;
	}

	public virtual void SetWidth(int width)
	{
		this._Width = width;
	}

	public virtual void SetHeight(int height)
	{
		this._Height = height;
	}

	public virtual UiPageDockType GetDockType()
	{
		return this._PageDockType;
	}

	public virtual float GetAlpha()
	{
		return this._PageProperty._Alpha;
	}

	public virtual void SetAlpha(float alpha)
	{
		this._PageProperty._Alpha = alpha;
	}

	public virtual void SetScaleWidth(float scale)
	{
		this._PageProperty._Scale.SetWidth(scale);
	}

	public virtual void SetScaleHeight(float scale)
	{
		this._PageProperty._Scale.SetHeight(scale);
	}

	public virtual float GetScaleWidth()
	{
		return this._PageProperty._Scale.GetWidth();
	}

	public virtual float GetScaleHeight()
	{
		return this._PageProperty._Scale.GetHeight();
	}

	public virtual UiScale GetScale()
	{
		return this._PageProperty._Scale;
	}

	public virtual int GetZOrder()
	{
		return this._ZOrder;
	}

	public virtual void SetZOrder(int order)
	{
		this._ZOrder = order;
	}

	public virtual void SetAutoClose(bool close)
	{
		this._PageProperty._AutoClose = close;
	}

	public virtual bool IsAutoClose()
	{
		return this._PageProperty._AutoClose;
	}

	public virtual bool IsAlwaysOnTop()
	{
		return this._PageProperty._IsAlwaysOnTop;
	}

	public virtual void Show()
	{
		// BeforeOnShow runs on every call, OnShow only on the hidden-to-shown change. A main page
		// without auto-close calls the manager's AutoClose, and the mask is recomputed before
		// either hook.
		base.enabled = true;
		if (UiManager.CanPageBringToTop(this))
		{
			G.UiMgr.BringUiPageTop(this);
		}
		if (this._PageProperty._MainPage && !this._PageProperty._AutoClose)
		{
			G.UiMgr.AutoClose();
		}
		this.ReCalculateMask();
		this.BeforeOnShow();
		if (!this._IsVisible)
		{
			this._IsVisible = true;
			this.OnShow();
		}
	}

	public virtual void Hide()
	{
		// The cleanup runs on every call, even for an already hidden page: selection, capture and
		// focus held by this page are cleared, guest controls dropped and the manager told to
		// close the page. OnHide fires only on the shown-to-hidden change.
		base.enabled = false;
		if (this._IsVisible)
		{
			this._IsVisible = false;
			this.OnHide();
		}
		UiControl selectCtrl = G.UiMgr.GetSelectCtrl();
		if (selectCtrl != null && selectCtrl.GetParentPage() == this)
		{
			G.UiMgr.SetSelectCtrl(null);
		}
		if (G.UiMgr.GetCapturePage() == this)
		{
			G.UiMgr.ReleaseCapturePage();
		}
		if (G.UiMgr.GetFocusPage() == this)
		{
			G.UiMgr.LostFocusPage();
		}
		this.ClearGuestControl();
		G.UiMgr.ClosePage(this);
	}

	public virtual void SetVisible(bool show)
	{
		if (show)
		{
			this.Show();
		}
		else
		{
			this.Hide();
		}
	}

	public virtual bool IsVisible()
	{
		bool flag = base.enabled;
		if (flag)
		{
			flag = this._IsVisible;
		}
		return flag;
	}

	public virtual bool IsScaleWithResolution()
	{
		return this._PageProperty._ScaleWithResolution;
	}

	public virtual UiPosTransform GetPosTransform()
	{
		return this._PosTransform;
	}

	public virtual bool IsStatic()
	{
		return this._IsStatic;
	}

	public virtual void SetStatic(bool s)
	{
		this._IsStatic = s;
	}

	public virtual bool HasFixResolution()
	{
		return this._HasFixResolution;
	}

	public virtual void SetFixResolution(bool s)
	{
		this._HasFixResolution = s;
	}

	public virtual void AddControl(UiControl ctrl)
	{
		// The parent is set before adding; duplicates are not checked, so a control can appear
		// twice.
		ctrl.SetParent(this);
		this._ControlList.Add(ctrl);
	}

	public virtual void AddControl(UiControl[] ctrlList)
	{
		for (int i = 0; i < ctrlList.Length; i++)
		{
			this.AddControl(ctrlList[i]);
		}
	}

	public virtual void DelControl(UiControl ctrl)
	{
		// The parent is cleared even when the control is not in this list; Remove drops only the
		// first occurrence.
		UiPage parent = null;
		ctrl.SetParent(parent);
		this._ControlList.Remove(ctrl);
	}

	public virtual void ClearControl()
	{
		UiPage parent = null;
		for (int i = 0; i < this._ControlList.Count; i++)
		{
			this._ControlList[i].SetParent(parent);
		}
		this._ControlList.Clear();
	}

	public virtual UiControl GetControl(string name)
	{
		// First control with a matching name wins; null when none matches.
		for (int i = 0; i < this._ControlList.Count; i++)
		{
			if (this._ControlList[i].GetName() == name)
			{
				return this._ControlList[i];
			}
		}
		return null;
	}

	public virtual bool IsAnimation()
	{
		return this._IsAnimation;
	}

	public virtual bool IsAnimSkipOp()
	{
		// False when no animation runs or its info is null.
		return this._IsAnimation && this._CurAnimInfo != null && this._CurAnimInfo.IsSkipOp();
	}

	public virtual void BeginAnimation(UiPageAnimationManager.AnimInfo animInfo)
	{
		this._IsAnimation = true;
		this._CurAnimInfo = animInfo;
	}

	public virtual void EndAnimation()
	{
		this._IsAnimation = false;
		this._CurAnimInfo = null;
	}

	public virtual void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
	{
	}

	public virtual void BeforeOnShow()
	{
	}

	public virtual void Init()
	{
	}

	public virtual void CreateChild()
	{
	}

	public virtual void Tick(float deltaTime)
	{
	}

	protected virtual void OnPageDestroy()
	{
	}

	public virtual void OnShow()
	{
	}

	public virtual void OnHide()
	{
	}

	public virtual void Main()
	{
	}

	public virtual void DoUpdate(float deltaTime)
	{
		if (!this.IsVisible())
		{
			return;
		}
		// Runs once per page: when the screen differs from the default UI size, the difference is
		// sent as a resolution change. A 1280x720 screen against a 1024x768 default gives delta
		// (256, -48).
		if (!this.HasFixResolution())
		{
			if (Screen.width != GameParam.DEFAULT_UI_WIDTH || Screen.height != GameParam.DEFAULT_UI_HEIGHT)
			{
				UiSize deltaSize = new UiSize();
				deltaSize.width = (int)((float)Screen.width - GameParam.DEFAULT_UI_WIDTH);
				deltaSize.height = (int)((float)Screen.height - GameParam.DEFAULT_UI_HEIGHT);
				this.UiEvent_OnResolutionChanged(new UiSize(Screen.width, Screen.height), deltaSize);
			}
			this.SetFixResolution(true);
		}
		// Any width or height change since the last frame, including one made by the resolution
		// handler or by BeginDraw's docking, is reported with its delta; position changes are
		// recorded but not reported.
		if (this._LastFrameState.width != this.GetWidth() || this._LastFrameState.height != this.GetHeight())
		{
			UiSize deltaSize2 = new UiSize(this.GetWidth() - this._LastFrameState.width, this.GetHeight() - this._LastFrameState.height);
			this.UiEvent_OnSize(new UiSize(this.GetWidth(), this.GetHeight()), deltaSize2);
		}
		this._LastFrameState.posX = this._PosX;
		this._LastFrameState.posY = this._PosY;
		this._LastFrameState.width = this.GetWidth();
		this._LastFrameState.height = this.GetHeight();
		// Controls update before the page's own Tick.
		for (int i = 0; i < this._ControlList.Count; i++)
		{
			this._ControlList[i].DoUpdate(deltaTime);
		}
		this.Tick(deltaTime);
	}

	public virtual void DoGUI(UiGuiState guiState)
	{
		if (!this.IsVisible())
		{
			return;
		}
		UiRenderState renderState = new UiRenderState(guiState);
		// The skip check comes before any state is pushed, so this early return needs no EndDraw.
		if (G.UiMgr.IsSkipEvent(this, renderState))
		{
			return;
		}
		this.BeginDraw();
		this.DrawBackground(renderState);
		this.DrawMask(renderState);
		this.DrawPage(renderState);
		this.EndDraw();
	}

	public virtual void OnGUI()
	{
		// Unity draws lower depth on top, so a higher z-order gives a lower depth and draws above.
		GUI.depth = 0 - this.GetZOrder();
		EventType mCurEvent = Event.current.type;
		if (G.UiMgr == null)
		{
			return;
		}
		UiGuiState uiGuiState = G.UiMgr.GetGuiState();
		if (uiGuiState == null)
		{
			return;
		}
		uiGuiState.mCurEvent = mCurEvent;
		// Repaint and Layout always proceed; any other event is dropped while the animation
		// manager reports a global skip.
		switch (mCurEvent)
		{
		default:
			if (G.UipAnimMgr.IsGlobalSkipEvent())
			{
				return;
			}
			break;
		case EventType.Repaint:
		case EventType.Layout:
			break;
		}
		// Every page draws between the manager's BeginOnGUI and EndOnGUI, after skin and scale
		// matrix are set up.
		G.UiMgr.UseSkin();
		G.UiMgr.SetupScaleMatrix();
		G.UiMgr.BeginOnGUI();
		this.DoGUI(uiGuiState);
		G.UiMgr.EndOnGUI();
	}

	public virtual bool HasStarted()
	{
		return this._HasStarted;
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		// Runs once; later calls return immediately.
		if (this._HasStarted)
		{
			return;
		}
		this._LastFrameState.posX = this._PosX;
		this._LastFrameState.posY = this._PosY;
		this._LastFrameState.width = this._Width;
		this._LastFrameState.height = this._Height;
		// Pages scaled with resolution use UiPosTransform_Page, others the plain UiPosTransform.
		if (this.IsScaleWithResolution())
		{
			this._PosTransform = new UiPosTransform_Page();
		}
		else
		{
			this._PosTransform = new UiPosTransform();
		}
		// CreateChild fills _ControlList first, each control then starts with this page, and Init
		// runs last so it sees started controls.
		this.CreateChild();
		for (int i = 0; i < this._ControlList.Count; i++)
		{
			this._ControlList[i].Startup(this);
		}
		this.Init();
		this._HasStarted = true;
	}

	public virtual void OnDestroy()
	{
		// Hiding first releases selection, capture and focus while the manager still knows the
		// page; controls then get OnBeforeDestroy, the hook runs, and the manager is told last.
		if (this.IsVisible())
		{
			this.Hide();
		}
		this.ClearGuestControl();
		this.DestroyChild();
		this.OnPageDestroy();
		G.UiMgr.OnDestroyPage(this);
	}

	protected virtual void DestroyChild()
	{
		for (int i = 0; i < this._ControlList.Count; i++)
		{
			this._ControlList[i].OnBeforeDestroy();
		}
	}

	protected virtual void BeginDraw()
	{
		// State is pushed as resolution matrix, scale, group and render state; EndDraw pops them
		// in reverse order.
		if (this.IsScaleWithResolution())
		{
			UiScaleSetup.PushState();
			GUI.matrix = G.UiMgr.GetResolutionMat();
		}
		if (this._PageProperty._Scale.IsVaild())
		{
			G.UiMgr.BeginScale(this._PageProperty._Scale);
		}
		// The docked or full-screen rect is written back into the page fields, so GetRect and the
		// next DoUpdate see the resolved position and size.
		Rect pos = this._GetRealRect();
		this.SetRect(pos);
		GUI.BeginGroup(this.GetRect());
		UiRender.PushState();
		UiRender.SetStateAlpha(this._PageProperty._Alpha);
	}

	protected virtual void EndDraw()
	{
		UiRender.PopState();
		GUI.EndGroup();
		if (this._PageProperty._Scale.IsVaild())
		{
			G.UiMgr.EndScale();
		}
		if (this.IsScaleWithResolution())
		{
			UiScaleSetup.PopState();
		}
	}

	protected virtual void DrawBackground(UiRenderState renderState)
	{
		if (Event.current.type == EventType.Repaint)
		{
			Rect position = new Rect(0f, 0f, (float)this.GetWidth(), (float)this.GetHeight());
			// A prefab takes precedence over a texture; a Normal texture is drawn at native size
			// from the page origin, any other draw type is stretched over the page.
			if (this._BackgroundSetting._BackgroundPrefab)
			{
				this._BackgroundSetting._BackgroundPrefab.Draw(position);
			}
			else if (this._BackgroundSetting._BackgroundTexture)
			{
				Texture2D backgroundTexture = this._BackgroundSetting._BackgroundTexture;
				if (this._BackgroundSetting._BackgroundDrawType == TexDrawType.Normal)
				{
					GUI.DrawTexture(new Rect(0f, 0f, (float)backgroundTexture.width, (float)backgroundTexture.height), backgroundTexture, ScaleMode.StretchToFill, GuiCtrl.HasAlpha(backgroundTexture));
				}
				else
				{
					GUI.DrawTexture(position, backgroundTexture, ScaleMode.StretchToFill, GuiCtrl.HasAlpha(backgroundTexture));
				}
			}
		}
	}

	protected virtual void DrawPage(UiRenderState renderState)
	{
		for (int i = 0; i < this._ControlList.Count; i++)
		{
			// renderState is shared by all controls, so mFocus is set before each one and only the
			// selected control sees true.
			if (G.UiMgr.GetSelectCtrl() == this._ControlList[i])
			{
				renderState.mFocus = true;
			}
			else
			{
				renderState.mFocus = false;
			}
			this._ControlList[i].Render(renderState);
		}
	}

	protected virtual Rect _GetRealRect()
	{
		Rect result;
		// A normal-size, undocked page keeps its own rect.
		if (this._PageSizeType == UiPageSizeType.Normal && this._PageDockType == UiPageDockType.None)
		{
			result = this.GetRect();
		}
		else
		{
			Matrix4x4 matrix4x = GUI.matrix;
			int num;
			// Screen size in GUI units: a scaling matrix divides it, so a 1920-wide screen under a
			// 1.5 scale gives 1280; a scale of 1 or 0 keeps the raw size.
			if ((double)matrix4x[0, 0] != 1.0 && matrix4x[0, 0] != 0f)
			{
				num = (int)((float)Screen.width / matrix4x[0, 0]);
			}
			else
			{
				num = Screen.width;
			}
			int num2;
			if ((double)matrix4x[1, 1] != 1.0 && matrix4x[1, 1] != 0f)
			{
				num2 = (int)((float)Screen.height / matrix4x[1, 1]);
			}
			else
			{
				num2 = Screen.height;
			}
			int width = this._Width;
			int height = this._Height;
			// Full-screen types replace width, height or both with that size.
			if (this._PageSizeType != UiPageSizeType.Normal)
			{
				UiPageSizeType pageSizeType = this._PageSizeType;
				if (pageSizeType != UiPageSizeType.Normal)
				{
					if (pageSizeType != UiPageSizeType.FullScreenWidth)
					{
						if (pageSizeType != UiPageSizeType.FullScreenHeight)
						{
							if (pageSizeType == UiPageSizeType.FullScreenBoth)
							{
								width = num;
								height = num2;
							}
						}
						else
						{
							height = num2;
						}
					}
					else
					{
						width = num;
					}
				}
			}
			int posX = this._PosX;
			int posY = this._PosY;
			// Docking replaces one or both coordinates. Centre types halve the spare space with
			// >>, which binds after the subtraction: 1280 wide and page 400 give (1280 - 400) >> 1
			// = 440. A page larger than the screen gets negative coordinates.
			if (this._PageDockType != UiPageDockType.None)
			{
				UiPageDockType pageDockType = this._PageDockType;
				switch (pageDockType)
				{
				case UiPageDockType.Top:
					posY = 0;
					break;
				case UiPageDockType.Bottom:
					posY = num2 - height;
					break;
				case UiPageDockType.Left:
					posX = 0;
					break;
				case UiPageDockType.Right:
					posX = num - width;
					break;
				case UiPageDockType.TopLeft:
					posX = 0;
					posY = 0;
					break;
				case UiPageDockType.TopRight:
					posX = num - width;
					posY = 0;
					break;
				case UiPageDockType.BottomLeft:
					posX = 0;
					posY = num2 - height;
					break;
				case UiPageDockType.BottomRight:
					posX = num - width;
					posY = num2 - height;
					break;
				case UiPageDockType.VerticalCenter:
					posY = num2 - height >> 1;
					break;
				case UiPageDockType.LeftVerticalCenter:
					posX = 0;
					posY = num2 - height >> 1;
					break;
				case UiPageDockType.RightVerticalCenter:
					posX = num - width;
					posY = num2 - height >> 1;
					break;
				case UiPageDockType.HorizontalCenter:
					posX = num - width >> 1;
					break;
				case UiPageDockType.TopHorizontalCenter:
					posX = num - width >> 1;
					posY = 0;
					break;
				case UiPageDockType.BottomHorizontalCenter:
					posX = num - width >> 1;
					posY = num2 - height;
					break;
				case UiPageDockType.CenterBoth:
					posX = num - width >> 1;
					posY = num2 - height >> 1;
					break;
				}
			}
			result = new Rect((float)posX, (float)posY, (float)width, (float)height);
		}
		return result;
	}

	public virtual bool IsMouseInPage()
	{
		// Both require the point inside the page and outside every mask hole; this one tests the
		// current mouse position with UiRect.IsPointInRect, PointOnThis uses Rect.Contains.
		return this.GetUiRect().IsPointInRect(Event.current.mousePosition) && this.HitTestMask(Event.current.mousePosition);
	}

	public virtual bool PointOnThis(Vector2 point)
	{
		return this.GetRect().Contains(point) && this.HitTestMask(point);
	}

	public virtual UiControl GetPointTopCtrl(Vector2 point)
	{
		if (!this.PointOnThis(point))
		{
			return null;
		}
		// Searches from the last, topmost control, skipping hidden or disabled ones; the first
		// control that reports a hit wins.
		for (int i = this._ControlList.Count - 1; i >= 0; i--)
		{
			if (this._ControlList[i].IsVisible() && this._ControlList[i].IsEnable())
			{
				UiControl pointTopCtrl = this._ControlList[i].GetPointTopCtrl(point);
				if (pointTopCtrl != null)
				{
					return pointTopCtrl;
				}
			}
		}
		return null;
	}

	public virtual void OnProcessResume()
	{
		for (int i = 0; i < this._ControlList.Count; i++)
		{
			this._ControlList[i].OnProcessResume();
		}
	}

	public virtual void OnProcessPause()
	{
		for (int i = 0; i < this._ControlList.Count; i++)
		{
			this._ControlList[i].OnProcessPause();
		}
	}

	public virtual void UiEvent_OnResolutionChanged(UiSize resolution, UiSize deltaSize)
	{
		// Right-aligned pages move by the width delta and bottom-aligned ones by the height delta;
		// Full sizes grow by it. With delta (256, -48) a right-aligned page at x 700 moves to 956.
		if (this._PageProperty._ResolutionSetting._AlignHorizontal == UiPageAlign_Horizontal.Right)
		{
			this.SetX(this.GetX() + deltaSize.width);
		}
		if (this._PageProperty._ResolutionSetting._AlignVertical == UiPageAlign_Vertical.Bottom)
		{
			this.SetY(this.GetY() + deltaSize.height);
		}
		if (this._PageProperty._ResolutionSetting._SizeHorizontal == UiPageSize_Horizontal.Full)
		{
			this.SetWidth(this.GetWidth() + deltaSize.width);
		}
		if (this._PageProperty._ResolutionSetting._SizeVertical == UiPageSize_Vertical.Full)
		{
			this.SetHeight(this.GetHeight() + deltaSize.height);
		}
		this.OnPageResolutionChanged(resolution, deltaSize);
	}

	public virtual void UiEvent_OnSize(UiSize size, UiSize deltaSize)
	{
		// The mask is recomputed first because guest rects may have moved, then controls get the
		// delta, then the OnPageSize hook.
		this.ReCalculateMask();
		for (int i = 0; i < this._ControlList.Count; i++)
		{
			this._ControlList[i].UiEvent_OnPageChangedSize(deltaSize);
		}
		this.OnPageSize(size);
	}

	public virtual bool UiEvent_MouseDown(int button)
	{
		return this.OnPageMouseDown(button);
	}

	public virtual bool UiEvent_MouseUp(int button)
	{
		// A release outside the page or over a mask hole returns false without calling
		// OnPageMouseUp.
		return this.IsMouseInPage() && this.OnPageMouseUp(button);
	}

	public virtual void UiEvent_MouseMove(Vector2 point)
	{
		this.OnPageMouseMove(point);
	}

	public virtual void OnPageResolutionChanged(UiSize resolution, UiSize deltaSize)
	{
	}

	public virtual void OnPageSize(UiSize size)
	{
	}

	public virtual void OnPageMouseMove(Vector2 mousePos)
	{
	}

	public virtual void OnBoxPress(UiBox box, int type)
	{
	}

	public virtual bool OnPageMouseDown(int type)
	{
		// Default hooks report the event as handled.
		return true;
	}

	public virtual bool OnPageMouseUp(int type)
	{
		return true;
	}

	public virtual void OnButtonClick(UiButton button, int type)
	{
	}

	public virtual void OnButtonDown(UiButton button, int type)
	{
	}

	public virtual void OnButtonUp(UiButton button, int type)
	{
	}

	public virtual void OnButtonExClick(UiButtonEx button, int type)
	{
	}

	public virtual void OnCheckBoxChanged(UiCheckBox checkbox)
	{
	}

	public virtual void OnComboBoxChanged(UiComboBox combobox)
	{
	}

	public virtual void OnMsgItemClick(MsgItem msgitem, int type)
	{
	}

	public virtual void OnMsgItemDoubleClick(MsgItem msgitem, int type)
	{
	}

	public virtual bool OnControlShowTips(UiControl ctrl, UiTipsInfo tipsInfo)
	{
		return true;
	}

	public virtual void OnDisableChatBox(UiChatBox chatbox)
	{
	}

	public virtual void OnEnableChatBox(UiChatBox chatbox)
	{
	}

	public virtual void OnTouchCtrlDown(UiControl ctrl)
	{
	}

	public virtual void OnTouchCtrlUp(UiControl ctrl)
	{
	}

	public virtual void AddGuestControl(UiControl ctrl)
	{
		// Guest controls are only collected on masked pages; null is ignored and duplicates
		// allowed. They take effect at the next ReCalculateMask, run by Show, RefreshMask or a
		// resize.
		if (!this.IsMask())
		{
			return;
		}
		if (ctrl == null)
		{
			return;
		}
		this._GuestCtrlList.Add(ctrl);
	}

	public virtual void AddGuestControl(UiControl[] ctrlList)
	{
		if (!this.IsMask())
		{
			return;
		}
		if (ctrlList == null)
		{
			return;
		}
		for (int i = 0; i < ctrlList.Length; i++)
		{
			this.AddGuestControl(ctrlList[i]);
		}
	}

	public virtual void DelGuestControl(UiControl ctrl)
	{
		if (!this.IsMask())
		{
			return;
		}
		this._GuestCtrlList.Remove(ctrl);
	}

	public virtual bool ContainGuestControl(UiControl ctrl)
	{
		// Checks the list even on an unmasked page.
		for (int i = 0; i < this._GuestCtrlList.Count; i++)
		{
			if (this._GuestCtrlList[i] == ctrl)
			{
				return true;
			}
		}
		return false;
	}

	public virtual void ClearGuestControl()
	{
		this._GuestCtrlList.Clear();
	}

	public virtual void RefreshMask()
	{
		this.ReCalculateMask();
	}

	public virtual UiControl GetGuestControl(string name)
	{
		if (!this.IsMask())
		{
			return null;
		}
		for (int i = 0; i < this._GuestCtrlList.Count; i++)
		{
			if (this._GuestCtrlList[i].GetName() == name)
			{
				return this._GuestCtrlList[i];
			}
		}
		return null;
	}

	public virtual bool IsMask()
	{
		return this._IsMask;
	}

	protected virtual void DrawMask(UiRenderState renderState)
	{
		if (!this.IsMask())
		{
			return;
		}
		if (Event.current.type != EventType.Repaint)
		{
			return;
		}
		// Only alpha is switched to _MaskAlpha and restored at the end. Mask pieces use the mask
		// texture or the manager's black texture; holes are only covered when an exception texture
		// is set.
		float a = GUI.color.a;
		GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, this._MaskAlpha);
		for (int i = 0; i < this.mMaskRects.Count; i++)
		{
			if (this._MaskTexture != null)
			{
				GUI.DrawTexture(this.mMaskRects[i], this._MaskTexture, ScaleMode.StretchToFill, true);
			}
			else
			{
				GUI.DrawTexture(this.mMaskRects[i], G.UiMgr.GetBlackTexture(), ScaleMode.StretchToFill, true);
			}
		}
		if (this._MaskExceptionTexture != null)
		{
			for (int i = 0; i < this.mExceptionRects.Count; i++)
			{
				GUI.DrawTexture(this.mExceptionRects[i], this._MaskExceptionTexture, ScaleMode.StretchToFill, true);
			}
		}
		float a2 = a;
		UnityEngine.Color color = GUI.color;
		color.a = a2;
		GUI.color = color;
	}

	protected virtual bool HitTestMask(Vector2 hitPoint)
	{
		// A point inside any hole fails; with no holes every point passes.
		for (int i = 0; i < this.mExceptionRects.Count; i++)
		{
			if (this.mExceptionRects[i].Contains(hitPoint))
			{
				return false;
			}
		}
		return true;
	}

	protected virtual void ReCalculateMask()
	{
		if (!this.IsMask())
		{
			return;
		}
		// Starts from one full-screen rect and, for each hole in turn, replaces every current
		// piece by its parts outside that hole; the remaining pieces are what DrawMask darkens.
		this.mMaskRects.Clear();
		this.mExceptionRects.Clear();
		for (int i = 0; i < this._GuestCtrlList.Count; i++)
		{
			Rect maskRect = this._GuestCtrlList[i].GetMaskRect();
			this.mExceptionRects.Add(maskRect);
		}
		this.mMaskRects.Add(new Rect(0f, 0f, (float)Screen.width, (float)Screen.height));
		for (int i = 0; i < this.mExceptionRects.Count; i++)
		{
			List<Rect> list = new List<Rect>();
			for (int j = 0; j < this.mMaskRects.Count; j++)
			{
				list.Add(this.mMaskRects[j]);
			}
			this.mMaskRects.Clear();
			for (int j = 0; j < list.Count; j++)
			{
				this.DivideRectByRect(list[j], this.mExceptionRects[i], this.mMaskRects);
			}
		}
	}

	protected virtual void DivideRectByRect(Rect dividee, Rect divider, List<Rect> totalBag)
	{
		// If neither rect has a corner strictly inside the other, the cross test may split the
		// dividee into side strips; otherwise the dividee is kept whole. If the divider covers its
		// corners, only uncovered strips survive. Else the dividee is cut into quadrants at the
		// first divider corner strictly inside it, and each quadrant is handled the same way,
		// recursing while penetrated. Screen 100x100 with hole (40,40)-(60,60) is cut at (40,40);
		// the quadrant from (40,40) still holds hole corner (60,60) and is cut again there.
		if (!this.CheckPenetrate(dividee, divider))
		{
			if (!this.CheckCross(dividee, divider, totalBag))
			{
				totalBag.Add(dividee);
			}
			return;
		}
		if (this.CheckAntiContain(divider, dividee, totalBag))
		{
			return;
		}
		List<Vector2> list2 = this.PureContainPoints(dividee, divider);
		// With no strictly inner divider corner nothing is added and the dividee is dropped.
		if (list2.Count <= 0)
		{
			return;
		}
		List<Rect> list4 = this.MakeRects(dividee, list2[0]);
		for (int i = 0; i < list4.Count; i++)
		{
			if (!this.CheckPenetrate(list4[i], divider))
			{
				if (!this.CheckCross(list4[i], divider, totalBag))
				{
					totalBag.Add(list4[i]);
				}
			}
			else if (!this.CheckAntiContain(divider, list4[i], totalBag))
			{
				this.DivideRectByRect(list4[i], divider, totalBag);
			}
		}
	}

	protected virtual bool CheckCross(Rect dividee, Rect divider, List<Rect> totalBag)
	{
		// Returns true whenever a cross shape is found, even when no strip is added. Dividee
		// (0,0)-(100,50) with divider x 40..60, y -10..70: the divider is narrower and spans the
		// dividee's height, so strips x 0..40 and 60..100 are added. A divider forming a
		// horizontal band instead yields top and bottom strips.
		bool result = false;
		List<Vector2> list = this.CrossPoints(divider, dividee);
		if (list.Count == 4)
		{
			if (dividee.xMin < list[0].x)
			{
				Rect rect = new Rect(0f, 0f, 0f, 0f);
				rect.xMin = dividee.xMin;
				rect.xMax = list[0].x;
				rect.yMin = dividee.yMin;
				rect.yMax = dividee.yMax;
				totalBag.Add(rect);
			}
			if (dividee.xMax > list[1].x)
			{
				Rect rect2 = new Rect(0f, 0f, 0f, 0f);
				rect2.xMin = list[1].x;
				rect2.xMax = dividee.xMax;
				rect2.yMin = dividee.yMin;
				rect2.yMax = dividee.yMax;
				totalBag.Add(rect2);
			}
			result = true;
		}
		else
		{
			list = this.CrossPoints(dividee, divider);
			if (list.Count == 4)
			{
				if (dividee.yMin < list[0].y)
				{
					Rect rect3 = new Rect(0f, 0f, 0f, 0f);
					rect3.xMin = dividee.xMin;
					rect3.xMax = dividee.xMax;
					rect3.yMin = dividee.yMin;
					rect3.yMax = list[0].y;
					totalBag.Add(rect3);
				}
				if (dividee.yMax > list[2].y)
				{
					Rect rect4 = new Rect(0f, 0f, 0f, 0f);
					rect4.xMin = dividee.xMin;
					rect4.xMax = dividee.xMax;
					rect4.yMin = list[2].y;
					rect4.yMax = dividee.yMax;
					totalBag.Add(rect4);
				}
				result = true;
			}
		}
		return result;
	}

	protected virtual List<Vector2> CrossPoints(Rect vertical, Rect horizontal)
	{
		List<Vector2> list = new List<Vector2>();
		// Four crossing points, ordered top-left, top-right, bottom-left, bottom-right, only when
		// vertical lies within horizontal's x-span and horizontal within vertical's y-span;
		// otherwise empty.
		if (vertical.xMin >= horizontal.xMin && vertical.xMax <= horizontal.xMax && horizontal.yMin >= vertical.yMin && horizontal.yMax <= vertical.yMax)
		{
			list.Add(new Vector2(vertical.xMin, horizontal.yMin));
			list.Add(new Vector2(vertical.xMax, horizontal.yMin));
			list.Add(new Vector2(vertical.xMin, horizontal.yMax));
			list.Add(new Vector2(vertical.xMax, horizontal.yMax));
		}
		return list;
	}

	protected virtual bool CheckAntiContain(Rect divider, Rect dividee, List<Rect> totalBag)
	{
		bool result;
		// Counts dividee corners inside the divider. Four means fully covered: true, nothing
		// added. Two on one side keeps the strip beyond the divider on the other side, added only
		// if it has positive size. Any other count returns false.
		List<Vector2> list = this.ContainPoints(divider, dividee);
		if (list.Count == 4)
		{
			result = true;
		}
		else if (list.Count == 2)
		{
			if (list[0].x == list[1].x)
			{
				if (dividee.xMin < list[0].x)
				{
					Rect rect = new Rect(0f, 0f, 0f, 0f);
					rect.xMin = dividee.xMin;
					rect.xMax = divider.xMin;
					rect.yMin = dividee.yMin;
					rect.yMax = dividee.yMax;
					if (this.IsRectLegal(rect))
					{
						totalBag.Add(rect);
					}
				}
				else if (dividee.xMax > list[0].x)
				{
					Rect rect2 = new Rect(0f, 0f, 0f, 0f);
					rect2.xMin = divider.xMax;
					rect2.xMax = dividee.xMax;
					rect2.yMin = dividee.yMin;
					rect2.yMax = dividee.yMax;
					if (this.IsRectLegal(rect2))
					{
						totalBag.Add(rect2);
					}
				}
			}
			else if (list[0].y == list[1].y)
			{
				if (dividee.yMin < list[0].y)
				{
					Rect rect3 = new Rect(0f, 0f, 0f, 0f);
					rect3.xMin = dividee.xMin;
					rect3.xMax = dividee.xMax;
					rect3.yMin = dividee.yMin;
					rect3.yMax = divider.yMin;
					if (this.IsRectLegal(rect3))
					{
						totalBag.Add(rect3);
					}
				}
				else if (dividee.yMax > list[0].y)
				{
					Rect rect4 = new Rect(0f, 0f, 0f, 0f);
					rect4.xMin = dividee.xMin;
					rect4.xMax = dividee.xMax;
					rect4.yMin = divider.yMax;
					rect4.yMax = dividee.yMax;
					if (this.IsRectLegal(rect4))
					{
						totalBag.Add(rect4);
					}
				}
			}
			result = true;
		}
		else
		{
			result = false;
		}
		return result;
	}

	protected virtual bool IsRectLegal(Rect rect)
	{
		return rect.xMin < rect.xMax && rect.yMin < rect.yMax;
	}

	protected virtual List<Rect> MakeRects(Rect dividee, Vector2 divider)
	{
		// Cuts the dividee at the point into top-left, top-right, bottom-left and bottom-right
		// quadrants; a point on an edge yields empty quadrants.
		List<Rect> list = new List<Rect>();
		Rect rect = new Rect(0f, 0f, 0f, 0f);
		rect.xMin = dividee.xMin;
		rect.xMax = divider.x;
		rect.yMin = dividee.yMin;
		rect.yMax = divider.y;
		list.Add(rect);
		Rect rect2 = new Rect(0f, 0f, 0f, 0f);
		rect2.xMin = divider.x;
		rect2.xMax = dividee.xMax;
		rect2.yMin = dividee.yMin;
		rect2.yMax = divider.y;
		list.Add(rect2);
		Rect rect3 = new Rect(0f, 0f, 0f, 0f);
		rect3.xMin = dividee.xMin;
		rect3.xMax = divider.x;
		rect3.yMin = divider.y;
		rect3.yMax = dividee.yMax;
		list.Add(rect3);
		Rect rect4 = new Rect(0f, 0f, 0f, 0f);
		rect4.xMin = divider.x;
		rect4.xMax = dividee.xMax;
		rect4.yMin = divider.y;
		rect4.yMax = dividee.yMax;
		list.Add(rect4);
		return list;
	}

	protected virtual List<Vector2> ContainPoints(Rect er, Rect ee)
	{
		// Corners of ee inside er, in the order top-left, top-right, bottom-left, bottom-right;
		// Rect.Contains includes the min edges and excludes the max edges.
		List<Vector2> list = new List<Vector2>();
		if (er.Contains(new Vector2(ee.xMin, ee.yMin)))
		{
			list.Add(new Vector2(ee.xMin, ee.yMin));
		}
		if (er.Contains(new Vector2(ee.xMax, ee.yMin)))
		{
			list.Add(new Vector2(ee.xMax, ee.yMin));
		}
		if (er.Contains(new Vector2(ee.xMin, ee.yMax)))
		{
			list.Add(new Vector2(ee.xMin, ee.yMax));
		}
		if (er.Contains(new Vector2(ee.xMax, ee.yMax)))
		{
			list.Add(new Vector2(ee.xMax, ee.yMax));
		}
		return list;
	}

	protected virtual List<Vector2> PureContainPoints(Rect er, Rect ee)
	{
		// Like ContainPoints but drops corners lying on er's boundary lines.
		List<Vector2> list = new List<Vector2>();
		Vector2 vector = new Vector2(ee.xMin, ee.yMin);
		if (er.Contains(vector) && this.NotContactEdge(er, vector))
		{
			list.Add(vector);
		}
		Vector2 vector2 = new Vector2(ee.xMax, ee.yMin);
		if (er.Contains(vector2) && this.NotContactEdge(er, vector2))
		{
			list.Add(vector2);
		}
		Vector2 vector3 = new Vector2(ee.xMin, ee.yMax);
		if (er.Contains(vector3) && this.NotContactEdge(er, vector3))
		{
			list.Add(vector3);
		}
		Vector2 vector4 = new Vector2(ee.xMax, ee.yMax);
		if (er.Contains(vector4) && this.NotContactEdge(er, vector4))
		{
			list.Add(vector4);
		}
		return list;
	}

	protected virtual bool NotContactEdge(Rect er, Vector2 ee)
	{
		// True only when the point shares no coordinate with er's edges; it compares whole lines,
		// not segments.
		bool flag = ee.x != er.xMin;
		if (flag)
		{
			flag = (ee.x != er.xMax);
		}
		if (flag)
		{
			flag = (ee.y != er.yMin);
		}
		if (flag)
		{
			flag = (ee.y != er.yMax);
		}
		return flag;
	}

	protected virtual bool CheckPenetrate(Rect lhs, Rect rhs)
	{
		// True when some corner of either rect lies strictly inside the other.
		return this.CheckPureContain(lhs, rhs) || this.CheckPureContain(rhs, lhs);
	}

	protected virtual bool CheckPureContain(Rect er, Rect ee)
	{
		List<Vector2> list = this.ContainPoints(er, ee);
		for (int i = 0; i < list.Count; i++)
		{
			if (this.NotContactEdge(er, list[i]))
			{
				return true;
			}
		}
		return false;
	}

	[Serializable]
	public class LastFrameState
	{
		public int posX;

		public int posY;

		public int width;

		public int height;
	}
}
