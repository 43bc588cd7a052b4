/*
 * A textured button that picks its texture from focus, hover, press and enabled state. Hit tests
 * use its rect and, if one is set, an alpha mask. Draw both renders and handles immediate-mode
 * mouse events: a left press on the button takes capture and notifies down, and a left release
 * while this button holds capture notifies up and then click. OnMouseEnter and OnMouseLeave keep
 * _State for the hover texture. OnMouseButtonUp is a second release path that clicks only from the
 * Press state. Handler calls run inside try blocks that log exceptions.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class UiButton : UiControl
{
    [Serializable]
    public enum EState
    {
        Normal = 0,
        Hover = 1,
        Press = 2,
        Disable = 3
    }

    public Texture2D mNormalTexture;

    public Texture2D mHoverTexture;

    public Texture2D mPressedTexture;

    public Texture2D mDisableTexture;

    public bool _AutoFitSize;

    /// <summary>
    /// Optional mask: a pixel with zero alpha makes PointOnThis miss even inside the rect.
    /// </summary>
    public Texture2D _AlphaHitTest;

    public bool _useShowRect;

    /// <summary>
    /// When _useShowRect is on this rect replaces the control rect as the draw target; hit testing
    /// still uses the control rect.
    /// </summary>
    public Rect _showRect;

    /// <summary>
    /// Added to the mouse position before the hit tests in Draw and OnMouseButtonUp.
    /// </summary>
    public Vector2 _ScrollOffset;

    public NineSlicing mNineSlicing;

    protected EState _State = EState.Normal;

    public UiButton()
    {
        mNormalTexture = null;
        mHoverTexture = null;
        mPressedTexture = null;
        mDisableTexture = null;
        _AutoFitSize = true;
        _AlphaHitTest = null;
        _State = EState.Normal;
        mNineSlicing = new NineSlicing();
    }

    public UiButton(UiButton other) : base(other)
    {
        mNormalTexture = other.mNormalTexture;
        mHoverTexture = other.mHoverTexture;
        mPressedTexture = other.mPressedTexture;
        mDisableTexture = other.mDisableTexture;
        _AutoFitSize = other._AutoFitSize;
        _AlphaHitTest = other._AlphaHitTest;
        _State = other._State;
        mNineSlicing = new NineSlicing(other.mNineSlicing);
    }

    public virtual void SetScrollOffset(Vector2 offset)
    {
        _ScrollOffset = offset;
    }

    public virtual void SetTextureNormal(Texture2D tex)
    {
        mNormalTexture = tex;
    }

    public virtual Texture2D GetTextureNormal()
    {
        return mNormalTexture;
    }

    public virtual void SetTextureHover(Texture2D tex)
    {
        mHoverTexture = tex;
    }

    public virtual Texture2D GetTextureHover()
    {
        return mHoverTexture;
    }

    public virtual void SetTexturePressed(Texture2D tex)
    {
        mPressedTexture = tex;
    }

    public virtual Texture2D GetTexturePressed()
    {
        return mPressedTexture;
    }

    public virtual void SetTextureDisable(Texture2D tex)
    {
        mDisableTexture = tex;
    }

    public virtual Texture2D GetTextureDisable()
    {
        return mDisableTexture;
    }

    public virtual void SetAutoSize(bool auto)
    {
        _AutoFitSize = auto;
    }

    public override bool PointOnThis(Vector2 point)
    {
        // The point goes through the position transform before it is tested against the global
        // rect.
        point = GetPosTransform().GetVector2(point);
        Rect globalRect = GetGlobalRect();
        if (globalRect.Contains(point))
        {
            if ((bool)_AlphaHitTest)
            {
                // Mask coordinates are offsets inside the rect with y flipped, since texture rows
                // count from the bottom: a rect at (100, 50) and a point at (110, 60) read pixel
                // (10, height - 10). The mask is read at its own pixel scale, not scaled to the
                // rect.
                int x = checked((int)(point.x - globalRect.x));
                int y = checked((int)(point.y - globalRect.y));
                if (_AlphaHitTest.GetPixel(x, checked(_AlphaHitTest.height - y)).a == 0f)
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    public override void Init()
    {
        if (_AutoFitSize && (bool)mNormalTexture)
        {
            SetWidth(mNormalTexture.width);
            SetHeight(mNormalTexture.height);
        }
    }

    protected override void Draw(UiRenderState renderState)
    {
        if (Event.current.type != EventType.Repaint && Event.current.type != EventType.MouseDown && Event.current.type != EventType.MouseUp && Event.current.type != EventType.MouseDrag && Event.current.type != EventType.Ignore)
        {
            return;
        }
        Rect rect = GetRect();
        // With auto fit on, the button draws at the normal texture's size whatever width and
        // height are stored.
        if (_AutoFitSize && (bool)mNormalTexture)
        {
            rect.width = (float)mNormalTexture.width;
            rect.height = (float)mNormalTexture.height;
        }
        Texture2D texture2D = mNormalTexture;
        // Focus alone picks the hover texture, before any mouse test.
        if (renderState.IsFocus() && (bool)mHoverTexture)
        {
            texture2D = mHoverTexture;
        }
        if (IsEnable())
        {
            if (!renderState.mRenderBackModal)
            {
                Vector2 vector = UiManager.ScreenToGUIPoint(InputManager.GetMousePosition() + _ScrollOffset);
                if (PointOnThis(vector))
                {
                    if (Event.current.type == EventType.MouseDown && Event.current.button == 0)
                    {
                        G.UiMgr.SetCaptureCtrl(this);
                        Event.current.Use();
                        G.UiMgr.SetCtrlFocus(null);
                        NotifyOnLeftButtonDown();
                    }
                    if (Event.current.type == EventType.Repaint)
                    {
                        // While the pointer is over the button, a repaint shows the pressed
                        // texture whenever the left button is held.
                        if (Input.GetMouseButton(0))
                        {
                            if ((bool)mPressedTexture)
                            {
                                texture2D = mPressedTexture;
                            }
                        }
                        else if (_State == EState.Hover && (bool)mHoverTexture)
                        {
                            texture2D = mHoverTexture;
                        }
                    }
                    // Up fires before click, and both only if this button holds the capture taken
                    // on mouse down.
                    if (Event.current.type == EventType.MouseUp && Event.current.button == 0 && RuntimeServices.EqualityOperator(G.UiMgr.GetCaptureCtrl(), this))
                    {
                        G.UiMgr.ReleaseCaptureCtrl();
                        NotifyOnLeftButtonUp();
                        NotifyOnLeftButtonClick();
                        Event.current.Use();
                    }
                }
            }
        }
        else
        {
            // When the disable texture is null, the draw check below skips drawing.
            texture2D = mDisableTexture;
        }
        // Drawing happens only on repaint; the other accepted events are used for input alone.
        // Alpha blending is always on.
        if (Event.current.type == EventType.Repaint && (bool)texture2D)
        {
            if (mNineSlicing.mUseNineSlicing)
            {
                if (_useShowRect)
                {
                    UiDraw.DrawNineSlicingTexture(_showRect, texture2D, mNineSlicing);
                }
                else
                {
                    UiDraw.DrawNineSlicingTexture(rect, texture2D, mNineSlicing);
                }
            }
            else if (_useShowRect)
            {
                GUI.DrawTexture(_showRect, texture2D, ScaleMode.StretchToFill, true);
            }
            else
            {
                GUI.DrawTexture(rect, texture2D, ScaleMode.StretchToFill, true);
            }
        }
    }

    protected virtual void NotifyOnLeftButtonClick()
    {
        try
        {
            GetMsg().OnButtonClick(this, 0);
        }
        catch (Exception value)
        {
            Debug.LogError(value);
        }
    }

    protected virtual void NotifyOnLeftButtonDown()
    {
        try
        {
            GetMsg().OnButtonDown(this, 0);
        }
        catch (Exception value)
        {
            Debug.LogError(value);
        }
    }

    protected virtual void NotifyOnLeftButtonUp()
    {
        try
        {
            GetMsg().OnButtonUp(this, 0);
        }
        catch (Exception value)
        {
            Debug.LogError(value);
        }
    }

    public override void OnMouseEnter()
    {
        _State = EState.Hover;
    }

    public override void OnMouseLeave()
    {
        _State = EState.Normal;
    }

    public override bool OnMouseButtonDown(EUM_MouseButton button, Vector2 mousePos)
    {
        // Always reports the press as handled.
        return true;
    }

    public override bool OnMouseButtonUp(EUM_MouseButton button, Vector2 mousePos)
    {
        if (button == EUM_MouseButton.Left)
        {
            // A click fires only from the Press state, and a release outside the button resets it
            // to Normal. Capture is released and up is notified on every left release.
            if (PointOnThis(mousePos + _ScrollOffset))
            {
                if (_State == EState.Press)
                {
                    _State = EState.Hover;
                    NotifyOnLeftButtonClick();
                }
            }
            else
            {
                _State = EState.Normal;
            }
            G.UiMgr.ReleaseCaptureCtrl();
            NotifyOnLeftButtonUp();
        }
        return true;
    }

    public override void Main()
    {
    }
}
