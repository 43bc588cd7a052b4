/*
 * A scrolling control that draws its content shifted by a scroll offset inside a clipped area and
 * draws proportional scroll bars beside it. Draw first shrinks the control's rectangle by each
 * active bar's thickness. It then draws the content through DrawContain, which subclasses
 * override, and works out and draws each thumb. In the same GUI pass it handles mouse input on the
 * bars: a press captures the control through G.UiMgr, a drag on a thumb moves _ScrollPosition, and
 * a release frees the capture. Init should run before use so that prefab bars replace the default
 * ones and the gesture starts listening on the control's rectangle.
 */
using UnityEngine;
using System;

[Serializable]
public class UiTouchScrollView : UiControl {

    [Serializable]
    public enum ECaptureCtrl
    {
        Contain = 0,
        VerticalBar = 1,
        HorizontalBar = 2,
        VerticalBlank = 3,
        HorizontalBlank = 4,
    }

    public readonly float DecelerationRateNormal;

    public readonly float DecelerationRateFast;

    protected int _MoveSensitive;

    protected bool _IsTracking;

    protected bool _IsDecelerating;

    protected bool _IsDragging;

    public float _DecelerationRate;

    public bool _DelaysContentTouches;

    public bool _ShowsHorizontalScrollIndicator;

    public bool _ShowsVerticalScrollIndicator;

    public bool _Bounces;

    public bool _AlwaysBounceHorizontal;

    public bool _AlwaysBounceVertical;

    public UiScrollType _ScrollType;

    public UiTouchScrollBarPrefab _ScrollBarPrefab;

    public UiTouchScrollBar _ScrollbarVertical;

    public UiTouchScrollBar _ScrollbarHorizontal;

    public UiSize _ContentSize;

    /// <summary>
    /// The top-left corner of the visible window within the content, in content pixels. Dragging a
    /// thumb keeps it between 0 and the content size minus the visible size.
    /// </summary>
    protected UiOffset _ScrollPosition;

    protected UiTouchGesture _TouchGesture;

    /// <summary>
    /// Mouse position when a bar was pressed. Drags are measured from this point, not from the
    /// previous frame.
    /// </summary>
    protected Vector2 _CaptureMousePos;

    /// <summary>
    /// Scroll position when a bar was pressed, the base that each drag adds to.
    /// </summary>
    protected Vector2 _CaptureScrollPos;

    /// <summary>
    /// Records which bar part the current capture began on; the drag handler moves the content only
    /// for VerticalBar and HorizontalBar.
    /// </summary>
    protected UiTouchScrollView.ECaptureCtrl _CaptureCtrl;

    public UiTouchScrollView()
    {
        this.DecelerationRateNormal = 0.998f;
        this.DecelerationRateFast = 0.99f;
        this._MoveSensitive = 5;
        this._DecelerationRate = 0.992f;
        this._DelaysContentTouches = true;
        this._ScrollType = UiScrollType.Vertical;
        this._ScrollbarVertical = new UiTouchScrollBar(UiTouchScrollBar.Type.Vertical);
        this._ScrollbarHorizontal = new UiTouchScrollBar(UiTouchScrollBar.Type.Horizontal);
        this._ContentSize = new UiSize();
        this._ScrollPosition = new UiOffset();
        this._TouchGesture = new UiTouchGesture();
    }

    //! 初始化。
    override public void Init()
    {
        // When a prefab is assigned, its bars replace the ones made in the constructor, so their
        // textures and stretch bands are used.
        if (_ScrollBarPrefab)
        {
            this._ScrollbarVertical = this._ScrollBarPrefab.GetVertical();
            this._ScrollbarHorizontal = this._ScrollBarPrefab.GetHorizontal();
        }
        // The gesture listens on the control's rectangle as it is when Init runs.
        this._TouchGesture.StartListen(GetUiRect());
    }

