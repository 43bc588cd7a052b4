/*
 * A button drawn by Unity's GUI.Button with a GUIStyle rebuilt on every Draw from its textures,
 * text colours and font settings. Draw clears the click flag, filters events and returns early
 * when there is neither a texture nor text. It then picks backgrounds by enabled and modal state,
 * draws, and records a click only for an enabled button. IsClick reports that result until the
 * next Draw, and ResetClick clears it sooner. Missing textures are replaced by the UI manager's
 * blank texture.
 */
using System;
using UnityEngine;

[Serializable]
public class UiButtonEx : UiControl
{
    public Texture2D _normalTexture;

    public Texture2D _hoverTexture;

    public Texture2D _pressedTexture;

    public Texture2D _disableTexture;

    public string _text;

    public Color _textNormalColor = Color.black;

    public Color _textHoverColor = Color.black;

    public Color _textActiveColor = Color.black;

    public Font _TextFont;

    public int _TextFontSize;

    public FontStyle _TextFontStyle = FontStyle.Normal;

    public TextAnchor _TextAlignment = TextAnchor.MiddleCenter;

    public bool _autoFitSize = true;

    private GUIStyle _guiStyle = new GUIStyle();

    /// <summary>
    /// True only from a Draw that saw a click until the next Draw call.
    /// </summary>
    private bool _click;

    public UiButtonEx()
    {
    }

    public UiButtonEx(UiButtonEx other) : base(other)
    {
        _normalTexture = other._normalTexture;
        _hoverTexture = other._hoverTexture;
        _pressedTexture = other._pressedTexture;
        _disableTexture = other._disableTexture;
        _text = other._text;
        _textNormalColor = other._textNormalColor;
        _textHoverColor = other._textHoverColor;
        _textActiveColor = other._textActiveColor;
        _TextFont = other._TextFont;
        _TextFontSize = other._TextFontSize;
        _TextFontStyle = other._TextFontStyle;
        _TextAlignment = other._TextAlignment;
        _autoFitSize = other._autoFitSize;
        // The style is copied into a new GUIStyle, so the two buttons don't share one mutable
        // style.
        _guiStyle = new GUIStyle(other._guiStyle);
    }

    public virtual bool IsClick()
    {
        return _click;
    }

    public virtual void ResetClick()
    {
        _click = false;
    }

    public virtual void SetText(string text)
    {
        _text = text;
    }

    public virtual void SetTextColor(Color normal, Color hover, Color active)
    {
        _textNormalColor = normal;
        _textHoverColor = hover;
        _textActiveColor = active;
    }

    public virtual void SetItemFont(int size, FontStyle style, TextAnchor align)
    {
        _TextFontSize = size;
        _TextFontStyle = style;
        _TextAlignment = align;
    }

    public virtual void SetTextureNormal(Texture2D tex)
    {
        _normalTexture = tex;
    }

    public virtual Texture2D GetTextureNormal()
    {
        return _normalTexture;
    }

    public virtual void SetTextureHover(Texture2D tex)
    {
        _hoverTexture = tex;
    }

    public virtual Texture2D GetTextureHover()
    {
        return _hoverTexture;
    }

    public virtual void SetTexturePressed(Texture2D tex)
    {
        _pressedTexture = tex;
    }

    public virtual Texture2D GetTexturePressed()
    {
        return _pressedTexture;
    }

    public virtual void SetTextureDisable(Texture2D tex)
    {
        _disableTexture = tex;
    }

    public virtual Texture2D GetTextureDisable()
    {
        return _disableTexture;
    }

    public virtual void SetAutoFitSize(bool auto)
    {
        _autoFitSize = auto;
    }

    public override void Init()
    {
        if (_autoFitSize && (bool)_normalTexture)
        {
            SetWidth(_normalTexture.width);
            SetHeight(_normalTexture.height);
        }
    }

