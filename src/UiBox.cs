/*
 * A textured UI box that draws one texture and reports left mouse presses on itself. Draw acts
 * only on repaint, mouse-down and mouse-up events, and only when a texture is set. It refreshes
 * the alpha-blend flag and draws with nine slicing, at native size or stretched. Then, unless the
 * box is disabled or drawn behind a modal, it handles a left press by taking mouse capture and
 * notifying the listener. A box made with the default constructor lets the mouse pass through and
 * does not capture it.
 */
using System;
using UnityEngine;

[Serializable]
public class UiBox : UiControl
{
    public Texture2D _texture;

    public bool _AutoSize;

    public TexDrawType _drawType = TexDrawType.Normal;

    public ForceAlphaBlend _alphablendSetting = new ForceAlphaBlend();

    public NineSlicing mNineSlicing;

    private bool _alphablendState;

    public UiBox()
    {
        SetPenetrateMouse(true);
        SetCaptureMouse(false);
        mNineSlicing = new NineSlicing();
    }

    public UiBox(UiBox other) : base(other)
    {
        _texture = other._texture;
        _AutoSize = other._AutoSize;
        _Alpha = other._Alpha;
        _drawType = other._drawType;
        // The alpha-blend setting and the nine-slice insets become new objects, so changing the
        // copy leaves the source untouched.
        _alphablendSetting = new ForceAlphaBlend(other._alphablendSetting);
        mNineSlicing = new NineSlicing(other.mNineSlicing);
        _alphablendState = other._alphablendState;
    }

    public virtual void SetTexture(Texture2D tex)
    {
        _texture = tex;
        // Width and height follow the texture only when auto size is on; a null texture leaves the
        // size as it was.
        if ((bool)_texture && _AutoSize)
        {
            SetWidth(_texture.width);
            SetHeight(_texture.height);
        }
    }

    public virtual float GetAlpha()
    {
        return _Alpha;
    }

    public override void SetAlpha(float alpha)
    {
        _Alpha = alpha;
    }

    public virtual Texture2D GetTexture()
    {
        return _texture;
    }

    public virtual bool GetAlphablendState()
    {
        // The flag is refreshed first because it depends on the current texture and force setting.
        UpdateAlphaBlendState();
        return _alphablendState;
    }

    public virtual TexDrawType GetDrawType()
    {
        return _drawType;
    }

    public override void Init()
    {
        if (_AutoSize && (bool)_texture)
        {
            SetWidth(_texture.width);
            SetHeight(_texture.height);
        }
    }

    protected override void Draw(UiRenderState renderState)
    {
        if ((Event.current.type != EventType.Repaint && Event.current.type != EventType.MouseDown && Event.current.type != EventType.MouseUp) || !_texture)
        {
            return;
        }
        UpdateAlphaBlendState();
        Rect rect = GetRect();
        if (mNineSlicing.mUseNineSlicing)
        {
            UiDraw.DrawNineSlicingTexture(rect, _texture, mNineSlicing);
        }
        else if (_drawType == TexDrawType.Normal)
        {
            // In Normal mode, a rect that matches the texture size is drawn into directly.
            // Otherwise the group clips to the rect and the texture keeps its own size, so a 64 by
            // 64 texture in a 32 by 32 box shows only its top-left quarter.
            if (rect.width == (float)_texture.width && rect.height == (float)_texture.height)
            {
                GUI.DrawTexture(rect, _texture, ScaleMode.StretchToFill, _alphablendState);
            }
            else
            {
                GUI.BeginGroup(rect);
                GUI.DrawTexture(new Rect(0f, 0f, (float)_texture.width, (float)_texture.height), _texture, ScaleMode.StretchToFill, _alphablendState);
                GUI.EndGroup();
            }
        }
        else
        {
            GUI.DrawTexture(rect, _texture, ScaleMode.StretchToFill, _alphablendState);
        }
        if (!IsEnable() || renderState.mRenderBackModal)
        {
            return;
        }
        Vector2 vector = UiManager.ScreenToGUIPoint(InputManager.GetMousePosition());
        // The event is used and focus cleared before the listener runs, so later controls in this
        // GUI pass see a used event.
        if (PointOnThis(vector) && Event.current.type == EventType.MouseDown && Event.current.button == 0)
        {
            G.UiMgr.SetCaptureCtrl(this);
            Event.current.Use();
            G.UiMgr.SetCtrlFocus(null);
            NotifyOnLeftButtonDown();
        }
    }

    private void UpdateAlphaBlendState()
    {
        // A forced setting wins; otherwise blending follows whether GuiCtrl reports alpha in the
        // texture.
        if (_alphablendSetting._isForce)
        {
            _alphablendState = _alphablendSetting._alphablend;
        }
        else if (GuiCtrl.HasAlpha(_texture))
        {
            _alphablendState = true;
        }
        else
        {
            _alphablendState = false;
        }
    }

    protected virtual void NotifyOnLeftButtonDown()
    {
        // A failing handler is logged instead of thrown, so the GUI pass goes on.
        try
        {
            GetMsg().OnBoxPress(this, 0);
        }
        catch (Exception value)
        {
            Debug.LogError(value);
        }
    }

    public override void Main()
    {
    }
}
