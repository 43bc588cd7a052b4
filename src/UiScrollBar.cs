/*
 * Builds a scroll bar out of three child buttons: one at the left or top end, one at the right or
 * bottom end, and a drag button, all taking their sizes and textures from the assigned
 * UiScrollBarPrefab. Init creates the buttons and then lays them out along the bar's axis, keeping
 * a track rect between the two end buttons where the drag button starts. MoveSize repeats that
 * layout after a move or resize, so it can only run once Init has created the buttons. The range
 * setters here only store the numbers that UiScrollCtrl feeds from its content size and offset.
 */
using System;
using UnityEngine;

[Serializable]
public class UiScrollBar : UiControl
{
    [Serializable]
    public enum EType
    {
        Vertical,
        Horizontal,
    }

    [Serializable]
    public enum EBtnType
    {
        MoveAndDrag,
        SingleDrag,
    }

    //////////////////////////////////////////////////////
    public EType _ScrollType = EType.Vertical;
    /// <summary>
    /// Range state written by the setters below; UiScrollCtrl fills them with 0, content size minus
    /// one, the visible client extent and the current scroll offset.
    /// </summary>
    public int _MinVal = 0;
    public int _MaxVal = 0;
    public int _CurPos = 0;
    public int _PageSize = 0;
    public UiScrollBarPrefab _ScrollBarPrefab = null;
    public EBtnType _ScrollBarButtonType = EBtnType.MoveAndDrag;
    //////////////////////////////////////////////////////

    UiRect _DragButtonRect = new UiRect();

    /// <summary>
    /// These stay null until Init runs, and MoveSize dereferences them without a check.
    /// </summary>
    UiButton _LTButton = null;
    UiButton _RBButton = null;

    UiButton _DragButton = null;

    public UiScrollBar() { }

    /// <summary>
    /// The copy gets new rect and button objects, while the prefab reference is shared with the
    /// source.
    /// </summary>
    public UiScrollBar(UiScrollBar other) : base(other)
    {
        _ScrollType = other._ScrollType;
        _MinVal = other._MinVal;
        _MaxVal = other._MaxVal;
        _CurPos = other._CurPos;
        _PageSize = other._PageSize;
        _ScrollBarPrefab = other._ScrollBarPrefab;
        _ScrollBarButtonType = other._ScrollBarButtonType;

        _DragButtonRect = new UiRect(other._DragButtonRect);

        _LTButton = other._LTButton == null ? null : new UiButton(other._LTButton);
        _RBButton = other._RBButton == null ? null : new UiButton(other._RBButton);

        _DragButton = other._DragButton == null ? null : new UiButton(other._DragButton);
    }

    /// <summary>
    /// Requires _ScrollBarPrefab to be set. With auto size off, the button takes its fixed size
    /// from the normal texture when one exists, and otherwise keeps its default size.
    /// </summary>
    private void CreateLeftTopButton()
    {
        _LTButton = new UiButton();
        _LTButton.SetAutoSize(false);
        if (_ScrollBarPrefab._LTButtonNormal)
        {
            _LTButton.SetWidth(_ScrollBarPrefab._LTButtonNormal.width);
            _LTButton.SetHeight(_ScrollBarPrefab._LTButtonNormal.height);
        }

        this.AddChild(_LTButton);
        _LTButton.Startup(GetParentPage());
        _LTButton.SetTextureNormal(_ScrollBarPrefab._LTButtonNormal);
        _LTButton.SetTextureHover(_ScrollBarPrefab._LTButtonHover);
        _LTButton.SetTexturePressed(_ScrollBarPrefab._LTButtonPressed);
        _LTButton.SetTextureDisable(_ScrollBarPrefab._LTButtonDisable);
    }

    private void CreateRightBottomButton()
    {
        _RBButton = new UiButton();
        _RBButton.SetAutoSize(false);
        if (_ScrollBarPrefab._RBButtonNormal)
        {
            _RBButton.SetWidth(_ScrollBarPrefab._RBButtonNormal.width);
            _RBButton.SetHeight(_ScrollBarPrefab._RBButtonNormal.height);
        }

        this.AddChild(_RBButton);
        _RBButton.Startup(GetParentPage());
        _RBButton.SetTextureNormal(_ScrollBarPrefab._RBButtonNormal);
        _RBButton.SetTextureHover(_ScrollBarPrefab._RBButtonHover);
        _RBButton.SetTexturePressed(_ScrollBarPrefab._RBButtonPressed);
        _RBButton.SetTextureDisable(_ScrollBarPrefab._RBButtonDisable);
    }

    /// <summary>
    /// Same steps as the end buttons, except that the drag button is given no disabled texture.
    /// </summary>
    private void CreateDragButton()
    {
        _DragButton = new UiButton();
        _DragButton.SetAutoSize(false);
        if (_ScrollBarPrefab._DragButtonNormal)
        {
            _DragButton.SetWidth(_ScrollBarPrefab._DragButtonNormal.width);
            _DragButton.SetHeight(_ScrollBarPrefab._DragButtonNormal.height);
        }

        this.AddChild(_DragButton);
        _DragButton.Startup(GetParentPage());
        _DragButton.SetTextureNormal(_ScrollBarPrefab._DragButtonNormal);
        _DragButton.SetTextureHover(_ScrollBarPrefab._DragButtonHover);
        _DragButton.SetTexturePressed(_ScrollBarPrefab._DragButtonPressed);
    }

