/*
 * Shows a scrollable view onto content of size _ContainSize, keeping the scroll position in
 * _ViewOffset and drawing the content shifted by it. Init runs PlaceScrollBar, which creates,
 * positions or deletes a UiScrollBar for each axis depending on the show type and on whether the
 * content fits. The line, page and end scroll methods all go through DoScroll, which works out a
 * new offset along one axis and hands it to SetScrollOffset. Both SetScrollOffset and
 * SetContainSize clamp the offset with AdjustScrollOffset to the range zero to content size minus
 * client size, then copy it to any visible bar. Subclasses draw the content by overriding
 * DrawContain.
 */
using System;
using UnityEngine;

[Serializable]
public class UiScrollCtrl : UiControl
{
    [Serializable]
    public enum EScrollType
    {
        Vert,
        Horz
    }

    [Serializable]
    public enum EScrollCode
    {
        TopOrLeft,   //SB_LEFT, SB_TOP 
        BottomOrRight,   //SB_RIGHT , SB_BOTTOM 
        LineUpOrLeft,    //SB_LINELEFT, SB_LINEUP 
        LineDownOrRight,   //SB_LINERIGHT, SB_LINEDOWN 
        PageUpOrLeft,  //SB_PAGELEFT , SB_PAGEUP 
        PageDownOrRight    //SB_PAGERIGHT, SB_PAGEDOWN 
    }

    [Serializable]
    public enum EShowType
    {
        None,
        Vertical,
        Horizontal,
        Both
    }

    //////////////////////////////////////////////////////
    public UiSize _ContainSize;
    public EShowType _ScrollBarShowType = EShowType.Both;
    public bool _AlwaysShowVerticalBar = false;
    public bool _AlwaysShowHorizontalBar = false;
    public UiScrollBarPrefab _VerticalBarPrefab = null;
    public UiScrollBarPrefab _HorizontalBarPrefab = null;
    //////////////////////////////////////////////////////

    UiRect _ClientRect = new UiRect();

    UiScrollBar _VerticalScroll = null;
    UiScrollBar _HorizontalScroll = null;

    /// <summary>
    /// Scroll position in content coordinates; after clamping, x runs from 0 to content width minus
    /// client width, and y likewise.
    /// </summary>
    UiOffset _ViewOffset;

    /// <summary>
    /// Step sizes for one line and one page on each axis. While a size is 0, the matching scroll
    /// call leaves the view where it is, because every branch of DoScroll then yields a change of
    /// 0.
    /// </summary>
    UiSize _SizeLine;

    UiSize _SizePage;

    public UiScrollCtrl()
    {
        if (_ViewOffset == null) _ViewOffset = new UiOffset(0, 0);
        if (_SizeLine == null) _SizeLine = new UiSize(0, 0);
        if (_SizePage == null) _SizePage = new UiSize(0, 0);
    }

    
    /// <summary>
    /// Sizes, rect, offset and both bars are copied into new objects; the bar prefabs are shared by
    /// reference.
    /// </summary>
    public UiScrollCtrl(UiScrollCtrl other) : base(other)
    {
        _ContainSize = new UiSize(other._ContainSize);
        _ScrollBarShowType = other._ScrollBarShowType;
        _AlwaysShowVerticalBar = other._AlwaysShowVerticalBar;
        _AlwaysShowHorizontalBar = other._AlwaysShowHorizontalBar;
        _VerticalBarPrefab = other._VerticalBarPrefab;
        _HorizontalBarPrefab = other._HorizontalBarPrefab;

        _ClientRect = new UiRect(other._ClientRect);

        _VerticalScroll = other._VerticalScroll == null ? null : new UiScrollBar(other._VerticalScroll);
        _HorizontalScroll = other._HorizontalScroll == null ? null : new UiScrollBar(other._HorizontalScroll);

        _ViewOffset = new UiOffset(other._ViewOffset);

        _SizeLine = new UiSize(other._SizeLine);

        _SizePage = new UiSize(other._SizePage);
    }