    protected override void Draw(UiRenderState renderState)
    {
        // Cleared first, so each GUI event gets its own result.
        _click = false;
        if (Event.current.type != EventType.Repaint && Event.current.type != EventType.MouseDown && Event.current.type != EventType.MouseUp && Event.current.type != EventType.MouseDrag && Event.current.type != EventType.Ignore)
        {
            return;
        }
        // With no normal texture and no text, nothing is drawn and no click can register.
        if (!_normalTexture && string.IsNullOrEmpty(_text))
        {
            return;
        }
        // The rect is built from the raw position and size fields.
        Rect screenRect = new Rect((float)_PosX, (float)_PosY, (float)_Width, (float)_Height);
        if (_autoFitSize && (bool)_normalTexture)
        {
            screenRect.width = (float)_normalTexture.width;
            screenRect.height = (float)_normalTexture.height;
        }
        if (IsEnable())
        {
            // Outside a modal, hover and pressed textures are used as set.
            if (!renderState.mRenderBackModal)
            {
                _guiStyle.normal.background = GetGuiStyleTexture(_normalTexture);
                _guiStyle.onNormal.background = GetGuiStyleTexture(_normalTexture);
                _guiStyle.hover.background = GetGuiStyleTexture(_hoverTexture);
                _guiStyle.onHover.background = GetGuiStyleTexture(_hoverTexture);
                _guiStyle.active.background = GetGuiStyleTexture(_pressedTexture);
                _guiStyle.onActive.background = GetGuiStyleTexture(_pressedTexture);
            }
            else
            {
                // Behind a modal the hover states reuse the normal texture, so hovering shows no
                // change.
                _guiStyle.normal.background = GetGuiStyleTexture(_normalTexture);
                _guiStyle.onNormal.background = GetGuiStyleTexture(_normalTexture);
                _guiStyle.hover.background = GetGuiStyleTexture(_normalTexture);
                _guiStyle.onHover.background = GetGuiStyleTexture(_normalTexture);
                _guiStyle.active.background = GetGuiStyleTexture(_pressedTexture);
                _guiStyle.onActive.background = GetGuiStyleTexture(_pressedTexture);
            }
        }
        else
        {
            // A disabled button shows the disable texture in each state set here.
            _guiStyle.normal.background = GetGuiStyleTexture(_disableTexture);
            _guiStyle.hover.background = GetGuiStyleTexture(_disableTexture);
            _guiStyle.onHover.background = GetGuiStyleTexture(_disableTexture);
            _guiStyle.active.background = GetGuiStyleTexture(_disableTexture);
            _guiStyle.onActive.background = GetGuiStyleTexture(_disableTexture);
        }
        _guiStyle.font = _TextFont;
        _guiStyle.normal.textColor = _textNormalColor;
        _guiStyle.hover.textColor = _textHoverColor;
        _guiStyle.onHover.textColor = _textHoverColor;
        _guiStyle.active.textColor = _textActiveColor;
        _guiStyle.onActive.textColor = _textActiveColor;
        _guiStyle.fontSize = _TextFontSize;
        _guiStyle.fontStyle = _TextFontStyle;
        _guiStyle.alignment = _TextAlignment;
        bool flag = GUI.Button(screenRect, _text, _guiStyle);
        // GUI.Button still runs for a disabled button, but its result is dropped, so such a button
        // never reports a click.
        _click = (IsEnable() ? flag : false);
        if (_click)
        {
            NotifyOnLeftButtonClick();
        }
    }

    private Texture2D GetGuiStyleTexture(Texture2D tex)
    {
        // A null or destroyed texture is replaced by the blank texture from the UI manager.
        if (!tex)
        {
            return G.UiMgr.GetBlankTexture();
        }
        return tex;
    }

    protected virtual void NotifyOnLeftButtonClick()
    {
        try
        {
            // The listener is checked for null before the call.
            if (GetMsg() != null)
            {
                GetMsg().OnButtonExClick(this, 0);
            }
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