    /// <summary>
    /// Creation comes first because the layout reads the button sizes. Vertical example: a bar 200
    /// high with end buttons 16 high gives a track that starts at y 16 and is 168 tall, with the
    /// bottom button placed at the track's bottom edge.
    /// </summary>
    public override void Init()
    {
        CreateLeftTopButton();
        CreateRightBottomButton();
        CreateDragButton();
    
        if (_ScrollType == EType.Vertical)
        {
            _DragButtonRect.x = 0;
            _DragButtonRect.y = _LTButton.GetHeight();
            _DragButtonRect.width = _DragButton.GetWidth();
            _DragButtonRect.height = this.GetHeight() - _LTButton.GetHeight() - _RBButton.GetHeight();

            _LTButton.SetPos(0, 0);
            _RBButton.SetPos(0, _DragButtonRect.GetBottom());
            _DragButton.SetPos(0, _DragButtonRect.y);

            // The bar's thickness comes from the prefab only after the track is computed, so the
            // track length uses the size the bar already had.
            this.SetWidth(_ScrollBarPrefab._Size.width);
        }
        else
        {
            _DragButtonRect.x = _LTButton.GetWidth();
            _DragButtonRect.y = 0;
            _DragButtonRect.width = this.GetWidth() - _LTButton.GetWidth() - _RBButton.GetWidth();
            _DragButtonRect.height = _DragButton.GetHeight();

            _LTButton.SetPos(0, 0);
            _RBButton.SetPos(_DragButtonRect.GetRight(), 0);
            _DragButton.SetPos(_DragButtonRect.x, 0);

            this.SetHeight(_ScrollBarPrefab._Size.height);
        }
    }
    
    /// <summary>
    /// Only repaint, mouse and Ignore events reach the buttons; any other event type returns early.
    /// The group makes button positions relative to the bar's rect, which is why the layout places
    /// them from (0, 0).
    /// </summary>
    protected override void Draw(UiRenderState renderState)
    {
        EventType evt = Event.current.type;
        if (evt != EventType.Repaint && evt != EventType.MouseDown && evt != EventType.MouseUp
            && evt != EventType.MouseDrag && evt != EventType.Ignore)
        {
            return;
        }

        GUI.BeginGroup(this.GetRect());
        if (_LTButton != null) _LTButton.Render(renderState);
        if (_RBButton != null) _RBButton.Render(renderState);
        // The drag button is rendered last, so it draws over the end buttons wherever they
        // overlap.
        if (_DragButton != null) _DragButton.Render(renderState);
        GUI.EndGroup();
    }

    //////////////////////////////////////////////
    //set-get func

    public virtual void SetMin(int val) { _MinVal = val; }

    public virtual void SetMax(int val) { _MaxVal = val; }

    public void SetPos(int val) { _CurPos = val; }

    public virtual void SetPage(int val) { _PageSize = val; }

    /// <summary>
    /// Recomputes Init's layout for a new position and size. A vertical bar ignores the width
    /// argument and takes its thickness from the prefab when the prefab tests true; a horizontal
    /// bar ignores height the same way, which is why UiScrollCtrl passes -1 for the unused
    /// dimension.
    /// </summary>
    public virtual void MoveSize(int x, int y, int width, int height)
    {
        if (_ScrollType == EType.Vertical)
        {
            this.SetX(x);
            this.SetY(y);
            if (_ScrollBarPrefab) this.SetWidth((int)_ScrollBarPrefab._Size.width);
            this.SetHeight(height);

            _DragButtonRect.x = 0;
            _DragButtonRect.y = _LTButton.GetHeight();
            _DragButtonRect.width = _DragButton.GetWidth();
            _DragButtonRect.height = this.GetHeight() - _LTButton.GetHeight() - _RBButton.GetHeight();

            _LTButton.SetPos(0, 0);
            _RBButton.SetPos(0, _DragButtonRect.GetBottom());
            _DragButton.SetPos(0, _DragButtonRect.y);
        }
        else
        {
            this.SetX(x);
            this.SetY(y);
            this.SetWidth(width);
            if (_ScrollBarPrefab) this.SetHeight((int)_ScrollBarPrefab._Size.height);

            _DragButtonRect.x = _LTButton.GetWidth();
            _DragButtonRect.y = 0;
            _DragButtonRect.width = this.GetWidth() - _LTButton.GetWidth() - _RBButton.GetWidth();
            _DragButtonRect.height = _DragButton.GetHeight();

            _LTButton.SetPos(0, 0);
            _RBButton.SetPos(_DragButtonRect.GetRight(), 0);
            _DragButton.SetPos(_DragButtonRect.x, 0);
        }
    }
    
    public override void Main()
    {

    }
}