    public override void CreateChild()
    {

    }
    
    public override void Init()
    {
        PlaceScrollBar();
    }

    protected override void Draw(UiRenderState renderState)
    {
        // As in UiScrollBar.Draw, events other than repaint, mouse and Ignore skip drawing.
        EventType evt = Event.current.type;
        if (evt != EventType.Repaint && evt != EventType.MouseDown && evt != EventType.MouseUp
            && evt != EventType.MouseDrag && evt != EventType.Ignore)
        {
            return; 
        }

        // The outer group makes the bars and the content group relative to this control.
        GUI.BeginGroup(this.GetRect());

        if (_VerticalScroll != null) _VerticalScroll.Render(renderState);
        if (_HorizontalScroll != null) _HorizontalScroll.Render(renderState);


        UiSize clientSize = this.GetClientSize();
        // The content group starts at minus the offset and ends at the client area's right and
        // bottom edges, so content drawn from (0, 0) appears scrolled and is clipped before the
        // bar area. Example: offset y 40 with client height 200 gives a group from y -40 that is
        // 240 tall, showing content rows 40 to 239.
        GUI.BeginGroup(new Rect((0 - _ViewOffset.x), (0 - _ViewOffset.y), _ViewOffset.x + clientSize.width, _ViewOffset.y + clientSize.height));
        this.DrawContain(renderState);
        GUI.EndGroup();
        
        GUI.EndGroup();
    }
    
    /// <summary>
    /// Hook for subclasses. It runs inside the content group, so content is drawn in content
    /// coordinates with (0, 0) at its top-left.
    /// </summary>
    protected virtual void DrawContain(UiRenderState renderState)
    {

    }

    /// <summary>
    /// The control size minus the thickness of each visible bar; for example, 300 by 200 with a
    /// visible vertical bar 16 wide gives 284 by 200.
    /// </summary>
    protected virtual UiSize GetClientSize()
    {
        UiSize clientSize = new UiSize(this.GetWidth(), this.GetHeight());
        if (_VerticalScroll != null && _VerticalScroll.IsVisible())
            clientSize.width -= _VerticalScroll.GetWidth();

        if (_HorizontalScroll != null && _HorizontalScroll.IsVisible())
            clientSize.height -= _HorizontalScroll.GetHeight();

        return clientSize;
    }

    /// <summary>
    /// Applies the same subtraction to the rect from GetUiRect. DoScroll and ScrollToView use this
    /// form, while AdjustScrollOffset uses GetClientSize.
    /// </summary>
    protected virtual UiRect GetClientRect()
    {
        UiRect clientRect = this.GetUiRect();

        if (_VerticalScroll != null && _VerticalScroll.IsVisible())
            clientRect.width -= _VerticalScroll.GetWidth();

        if (_HorizontalScroll != null && _HorizontalScroll.IsVisible())
            clientRect.height -= _HorizontalScroll.GetHeight();

        return clientRect;
    }

    /// <summary>
    /// A step of 0 asks for a default of max / div, with a floor of 1. A value above max is cut to
    /// max, and any other value is returned unchanged. With div 100, a max of 250 gives 2 and a max
    /// of 50 gives 1.
    /// </summary>
    protected static int CalcLineOrPage(int val, int max, int div)
    {
        if (val == 0)
        {
            val = max / div;
            if (val < 1)
            {
                val = 1;
            }
        }
        else if (val > max)
        {
            val = max;
        }

        return val;
    }

    /// <summary>
    /// Clamps offset in place on each axis and reports whether either coordinate moved. Example:
    /// content height 500 with client height 200 gives a limit of 300, so y 350 becomes 300 and y
    /// -10 becomes 0. When the content is smaller than the client, the limit is negative and any
    /// offset becomes 0.
    /// </summary>
    protected virtual bool AdjustScrollOffset(UiOffset offset)
    {
        int ox = offset.x;
        int oy = offset.y;

        UiSize clientSize = GetClientSize();

        int mx = _ContainSize.GetWidth() - clientSize.GetWidth();
        if (offset.x > mx)
            offset.x = (mx < 0 ? 0 : mx);
        else if (offset.x < 0)
            offset.x = 0;

        int my = _ContainSize.GetHeight() - clientSize.GetHeight();
        if (offset.y > my)
            offset.y = (my < 0 ? 0 : my);
        else if (offset.y < 0)
            offset.y = 0;

        bool bChanged = (offset.x != ox) || (offset.y != oy);

        return bChanged;
    }

