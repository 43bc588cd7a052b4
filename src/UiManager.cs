using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps the UI pages: creates them on demand from the page prefabs (UiPageStatic, UiMenuStatic and
/// UiTipsStatic folders first, kept across scenes; then config/UiPath/uipath.csv, destroyed with the
/// scene), orders them, tracks modal pages, focus and capture, and routes the pointer.
/// Pages draw themselves in their own OnGUI; IsSkipEvent lets a mouse-down or mouse-up reach only the
/// page under the pointer: the top visible page (by ZOrder) that has a control there, or that masks
/// there, or that holds the pressed control. Pages behind the top modal page draw but take no input.
/// </summary>
[Serializable]
public class UiManager
{
	private const string SKIN_PATH = "Skin/UiSkin";
	private const string TIPS_PAGE = "UitTips";
	/// <summary>Added to the ZOrder of always-on-top pages.</summary>
	private const int ALWAYS_ON_TOP_ZORDER = 100000;

	private static int mCtrlIdSeed = 0;

	private Dictionary<string, UiPage> mPageMap = new Dictionary<string, UiPage>();
	private List<UiPage> mPages = new List<UiPage>();
	private List<UiPage> mModalList = new List<UiPage>();
	private int mTopZOrder = 0;

	private UiGuiState mGuiState = new UiGuiState();
	private GUISkin mSkin;
	private Texture2D mBlackTexture;
	private Texture2D mABlackTexture;
	private Texture2D mBlankTexture;
	private Texture2D mCheckBoxNormalBg;
	private Texture2D mCheckBoxCheckBg;
	private Matrix4x4 mResolutionMat = Matrix4x4.identity;

	private UiPage mFocusPage;
	private UiPage mCapturePage;
	private EUM_MouseButton mCapturePageBtn;
	private UiControl mCaptureCtrl;
	private UiControl mSelectCtrl;
	private string mCtrlFocus;
	private UiMenu mCurMenu;
	private UiTips mCurTips;

	private Vector2 mMousePos = new Vector2(-9999f, -9999f);
	private Vector2 mMouseDelta = Vector2.zero;
	private bool mLastPointerDown;
	private UiPage mHitPage;
	private UiControl mHoverCtrl;

	public virtual void Initialize()
	{
		UiRender.Initialize();
		UiScaleSetup.Initialize();
		UiDraw.Initialize();
		mSkin = Resources.Load(SKIN_PATH, typeof(GUISkin)) as GUISkin;
		mBlackTexture = MakeTexture("Black", Color.black, Color.black);
		mABlackTexture = MakeTexture("ABlack", new Color(0f, 0f, 0f, 0.5f), new Color(0f, 0f, 0f, 0.5f));
		mBlankTexture = MakeTexture("Blank", Color.clear, Color.clear);
		mCheckBoxNormalBg = MakeTexture("CheckBoxNormal", Color.white, Color.clear);
		mCheckBoxCheckBg = MakeTexture("CheckBoxCheck", Color.white, Color.green);
		SetupScaleMatrix();
	}

	/// <summary>A 16x16 texture: a one-pixel border of edge colour around a fill.</summary>
	private static Texture2D MakeTexture(string name, Color edge, Color fill)
	{
		Texture2D tex = new Texture2D(16, 16, TextureFormat.ARGB32, false);
		tex.name = name;
		for (int x = 0; x < 16; x++)
			for (int y = 0; y < 16; y++)
				tex.SetPixel(x, y, (x == 0 || y == 0 || x == 15 || y == 15) ? edge : fill);
		tex.Apply();
		return tex;
	}

	#region pages
	public virtual UiPage GetUiPage(Type type)
	{
		return type == null ? null : GetUiPage(type.Name);
	}

	/// <summary>
	/// The registered page of this name, or a new one from its prefab (started at once, so its
	/// controls exist before the caller shows it); null when no prefab has the name.
	/// </summary>
	public virtual UiPage GetUiPage(string name)
	{
		if (string.IsNullOrEmpty(name))
			return null;
		UiPage page;
		if (mPageMap.TryGetValue(name, out page) && page)
			return page;
		bool isStatic = true;
		GameObject go = ObjectLoader.LoadUiPageStatic(name);
		if (!go)
			go = ObjectLoader.LoadUiMenuStatic(name);
		if (!go)
			go = ObjectLoader.LoadUiTipsStatic(name);
		if (!go)
		{
			isStatic = false;
			go = ObjectLoader.LoadUiPage(name);
		}
		if (!go)
		{
			Debug.LogError("UiManager: no page " + name);
			return null;
		}
		page = go.GetComponent<UiPage>();
		if (!page)
		{
			Debug.LogError("UiManager: " + name + " holds no UiPage");
			UnityEngine.Object.Destroy(go);
			return null;
		}
		if (isStatic)
		{
			page.SetStatic(true);
			UnityEngine.Object.DontDestroyOnLoad(go);
		}
		RegisterPage(name, page);
		return page;
	}

	private void RegisterPage(string name, UiPage page)
	{
		if (string.IsNullOrEmpty(page.GetName()))
			page.SetName(name);
		mPageMap[name] = page;
		if (!mPages.Contains(page))
			mPages.Add(page);
		if (page.GetZOrder() > mTopZOrder && !page.IsAlwaysOnTop())
			mTopZOrder = page.GetZOrder();
		if (!page.HasStarted())
			page.Start();
	}

	/// <summary>Registers the pages the new scene already holds.</summary>
	public virtual void LoadUiPageOnLoadScene()
	{
		UnityEngine.Object[] list = UnityEngine.Object.FindObjectsOfType(typeof(UiPage));
		if (list == null)
			return;
		for (int i = 0; i < list.Length; i++)
		{
			UiPage page = list[i] as UiPage;
			if (page && !mPages.Contains(page))
				RegisterPage(page.gameObject.name, page);
		}
	}

	/// <summary>After a scene is destroyed only the static pages are kept.</summary>
	public virtual void OnDestroyScene()
	{
		for (int i = mPages.Count - 1; i >= 0; i--)
		{
			if (!mPages[i] || !mPages[i].IsStatic())
				ForgetPage(mPages[i]);
		}
		mHitPage = null;
		mHoverCtrl = null;
	}

	public virtual void OnDestroyPage(UiPage page)
	{
		ForgetPage(page);
	}

	private void ForgetPage(UiPage page)
	{
		mPages.Remove(page);
		List<string> keys = new List<string>();
		foreach (KeyValuePair<string, UiPage> kv in mPageMap)
			if ((object)kv.Value == (object)page || !kv.Value)
				keys.Add(kv.Key);
		for (int i = 0; i < keys.Count; i++)
			mPageMap.Remove(keys[i]);
		mModalList.Remove(page);
		if ((object)mFocusPage == (object)page) mFocusPage = null;
		if ((object)mCapturePage == (object)page) mCapturePage = null;
		if ((object)mCurMenu == (object)page) mCurMenu = null;
		if ((object)mCurTips == (object)page) mCurTips = null;
		if ((object)mHitPage == (object)page) mHitPage = null;
		if (mCaptureCtrl != null && (object)mCaptureCtrl.GetParentPage() == (object)page) mCaptureCtrl = null;
		if (mSelectCtrl != null && (object)mSelectCtrl.GetParentPage() == (object)page) mSelectCtrl = null;
		if (mHoverCtrl != null && (object)mHoverCtrl.GetParentPage() == (object)page) mHoverCtrl = null;
	}

	/// <summary>Called by UiPage.Hide, also for a page already hidden.</summary>
	public virtual void ClosePage(UiPage page)
	{
		if ((object)mCurMenu == (object)page) mCurMenu = null;
		if ((object)mCurTips == (object)page) mCurTips = null;
		if (mCaptureCtrl != null && (object)mCaptureCtrl.GetParentPage() == (object)page) mCaptureCtrl = null;
		if (mHoverCtrl != null && (object)mHoverCtrl.GetParentPage() == (object)page) mHoverCtrl = null;
	}

	public static bool CanPageBringToTop(UiPage page)
	{
		return page != null && G.UiMgr != null;
	}

	/// <summary>
	/// Gives the page the highest ZOrder (always-on-top pages stay above the rest), then lifts the
	/// modal pages above it again, so a page shown under a modal dialog stays under it. A menu shown
	/// becomes the current menu and captures the pointer, so a press outside it closes it.
	/// </summary>
	public virtual void BringUiPageTop(UiPage page)
	{
		if (page == null)
			return;
		RaiseZOrder(page);
		if (!mModalList.Contains(page))
			for (int i = 0; i < mModalList.Count; i++)
				if (mModalList[i])
					RaiseZOrder(mModalList[i]);
		UiMenu menu = page as UiMenu;
		if (menu != null)
		{
			if (mCurMenu && (object)mCurMenu != (object)menu)
				mCurMenu.Hide();
			mCurMenu = menu;
			SetCapturePage(menu, mMousePos, EUM_MouseButton.Left);
		}
	}

	private void RaiseZOrder(UiPage page)
	{
		mTopZOrder++;
		page.SetZOrder(page.IsAlwaysOnTop() ? ALWAYS_ON_TOP_ZORDER + mTopZOrder : mTopZOrder);
	}

	/// <summary>Hides the visible auto-close pages (popups), as a main page shows.</summary>
	public virtual void AutoClose()
	{
		List<UiPage> list = new List<UiPage>(mPages);
		for (int i = 0; i < list.Count; i++)
			if (list[i] && list[i].IsVisible() && list[i].IsAutoClose())
				list[i].Hide();
	}

	/// <summary>The live pages, the highest ZOrder first; pages of equal ZOrder keep their order.</summary>
	private List<UiPage> SortedPages()
	{
		List<UiPage> list = new List<UiPage>();
		for (int i = 0; i < mPages.Count; i++)
			if (mPages[i])
				list.Add(mPages[i]);
		for (int i = 1; i < list.Count; i++)
		{
			UiPage p = list[i];
			int j = i - 1;
			while (j >= 0 && list[j].GetZOrder() < p.GetZOrder())
			{
				list[j + 1] = list[j];
				j--;
			}
			list[j + 1] = p;
		}
		return list;
	}
	#endregion

	#region modal, message dialog, menu, tips
	public virtual void OpenModal(UiPage page)
	{
		mModalList.Remove(page);
		mModalList.Add(page);
	}

	public virtual void CloseModal(UiPage page)
	{
		mModalList.Remove(page);
	}

	public virtual bool IsModaling()
	{
		return GetTopModal() != null;
	}

	private UiPage GetTopModal()
	{
		for (int i = mModalList.Count - 1; i >= 0; i--)
		{
			if (mModalList[i] && mModalList[i].IsVisible())
				return mModalList[i];
		}
		return null;
	}

	/// <summary>True when a modal page is up and this page is neither it nor above it.</summary>
	private bool IsBehindModal(UiPage page)
	{
		UiPage modal = GetTopModal();
		return modal != null && (object)modal != (object)page && page.GetZOrder() <= modal.GetZOrder();
	}

	/// <summary>A message dialog is made for one message: closing it destroys it.</summary>
	public virtual void CloseMsgDlg(UipMsgDialog dlg)
	{
		if (dlg == null)
			return;
		dlg.CloseModal();
		ForgetPage(dlg);
		UnityEngine.Object.Destroy(dlg.gameObject);
	}

	public virtual UiMenu GetCurMenu()
	{
		return mCurMenu;
	}

	public virtual void HideMenu()
	{
		UiMenu menu = mCurMenu;
		mCurMenu = null;
		if (menu)
			menu.Hide();
	}

	public virtual void ShowTips(UiTipsInfo tipsInfo)
	{
		UiTips tips = GetUiPage(TIPS_PAGE) as UiTips;
		if (tips == null)
			return;
		tips.SetContain(tipsInfo);
		tips.Show();
		mCurTips = tips;
	}

	public virtual void HideTips()
	{
		UiTips tips = mCurTips;
		mCurTips = null;
		if (tips)
			tips.Hide();
	}
	#endregion

	#region focus and capture
	public virtual UiPage GetFocusPage() { return mFocusPage; }
	public virtual void SetFocusPage(UiPage page) { mFocusPage = page; }
	public virtual void LostFocusPage() { mFocusPage = null; }

	public virtual void SetCapturePage(UiPage page, Vector2 pos, EUM_MouseButton button)
	{
		mCapturePage = page;
		mCapturePageBtn = button;
	}

	public virtual UiPage GetCapturePage() { return mCapturePage; }
	public virtual EUM_MouseButton GetCapturePage_Btn() { return mCapturePageBtn; }
	public virtual void ReleaseCapturePage() { mCapturePage = null; }

	public virtual void SetCaptureCtrl(UiControl ctrl) { mCaptureCtrl = ctrl; }
	public virtual UiControl GetCaptureCtrl() { return mCaptureCtrl; }
	public virtual void ReleaseCaptureCtrl() { mCaptureCtrl = null; }

	public virtual void SetSelectCtrl(UiControl ctrl) { mSelectCtrl = ctrl; }
	public virtual UiControl GetSelectCtrl() { return mSelectCtrl; }

	/// <summary>Names the GUI control holding the keyboard focus; null for none.</summary>
	public virtual void SetCtrlFocus(string name) { mCtrlFocus = name; }

	/// <summary>Pointer movement since the last frame, in GUI points.</summary>
	public virtual Vector2 GetMouseDelta() { return mMouseDelta; }

	public static string GenerateCtrlID()
	{
		mCtrlIdSeed++;
		return "UiCtrl_" + mCtrlIdSeed;
	}
	#endregion

	#region skin, textures, scale
	public virtual GUISkin GetSkin() { return mSkin; }
	public virtual Font GetSkinFont() { return mSkin != null ? mSkin.font : null; }
	public virtual Texture2D GetBlackTexture() { return mBlackTexture; }
	public virtual Texture2D GetABlackTexture() { return mABlackTexture; }
	public virtual Texture2D GetBlankTexture() { return mBlankTexture; }
	public virtual Texture2D GetSkinCheckBoxNormalBg() { return mCheckBoxNormalBg; }
	public virtual Texture2D GetSkinCheckBoxCheckBg() { return mCheckBoxCheckBg; }
	public virtual UiGuiState GetGuiState() { return mGuiState; }

	public virtual void UseSkin()
	{
		if (mSkin != null)
			GUI.skin = mSkin;
	}

	/// <summary>
	/// Works out the matrix from the 800x480 layout to the screen, and starts the pass unscaled;
	/// pages that scale with the resolution set GetResolutionMat themselves.
	/// </summary>
	public virtual void SetupScaleMatrix()
	{
		mResolutionMat = Matrix4x4.Scale(new Vector3((float)Screen.width / GameParam.DEFAULT_UI_WIDTH, (float)Screen.height / GameParam.DEFAULT_UI_HEIGHT, 1f));
		GUI.matrix = Matrix4x4.identity;
	}

	public virtual Matrix4x4 GetResolutionMat()
	{
		return mResolutionMat;
	}

	/// <summary>Screen pixels (y up) to GUI points (y down).</summary>
	public static Vector2 ScreenToGUIPoint(Vector2 screenPos)
	{
		return new Vector2(screenPos.x, (float)Screen.height - screenPos.y);
	}

	/// <summary>Scales what follows about the screen centre; a zero axis stays unscaled.</summary>
	public virtual void BeginScale(UiScale scale)
	{
		UiScaleSetup.PushState();
		Vector2 s = new Vector2(scale.IsScaleWidthVaild() ? scale.GetWidth() : 1f, scale.IsScaleHeigthVaild() ? scale.GetHeight() : 1f);
		UiRender.ScaleAroundPivot(s, new Vector2(GameParam.DEFAULT_UI_WIDTH / 2f, GameParam.DEFAULT_UI_HEIGHT / 2f));
	}

	public virtual void EndScale()
	{
		UiScaleSetup.PopState();
	}

	/// <summary>Each page's GUI pass runs between these; the GUI colours and matrix are restored after it.</summary>
	public virtual void BeginOnGUI()
	{
		UiRender.PushState();
	}

	public virtual void EndOnGUI()
	{
		UiRender.PopState();
	}
	#endregion

	#region input and frame
	/// <summary>
	/// Decides whether a page sits out this GUI event. Layout and repaint always pass (a page behind
	/// the modal page draws with mRenderBackModal set); input events skip pages behind the modal
	/// page, pages whose animation blocks input, and, for mouse-down and mouse-up, every page but the
	/// one under the pointer.
	/// </summary>
	public virtual bool IsSkipEvent(UiPage page, UiRenderState renderState)
	{
		renderState.mRenderBackModal = IsBehindModal(page);
		EventType type = renderState.GetCurEvent();
		if (type == EventType.Repaint || type == EventType.Layout)
			return false;
		if (renderState.mRenderBackModal || page.IsAnimSkipOp())
			return true;
		if (type == EventType.MouseDown || type == EventType.MouseUp)
			return (object)page != (object)GetEventPage(type);
		return false;
	}

	public virtual bool IsSkipEventModal(UiPage page, UiRenderState renderState)
	{
		return IsSkipEvent(page, renderState);
	}

	private UiPage GetEventPage(EventType type)
	{
		if (type == EventType.MouseUp && mCaptureCtrl != null && mCaptureCtrl.GetParentPage())
			return mCaptureCtrl.GetParentPage();
		return mHitPage;
	}

	/// <summary>The top page taking the pointer at this GUI point, or null.</summary>
	private UiPage GetPageAt(Vector2 point)
	{
		List<UiPage> list = SortedPages();
		for (int i = 0; i < list.Count; i++)
		{
			UiPage page = list[i];
			if (!page.HasStarted() || !page.IsVisible() || IsBehindModal(page))
				continue;
			if (page.GetPointTopCtrl(point) != null || (page.IsMask() && page.PointOnThis(point)))
				return page;
		}
		return null;
	}

	private static bool IsPointerDown()
	{
		if (Input.touchCount > 0)
		{
			TouchPhase phase = Input.GetTouch(0).phase;
			return phase != TouchPhase.Ended && phase != TouchPhase.Canceled;
		}
		return Input.GetMouseButton(0);
	}

	/// <summary>
	/// Each frame: finds the page and control under the pointer (first touch, else the mouse), tells
	/// controls of enter, leave and move, releases a control capture left after the pointer has been
	/// up a whole frame (through the control's OnMouseButtonUp), then updates every page.
	/// </summary>
	public virtual void Update(float deltaTime)
	{
		Vector2 screenPos = Input.touchCount > 0 ? Input.GetTouch(0).position : new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		Vector2 pos = ScreenToGUIPoint(screenPos);
		mMouseDelta = pos - mMousePos;
		mMousePos = pos;
		if (!mCapturePage)
			mCapturePage = null;

		mHitPage = GetPageAt(pos);
		UiControl ctrl = mHitPage ? mHitPage.GetPointTopCtrl(pos) : null;
		if (ctrl != mHoverCtrl)
		{
			if (mHoverCtrl != null)
				mHoverCtrl.UiEvent_MouseLeave();
			mHoverCtrl = ctrl;
			if (ctrl != null)
				ctrl.UiEvent_MouseEnter();
		}
		if (mMouseDelta.x != 0f || mMouseDelta.y != 0f)
		{
			if (mHitPage)
				mHitPage.UiEvent_MouseMove(pos);
			if (ctrl != null)
				ctrl.UiEvent_MouseMove(pos);
		}

		bool down = IsPointerDown();
		if (!down && !mLastPointerDown && mCaptureCtrl != null)
		{
			UiControl captured = mCaptureCtrl;
			mCaptureCtrl = null;
			captured.OnMouseButtonUp(EUM_MouseButton.Left, pos);
		}
		mLastPointerDown = down;

		List<UiPage> list = new List<UiPage>(mPages);
		for (int i = 0; i < list.Count; i++)
			if (list[i])
				list[i].DoUpdate(deltaTime);
	}

	/// <summary>
	/// Called once per GUI event by the core object. Hands mouse-down and mouse-up to the page
	/// holding the capture (a menu closes on a press outside it), else to the page under the
	/// pointer, and a mouse-down to the control under it.
	/// </summary>
	public virtual void OnGUI()
	{
		Event e = Event.current;
		if (e == null || (e.type != EventType.MouseDown && e.type != EventType.MouseUp))
			return;
		UiPage page = mCapturePage ? mCapturePage : mHitPage;
		if (e.type == EventType.MouseDown)
		{
			if (page)
				page.UiEvent_MouseDown(e.button);
			if (mHoverCtrl != null && mHitPage && !IsBehindModal(mHitPage))
				mHoverCtrl.OnMouseButtonDown((EUM_MouseButton)e.button, mMousePos);
		}
		else if (page)
		{
			page.UiEvent_MouseUp(e.button);
		}
	}

	public virtual void OnProcessPause()
	{
		List<UiPage> list = new List<UiPage>(mPages);
		for (int i = 0; i < list.Count; i++)
			if (list[i])
				list[i].OnProcessPause();
	}

	public virtual void OnProcessResume()
	{
		List<UiPage> list = new List<UiPage>(mPages);
		for (int i = 0; i < list.Count; i++)
			if (list[i])
				list[i].OnProcessResume();
	}
	#endregion

	public virtual void Main() {}
}