    //! 绘制。
    override protected void Draw(UiRenderState renderState)
    {
        // The visible area starts as the whole control and loses room for a bar on each scrolling
        // axis, even when the content would fit.
        Rect visibleRect = GetRect();
        UiScrollType scrollType = this._ScrollType;

		if (scrollType == UiScrollType.Vertical)
		{
			// The bar's thickness is taken from the visible area's width, leaving a strip on the
			// right where the vertical bar is drawn.
			visibleRect.width -= (float)this._ScrollbarVertical.GetWidth();
		}
		else if (scrollType == UiScrollType.Horizontal)
		{
			visibleRect.height -= (float)this._ScrollbarHorizontal.GetHeight();
		}
		else if (scrollType == UiScrollType.Both)
		{
			visibleRect.width -= (float)this._ScrollbarVertical.GetWidth();
			visibleRect.height -= (float)this._ScrollbarHorizontal.GetHeight();
		}
        
        GUI.BeginGroup(visibleRect);
		// The inner group is shifted by minus the scroll position, so when scrolled 200 down,
		// content point (0, 200) appears at the top of the view. The outer group clips the content
		// to the visible area.
		GUI.BeginGroup(new Rect((float)(0 - this._ScrollPosition.x), (float)(0 - this._ScrollPosition.y), (float)this._ContentSize.width, (float)this._ContentSize.height));
		this.DrawContain(renderState);
		GUI.EndGroup();
		GUI.EndGroup();
        bool hasVerticalBar = false;
        bool hasHorizontalBar = false;
        Rect verticalThumbRect = default(Rect);
        Rect horizontalThumbRect = default(Rect);
        Rect verticalBarRect = default(Rect);
        Rect horizontalBarRect = default(Rect);
        float verticalRatio = 0f;
        float horizontalRatio = 0f;
        int verticalThumbLength = 0;
        int horizontalThumbLength = 0;
        int horizontalThumbPos = 0;
        int verticalThumbPos = 0;
        if (this._ScrollType == UiScrollType.Vertical)
        {
            // A bar is drawn only when the content is taller than the visible area. Otherwise the
            // has flags stay false and presses are not captured.
            if (visibleRect.height < (float)this._ContentSize.height)
            {
                // For example, a visible height of 200 and content of 800 give a ratio of 0.25 and
                // a thumb length of 50, and a scroll y of 400 puts the thumb at 100.
                verticalRatio = visibleRect.height / (float)this._ContentSize.height;
                verticalThumbLength = (int)(verticalRatio * visibleRect.height);
                verticalThumbPos = (int)((float)this._ScrollPosition.y * verticalRatio);
                // A thumb that would run past the end of the track is shortened. If even the bar's
                // fixed ends no longer fit, the length becomes 0 and the thumb is pinned to the
                // bottom, where a sliced bar draws just its two ends.
                if (verticalThumbLength + verticalThumbPos > visibleRect.height)
                {
                    if (verticalThumbPos + this._ScrollbarVertical.GetHeight() > visibleRect.height)
                    {
                        verticalThumbLength = 0;
                        verticalThumbPos = (int)(visibleRect.height - (float)this._ScrollbarVertical.GetHeight());
                    }
                    else
                    {
                        verticalThumbLength = (int)(visibleRect.height - (float)verticalThumbPos);
                    }
                }
                hasVerticalBar = true;
                // The bar sits just right of the visible area, and the rectangle Draw returns
                // becomes the thumb's hit area below.
                verticalThumbRect = this._ScrollbarVertical.Draw((int)(visibleRect.x + visibleRect.width), (int)(visibleRect.y + verticalThumbPos), verticalThumbLength);
                // The full track, used to catch presses that land on the bar outside the thumb.
                verticalBarRect = new Rect(visibleRect.x + visibleRect.width, visibleRect.y, (float)this._ScrollbarVertical.GetWidth(), visibleRect.height);
            }
        }
        else if (this._ScrollType == UiScrollType.Horizontal)
        {
            // The horizontal case is the same calculation on the x axis, with the bar placed under
            // the visible area.
            if (visibleRect.width < (float)this._ContentSize.width)
            {
                horizontalRatio = visibleRect.width / (float)this._ContentSize.width;
                horizontalThumbLength = (int)(horizontalRatio * visibleRect.width);
                horizontalThumbPos = (int)((float)this._ScrollPosition.x * horizontalRatio);
                if (horizontalThumbLength + horizontalThumbPos > visibleRect.width)
                {
                    if (horizontalThumbPos + this._ScrollbarHorizontal.GetWidth() > visibleRect.width)
                    {
                        horizontalThumbLength = 0;
                        horizontalThumbPos = (int)(visibleRect.width - (float)this._ScrollbarHorizontal.GetWidth());
                    }
                    else
                    {
                        horizontalThumbLength = (int)(visibleRect.width - (float)horizontalThumbPos);
                    }
                }
                hasHorizontalBar = true;
                horizontalThumbRect = this._ScrollbarHorizontal.Draw(horizontalThumbPos, (int)(visibleRect.y + visibleRect.height), horizontalThumbLength);
                horizontalBarRect = new Rect(visibleRect.x, visibleRect.y + visibleRect.height, visibleRect.width, (float)this._ScrollbarHorizontal.GetHeight());
            }
        }
        else if (this._ScrollType == UiScrollType.Both)
        {
            // Each axis is checked and drawn on its own, only when the content overflows that
            // axis.
            if (visibleRect.height < (float)this._ContentSize.height)
            {
                verticalRatio = visibleRect.height / (float)this._ContentSize.height;
                verticalThumbLength = (int)(verticalRatio * visibleRect.height);
                verticalThumbPos = (int)((float)this._ScrollPosition.y * verticalRatio);
                if (verticalThumbLength + verticalThumbPos > visibleRect.height)
                {
                    if (verticalThumbPos + this._ScrollbarVertical.GetHeight() > visibleRect.height)
                    {
                        verticalThumbLength = 0;
                        verticalThumbPos = (int)(visibleRect.height - (float)this._ScrollbarVertical.GetHeight());
                    }
                    else
                    {
                        verticalThumbLength = (int)(visibleRect.height - (float)verticalThumbPos);
                    }
                }
                hasVerticalBar = true;
                verticalThumbRect = this._ScrollbarVertical.Draw((int)(visibleRect.x + visibleRect.width), (int)(visibleRect.y + verticalThumbPos), verticalThumbLength);
                verticalBarRect = new Rect(visibleRect.x + visibleRect.width, visibleRect.y, (float)this._ScrollbarVertical.GetWidth(), visibleRect.height);
            }
            if (visibleRect.width < (float)this._ContentSize.width)
            {
                horizontalRatio = visibleRect.width / (float)this._ContentSize.width;
                horizontalThumbLength = (int)(horizontalRatio * visibleRect.width);
                horizontalThumbPos = (int)((float)this._ScrollPosition.x * horizontalRatio);
                if (horizontalThumbLength + horizontalThumbPos > visibleRect.width)
                {
                    if (horizontalThumbPos + this._ScrollbarHorizontal.GetWidth() > visibleRect.width)
                    {
                        horizontalThumbLength = 0;
                        horizontalThumbPos = (int)(visibleRect.width - (float)this._ScrollbarHorizontal.GetWidth());
                    }
                    else
                    {
                        horizontalThumbLength = (int)(visibleRect.width - (float)horizontalThumbPos);
                    }
                }
                hasHorizontalBar = true;
                horizontalThumbRect = this._ScrollbarHorizontal.Draw(horizontalThumbPos, (int)(visibleRect.y + visibleRect.height), horizontalThumbLength);
                horizontalBarRect = new Rect(visibleRect.x, visibleRect.y + visibleRect.height, visibleRect.width, (float)this._ScrollbarHorizontal.GetHeight());
            }
        }
        // Input is handled after drawing, using the rectangles just computed, and the vertical bar
        // is tested before the horizontal one.
        if (Event.current.type == EventType.MouseDown)
        {
            Vector2 mousePos = UiManager.ScreenToGUIPoint(InputManager.GetMousePosition());
            // A press counts only when the thumb rectangle has a height, so an empty Draw result,
            // such as a zero-length thumb with no stretch band, cannot be grabbed.
            if (hasVerticalBar && verticalThumbRect.height > 0f && verticalBarRect.Contains(mousePos))
            {
                this._CaptureMousePos = mousePos;
                this._CaptureScrollPos =  this._ScrollPosition.GetVector();
                if (verticalThumbRect.Contains(mousePos))
                {
                    this._CaptureCtrl = UiTouchScrollView.ECaptureCtrl.VerticalBar;
                }
                else
                {
                    this._CaptureCtrl = UiTouchScrollView.ECaptureCtrl.VerticalBlank;
                }
                // The drag and release branches check this capture, so they act only on the
                // control that took it; Use marks the event as handled.
                G.UiMgr.SetCaptureCtrl(this);
                Debug.Log("Down In the bar");
                Event.current.Use();
            }
            else if (hasHorizontalBar && horizontalThumbRect.width > 0f && horizontalBarRect.Contains(mousePos))
            {
                this._CaptureMousePos = mousePos;
                this._CaptureScrollPos = this._ScrollPosition.GetVector();
                if (horizontalThumbRect.Contains(mousePos))
                {
                    this._CaptureCtrl = UiTouchScrollView.ECaptureCtrl.HorizontalBar;
                }
                else
                {
                    this._CaptureCtrl = UiTouchScrollView.ECaptureCtrl.HorizontalBlank;
                }
                G.UiMgr.SetCaptureCtrl(this);
                Debug.Log("Down In the bar");
                Event.current.Use();
            }
        }
        else if (Event.current.type == EventType.MouseUp)
        {           
            // Only the control holding the capture releases it, and the scroll position stays
            // where the drag left it.
            if (object.Equals(G.UiMgr.GetCaptureCtrl(), this))
            {                
                this._CaptureMousePos = Vector2.zero;
                G.UiMgr.ReleaseCaptureCtrl();
                Event.current.Use();
            }
        }
        else if (Event.current.type == EventType.MouseDrag && object.Equals(G.UiMgr.GetCaptureCtrl(), this))
        {
            if (this._CaptureCtrl == UiTouchScrollView.ECaptureCtrl.VerticalBar)
            {
                if (hasVerticalBar && verticalThumbRect.height > 0f && 0 != verticalRatio)
                {
                    // Mouse travel is divided by the ratio to get content travel, so with a ratio
                    // of 0.25, dragging the thumb 30 pixels scrolls 120.
                    this._ScrollPosition.y = (int)(this._CaptureScrollPos.y + (Event.current.mousePosition.y - this._CaptureMousePos.y) / verticalRatio);
                    // The result is kept between 0 and the content height minus the visible
                    // height, so 800 of content and 200 visible allow 0 to 600.
                    if (this._ScrollPosition.y < 0)
                    {
                        this._ScrollPosition.y = 0;
                    }
                    else if (this._ScrollPosition.y + visibleRect.height > (float)this._ContentSize.height)
                    {
                        this._ScrollPosition.y = (int)(this._ContentSize.height - visibleRect.height);
                    }
                }
            }
            if (this._CaptureCtrl == UiTouchScrollView.ECaptureCtrl.HorizontalBar)
            {
                if (hasHorizontalBar && horizontalThumbRect.width > 0f && 0 != horizontalRatio)
                {
                    // The same division and clamping as the vertical drag, along the x axis.
                    this._ScrollPosition.x = (int)(this._CaptureScrollPos.x + (Event.current.mousePosition.x - this._CaptureMousePos.x) / horizontalRatio);
                    if (this._ScrollPosition.x < 0)
                    {
                        this._ScrollPosition.x = 0;
                    }
                    else if (this._ScrollPosition.x + visibleRect.width > (float)this._ContentSize.width)
                    {
                        this._ScrollPosition.x = (int)(this._ContentSize.width - visibleRect.width);
                    }
                }
            }
        }
    }

    override public void Tick(float deltaTime)
    {
    }

    //! 绘制内容。
    virtual protected void DrawContain(UiRenderState renderState)
    {
        // The default content is one texture stretched over the whole content size; subclasses
        // replace this with their own drawing.
        Texture2D tex = ObjectLoader.LoadTexture2D("UiTexture/Map/Afd");
        GUI.DrawTexture(new Rect(0, 0, this._ContentSize.width, this._ContentSize.height), tex, ScaleMode.StretchToFill);
    }

    //! 点选。
    virtual protected void Click(int x, int y)
    {        
    }
    
    override public void Main()
    {
    }

}