    /// <summary>
    /// Computes the target offset along one axis from the values the caller passes, with cxyScroll
    /// as the largest valid offset. Line and page steps stop at 0 or at cxyScroll rather than
    /// overshooting. cxyChange is positive toward the start and negative toward the end, and it is
    /// only tested against 0, so a request that would not move the view makes no call.
    /// </summary>
    protected virtual void DoScroll(EScrollType type, EScrollCode scrollCode, int cxyOffset, int cxySizeContain, int cxySizePage, int cxySizeLine)
    {
        UiRect clientRect = GetClientRect();
        int cxy = ((type == EScrollType.Vert) ? clientRect.height : clientRect.width);

        int cxyScroll = cxySizeContain - cxy;
        // The view does not move when the content is shorter than the client size.
        if (cxyScroll < 0)
        {
            return; 
        }

        int cxyChange = 0;
        switch (scrollCode)
        {
            case EScrollCode.TopOrLeft:
                cxyChange = cxyOffset;
                cxyOffset = 0;
                break;
            case EScrollCode.BottomOrRight:
                cxyChange = cxyOffset - cxyScroll;
                cxyOffset = cxyScroll;
                break;
            case EScrollCode.LineUpOrLeft:
                if (cxyOffset >= cxySizeLine)
                {
                    cxyChange = cxySizeLine;
                    cxyOffset = cxyOffset - cxySizeLine;
                }
                else
                {
                    cxyChange = cxyOffset;
                    cxyOffset = 0;
                }
                break;
            case EScrollCode.LineDownOrRight:
                if (cxyOffset < cxyScroll - cxySizeLine)
                {
                    cxyChange = 0 - cxySizeLine;
                    cxyOffset = cxyOffset + cxySizeLine;
                }
                else
                {
                    cxyChange = cxyOffset - cxyScroll;
                    cxyOffset = cxyScroll;
                }
                break;
            case EScrollCode.PageUpOrLeft:
                if (cxyOffset >= cxySizePage)
                {
                    cxyChange = cxySizePage;
                    cxyOffset = cxyOffset - cxySizePage;
                }
                else
                {
                    cxyChange = cxyOffset;
                    cxyOffset = 0;
                }
                break;
            case EScrollCode.PageDownOrRight:
                if (cxyOffset < cxyScroll - cxySizePage)
                {
                    cxyChange = 0 - cxySizePage;
                    cxyOffset = cxyOffset + cxySizePage;
                }
                else
                {
                    cxyChange = cxyOffset - cxyScroll;
                    cxyOffset = cxyScroll;
                }
                break;
        }

        // Only the scrolled axis takes the new value; the other keeps its current offset, and
        // SetScrollOffset clamps both again.
        if (cxyChange != 0)
        {
            if (type == EScrollType.Vert)
                this.SetScrollOffset(_ViewOffset.x, cxyOffset);
            else
                this.SetScrollOffset(cxyOffset, _ViewOffset.y);
        }
    }
    
    /// <summary>
    /// Does nothing if the bar already exists. UiScrollBar.Init and MoveSize read the type and
    /// prefab, so both are set as soon as the bar is made.
    /// </summary>
    protected virtual void CreateVerticalBar()
    {
        if (_VerticalScroll != null)
            return;

        _VerticalScroll = new UiScrollBar();
        _VerticalScroll._ScrollType = UiScrollBar.EType.Vertical;
        _VerticalScroll._ScrollBarPrefab = _VerticalBarPrefab;
        _VerticalScroll.Startup(GetParentPage());
        this.AddChild(_VerticalScroll);
    }

    /// <summary>
    /// Expects the bar to exist; PlaceScrollBar checks for null first. Clearing the field lets
    /// CreateVerticalBar build a fresh bar later.
    /// </summary>
    protected virtual void DeleteVerticalBar()
    {
        _VerticalScroll.Hide();
        this.DeleteChild(_VerticalScroll);
        _VerticalScroll = null;
    }

    /// <summary>
    /// Mirror of CreateVerticalBar for the horizontal axis.
    /// </summary>
    protected virtual void CreateHorizontalBar()
    {
        if (_HorizontalScroll != null)
            return;

        _HorizontalScroll = new UiScrollBar();
        _HorizontalScroll._ScrollType = UiScrollBar.EType.Horizontal;
        _HorizontalScroll._ScrollBarPrefab = _HorizontalBarPrefab;
        _HorizontalScroll.Startup(GetParentPage());
        this.AddChild(_HorizontalScroll);
    }

    protected virtual void DeleteHorizontalBar()
    {
        _HorizontalScroll.Hide();
        this.DeleteChild(_HorizontalScroll);
        _HorizontalScroll = null;
    }

    /// <summary>
    /// Decides per axis whether a bar is wanted. EShowType limits which axes may have one, and an
    /// always-show flag forces it. Otherwise a bar is dropped when the content fits the full
    /// control size at offset 0, for example content height 180 in a control 200 high; a positive
    /// offset keeps the bar. Wanted bars are created if absent and stretched along the right or
    /// bottom edge, and unwanted ones are deleted.
    /// </summary>
    protected virtual void PlaceScrollBar()
    {
        bool bCreateVert = false;
        bool bCreateHorz = false;

        if (_ScrollBarShowType == EShowType.None)
        {
            bCreateVert = false;
            bCreateHorz = false;
        }
        else if (_ScrollBarShowType == EShowType.Vertical)
        {
            bCreateHorz = false;
            bCreateVert = true;
            if (!_AlwaysShowVerticalBar)
            {
                if (_ViewOffset.y < 0)
                {
                    // For a negative offset, its magnitude is added to the content extent before
                    // the comparison.
                    if (0 - _ViewOffset.y + _ContainSize.height <= this.GetHeight())
                        bCreateVert = false;
                }
                else if (_ViewOffset.y == 0 && _ContainSize.height <= this.GetHeight())
                    bCreateVert = false;
            }
        }
        else if (_ScrollBarShowType == EShowType.Horizontal)
        {
            bCreateVert = false;
            bCreateHorz = true;
            if (!_AlwaysShowHorizontalBar)
            {
                if (_ViewOffset.x < 0)
                {
                    if (0 - _ViewOffset.x + _ContainSize.width <= this.GetWidth())
                        bCreateHorz = false;
                }
                else if (_ViewOffset.x == 0 && _ContainSize.width <= this.GetWidth())
                    bCreateHorz = false;
            }
        }
        else if (_ScrollBarShowType == EShowType.Both)
        {
            bCreateVert = true;
            if (!_AlwaysShowVerticalBar)
            {
                if (_ViewOffset.y < 0)
                {
                    if (0 - _ViewOffset.y + _ContainSize.height <= this.GetHeight())
                        bCreateVert = false;
                }
                else if (_ViewOffset.y == 0 && _ContainSize.height <= this.GetHeight())
                    bCreateVert = false;
            }

            bCreateHorz = true;
            if (!_AlwaysShowHorizontalBar)
            {
                if (_ViewOffset.x < 0)
                {
                    if (0 - _ViewOffset.x + _ContainSize.width <= this.GetWidth())
                        bCreateHorz = false;
                }
                else if (_ViewOffset.x == 0 && _ContainSize.width <= this.GetWidth())
                    bCreateHorz = false;
            }
        }

        if (!bCreateVert)
        {
            if (_VerticalScroll != null)
                DeleteVerticalBar();
        }
        else
        {
            CreateVerticalBar();

            // The vertical bar sits flush with the right edge and spans the full height; the width
            // argument is -1 because MoveSize ignores it for a vertical bar.
            _VerticalScroll.MoveSize(this.GetWidth() - _VerticalScroll.GetWidth(), 0, -1, this.GetHeight());
            _VerticalScroll.Show();
        }

        if (!bCreateHorz)
        {
            if (_HorizontalScroll != null)
                DeleteHorizontalBar();
        }
        else
        {
            CreateHorizontalBar();

            // The horizontal bar sits flush with the bottom edge across the full width; the height
            // argument is ignored.
            _HorizontalScroll.MoveSize(0, this.GetHeight() - _HorizontalScroll.GetHeight(), this.GetWidth(), -1);
            _HorizontalScroll.Show();
        }
    }

    ////////////////////////////////////////////////////////////////


    public virtual void SetScrollLine(int cxLine, int cyLine)
    {
        // Zero picks 1% of the control's width or height, at least 1, and a larger value is cut to
        // that dimension. SetContainSize calls this with zeros.
        _SizeLine.width = CalcLineOrPage(cxLine, this.GetWidth(), 100);
        _SizeLine.height = CalcLineOrPage(cyLine, this.GetHeight(), 100);
    }

    public virtual void SetScrollPage(int cxPage, int cyPage)
    {
        // Page sizes follow the same rule, so passing 0 gives the same 1% default as for a line.
        _SizePage.width = CalcLineOrPage(cxPage, this.GetWidth(), 100);
        _SizePage.height = CalcLineOrPage(cyPage, this.GetHeight(), 100);

    }

    /// <summary>
    /// The requested offset is clamped before it is stored, so _ViewOffset stays in range; only
    /// visible bars get the new position.
    /// </summary>
    public virtual void SetScrollOffset(int x, int y)
    {
        UiOffset offset = new UiOffset(x, y);
        this.AdjustScrollOffset(offset);


        this._ViewOffset = offset;
        if (_HorizontalScroll != null && _HorizontalScroll.IsVisible()) _HorizontalScroll.SetPos(_ViewOffset.x);
        if (_VerticalScroll != null && _VerticalScroll.IsVisible()) _VerticalScroll.SetPos(_ViewOffset.y);
    }

    /// <summary>
    /// The size is stored first so the current offset can be clamped against it, and the bar ranges
    /// then use the clamped offset. Each visible bar gets a range from 0 to size minus one, so
    /// content height 500 gives a maximum of 499, and its page is the client extent. Line and page
    /// sizes are reset to their defaults afterwards.
    /// </summary>
    public virtual void SetContainSize(int cx, int cy)
    {
        _ContainSize.width = cx;
        _ContainSize.height = cy;

        UiOffset newOffset = new UiOffset(_ViewOffset);
        AdjustScrollOffset(newOffset);


        _ViewOffset = newOffset;

        UiRect clientRect = GetClientRect();

        if (_HorizontalScroll != null && _HorizontalScroll.IsVisible())
        {
            _HorizontalScroll.SetMin(0);
            _HorizontalScroll.SetMax(_ContainSize.width - 1);
            _HorizontalScroll.SetPage(clientRect.width);
            _HorizontalScroll.SetPos(_ViewOffset.x);
        }

        if (_VerticalScroll != null && _VerticalScroll.IsVisible())
        {
            _VerticalScroll.SetMin(0);
            _VerticalScroll.SetMax(_ContainSize.height - 1);
            _VerticalScroll.SetPage(clientRect.height);
            _VerticalScroll.SetPos(_ViewOffset.y);
        }

        this.SetScrollLine(0, 0);
        this.SetScrollPage(0, 0);
    }

    /// <summary>
    /// Each vertical wrapper passes the current y offset, content height, and vertical page and
    /// line sizes to DoScroll; the horizontal wrappers below do the same with the x and width
    /// values.
    /// </summary>
    public virtual void ScrollLineDown()
    {
        this.DoScroll(EScrollType.Vert, EScrollCode.LineDownOrRight,
            _ViewOffset.y, _ContainSize.height, _SizePage.height, _SizeLine.height);
    }

    public virtual void ScrollLineUp()
    {
        this.DoScroll(EScrollType.Vert, EScrollCode.LineUpOrLeft,
            _ViewOffset.y, _ContainSize.height, _SizePage.height, _SizeLine.height);
    }

    public virtual void ScrollPageDown()
    {
        this.DoScroll(EScrollType.Vert, EScrollCode.PageDownOrRight,
            _ViewOffset.y, _ContainSize.height, _SizePage.height, _SizeLine.height);
    }

    public virtual void ScrollPageUp()
    {
        this.DoScroll(EScrollType.Vert, EScrollCode.PageUpOrLeft,
            _ViewOffset.y, _ContainSize.height, _SizePage.height, _SizeLine.height);
    }

    public virtual void ScrollTop()
    {
        this.DoScroll(EScrollType.Vert, EScrollCode.TopOrLeft,
            _ViewOffset.y, _ContainSize.height, _SizePage.height, _SizeLine.height);
    }

    public virtual void ScrollBottom()
    {
        this.DoScroll(EScrollType.Vert, EScrollCode.BottomOrRight,
            _ViewOffset.y, _ContainSize.height, _SizePage.height, _SizeLine.height);
    }

    public virtual void ScrollLineRight()
    {
        this.DoScroll(EScrollType.Horz, EScrollCode.LineDownOrRight,
            _ViewOffset.x, _ContainSize.width, _SizePage.width, _SizeLine.width);
    }

    public virtual void ScrollLineLeft()
    {
        this.DoScroll(EScrollType.Horz, EScrollCode.LineUpOrLeft,
            _ViewOffset.x, _ContainSize.width, _SizePage.width, _SizeLine.width);
    }

    public virtual void ScrollPageRight()
    {
        this.DoScroll(EScrollType.Horz, EScrollCode.PageDownOrRight,
            _ViewOffset.x, _ContainSize.width, _SizePage.width, _SizeLine.width);
    }

    public virtual void ScrollPageLeft()
    {
        this.DoScroll(EScrollType.Horz, EScrollCode.PageUpOrLeft,
            _ViewOffset.x, _ContainSize.width, _SizePage.width, _SizeLine.width);
    }

    public virtual void ScrollLeft()
    {
        this.DoScroll(EScrollType.Horz, EScrollCode.TopOrLeft,
            _ViewOffset.x, _ContainSize.width, _SizePage.width, _SizeLine.width);
    }

    public virtual void ScrollRight()
    {
        this.DoScroll(EScrollType.Horz, EScrollCode.BottomOrRight,
            _ViewOffset.x, _ContainSize.width, _SizePage.width, _SizeLine.width);
    }

    public virtual void ScrollToView(UiOffset pt)
    {
        UiRect rect = new UiRect(pt.x, pt.y, pt.x, pt.y);
        this.ScrollToView(rect);
    }

    /// <summary>
    /// Scrolls only as far as needed to bring the rect into view. If the rect is larger than the
    /// view, its left or top edge wins. For example, offset y 0, client height 100 and rect bottom
    /// 150 give y 50.
    /// </summary>
    public virtual void ScrollToView(UiRect rect)
    {
        UiRect clientRect = this.GetClientRect();

        int x = _ViewOffset.x;
        if (rect.x < _ViewOffset.x)
        {
            x = rect.x;
        }
        else if (rect.GetRight() > _ViewOffset.x + clientRect.width)
        {
            x = rect.GetRight() - clientRect.width;
        }

        int y = _ViewOffset.y;
        if (rect.GetTop() < _ViewOffset.y)
        {
            y = rect.GetTop();
        }
        else if (rect.GetBottom() > _ViewOffset.y + clientRect.height)
        {
            y = rect.GetBottom() - clientRect.height;
        }


        // SetScrollOffset clamps the result, so a rect near the end of the content cannot push the
        // offset past the last full view.
        this.SetScrollOffset(x, y);
    }
    
    public override void Main()
    {
        
    }
}
