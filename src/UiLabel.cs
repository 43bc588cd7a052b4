/*
 * Renders a text label by rasterising its text into a UnityFontTexture and drawing that texture
 * with a colour-tinted material; a private GUIStyle is used only to measure text. Setting the text
 * creates or deletes the texture and copies the text and font options into it. Each repaint calls
 * TickTexture to rebuild a dirty texture, then places it by the anchor, with an optional one-pixel
 * shadow and a 3x3 edge ring. The label owns the texture and frees it in DeleteTexutre, which
 * OnBeforeDestroy calls, while OnProcessResume only marks it dirty for the next repaint.
 */
using UnityEngine;
using System;


[Serializable]
public class UiLabel : UiControl
{
    public string _text;
    public Color _textColor;
    public TextShadow _shadowSetting;
    public TextEdge	_edgeSetting;
    public Font _Font;
    public int _fontSize;
    public FontStyle _fontStyle;
    public bool _WordWrap;
    public TextAnchor _textAlignment;

    /// <summary>
    /// Not serialized, so a deserialized label starts without a texture and gets one from Init or
    /// SetText.
    /// </summary>
    [NonSerialized]
    private UnityFontTexture	_Texture;
    /// <summary>
    /// Shared measuring style; each measuring method rewrites its font, size, style and wrap from
    /// the fields before use, so nothing has to be pushed into it ahead of time.
    /// </summary>
    private GUIStyle			_guiStyle;

    public UiLabel() : base()
    {
        _textColor = Color.black;
        _shadowSetting = new TextShadow();
        _edgeSetting = new TextEdge();

        _textAlignment = TextAnchor.UpperLeft;

        _guiStyle = new GUIStyle();

        SetPenetrateMouse(true);
        _guiStyle.font      = null;
        _Texture = null;
    }

  /// <summary>
  /// Shadow, edge and style are copied into new objects so the two labels never share them, while
  /// the font asset is shared; the texture stays null so each copy builds its own.
  /// </summary>
  public UiLabel(UiLabel other) : base(other)
  {
    _text = other._text;
    _textColor = other._textColor;
    _shadowSetting = new TextShadow(other._shadowSetting);
    _edgeSetting = new TextEdge(other._edgeSetting);

    _Font = other._Font;
    _fontSize = other._fontSize;
    _fontStyle = other._fontStyle;

    _WordWrap = other._WordWrap;

    _textAlignment = other._textAlignment;
    _guiStyle = new GUIStyle(other._guiStyle);

    _Texture = null;
  }

    public override	void Init()
    {
        base.Init();
        CreateTexture();
    }

    public virtual void SetText(string text)
    {
        // Null or empty text hides the label and frees its texture; other text makes it visible
        // and ensures a texture exists. UpdateTexture then copies text and font options into the
        // texture, doing nothing when it was just deleted.
        _text = text;

        if(!string.IsNullOrEmpty(text))
        {
            SetVisible(true);
        }else
        {
            SetVisible(false);
        }
            
        if (IsVisible())
        {
            CreateTexture();
        }
        else
        {
            DeleteTexutre();
        }

        this.UpdateTexture();
    }

    //否则同文本不更新贴图
    public virtual void SetSpText(string text)
    {
        // Unlike SetText, the texture is created even for empty text, and it is ticked at once
        // instead of waiting for the next repaint.
        _text = text;

        if(!string.IsNullOrEmpty(text))
        {
            SetVisible(true);
        }else
        {
            SetVisible(false);
        }

        CreateTexture();
        this.UpdateTexture();    

        this.TickTexture();
    }

    public virtual void SetText(byte[] text)
    {
        // Only the decoded text is stored; visibility and texture stay unchanged until SetText or
        // SetSpText runs.
        _text = StringEx.FromUnicodeByte(text);
    }

    public virtual string GetText()
    {
        return _text;
    }

    public virtual void SetTextColor(Color color)
    {
        // Colour is applied at draw time through the material, so no texture rebuild is needed.
        _textColor = color;
    }

    public virtual void SetTextSize(int size)
    {
        // The texture keeps its old size until SetText or SetSpText copies GetFontSize into it;
        // the measuring methods use the new value at once.
        _fontSize = size;
    }

    public virtual int GetTextDrawOffset()
    {
        int offGet;
        // Centred anchors return half the spare width: 60-pixel text in a 100-pixel control gives
        // 20, and text wider than the control gives a negative offset. Every other anchor returns
        // 0.
        if(  _textAlignment == TextAnchor.MiddleCenter
            || _textAlignment == TextAnchor.UpperCenter
            || _textAlignment == TextAnchor.LowerCenter)
        {
            Vector2 vSize	= CalcContainSize();
            offGet	= (int)((GetWidth() - vSize.x) / 2);
        }else
        {
            offGet	= 0;
        }
        return offGet;
    }

    public virtual int CalcContainHeight(int width)
    {
        _guiStyle.normal.textColor	= _textColor;

        // A null _Font falls back to the UI manager's skin font, the same rule used by
        // CalcContainSize and GetLineHeight.
        _guiStyle.font              = _Font == null ?
                                        G.UiMgr.GetSkinFont() : _Font;
        _guiStyle.fontSize = _fontSize;
        _guiStyle.fontStyle = _fontStyle;

        _guiStyle.wordWrap          = _WordWrap;

        return (int)_guiStyle.CalcHeight(new GUIContent(_text), width);
    }

    public virtual Vector2 CalcContainSize()
    {
        _guiStyle.normal.textColor	= _textColor;

        _guiStyle.font              = _Font == null? 
                                        G.UiMgr.GetSkinFont() : _Font;
        _guiStyle.fontSize = _fontSize;
        _guiStyle.fontStyle = _fontStyle;
        _guiStyle.wordWrap          = _WordWrap;

        return _guiStyle.CalcSize(new GUIContent(_text));
    }

    public virtual int GetLineHeight()
    {
        _guiStyle.font              = _Font == null? 
                                       G.UiMgr.GetSkinFont() : _Font;
        _guiStyle.fontSize = _fontSize;
        _guiStyle.fontStyle = _fontStyle;
        _guiStyle.wordWrap          = _WordWrap;

        return (int)_guiStyle.lineHeight;
    }

    public virtual int GetTextHeight()
    {
        // Both read _Texture directly, so a texture must exist; SetText with empty text and
        // DeleteTexutre set it to null.
        return _Texture.HeightPixels;
    }	

    public virtual int GetTextWidth()
    {
        return _Texture.WidthPixels;
    }	

    protected override void Draw(UiRenderState renderState)
    {
        // Only Repaint events draw; other GUI events leave the label untouched.
        if(Event.current.type != EventType.Repaint)
        {
            return;
        }

        string	  text    = _text;

        // A dirty texture is rebuilt before its sizes are read below.
        TickTexture();

        Vector2	vSize		= new Vector2((float)(_Texture.TextWidthPixels), (float)(_Texture.TextHeightPixels));
        Vector2	vOffset		= Vector2.zero;

        Vector2	vDrawSize	= new Vector2(vSize.x, vSize.y);

        Rect	rtParent	= GetRect();

        // Places the text box inside the control rect: MiddleCenter in a 200x50 rect with 80x20
        // text gives offset (60, 15); Right anchors use the whole spare width, Lower anchors the
        // whole spare height.
        switch(_textAlignment)
        {
        case TextAnchor.UpperLeft:
            vOffset.x	= 0;
            vOffset.y	= 0;
            break; 
        case TextAnchor.UpperCenter:
            vOffset.x	= (rtParent.width - vDrawSize.x) / 2;
            vOffset.y	= 0;
            break; 
        case TextAnchor.UpperRight:
            vOffset.x	= rtParent.width - vDrawSize.x;
            vOffset.y	= 0;
            break; 
        case TextAnchor.MiddleLeft:
            vOffset.x	= 0; 
            vOffset.y	= (rtParent.height - vDrawSize.y) / 2;
            break;
        case TextAnchor.MiddleCenter:
            vOffset.x	= (rtParent.width - vDrawSize.x) / 2;
            vOffset.y	= (rtParent.height - vDrawSize.y) / 2;
            break; 
        case TextAnchor.MiddleRight:
            vOffset.x	= rtParent.width - vDrawSize.x;
            vOffset.y	= (rtParent.height - vDrawSize.y) / 2;
            break;	
        case TextAnchor.LowerLeft:
            vOffset.x	= 0;	
            vOffset.y	= rtParent.height - vDrawSize.y;
            break;

        case TextAnchor.LowerCenter:
            vOffset.x	= (rtParent.width - vDrawSize.x) / 2;
            vOffset.y	= rtParent.height - vDrawSize.y;
            break;

        case TextAnchor.LowerRight:
            vOffset.x	= rtParent.width - vDrawSize.x;
            vOffset.y	= rtParent.height - vDrawSize.y;
            break;
        }

        // The texture rect starts at y = TextHeightPixels - HeightPixels, so a texture taller than
        // its text is lifted by the difference: text 20 and texture 32 pixels high start at y =
        // -12 before the offset is added.
        Rect	 rtDraw				= new Rect(0 , _Texture.TextHeightPixels - _Texture.HeightPixels, _Texture.WidthPixels, _Texture.HeightPixels);
        rtDraw.x	+= vOffset.x;
        rtDraw.y	+= vOffset.y;

        GUI.BeginGroup(GetRect());

        // Drawn first so the main text covers it, one pixel right and down, tinted with the shadow
        // colour.
        if(_shadowSetting._isShadow)
        {
            Rect rt1		= rtDraw;
            rt1.x	+= 1;
            rt1.y	+= 1;

            UiDraw.Atom_DrawTextureFast(rt1, _Texture.Texture,ScaleMode.StretchToFill, UnityTexFont.Instance().GetUIDrawMaterial(_shadowSetting._shadowColor));
        }

        if(_edgeSetting._isEdge)
        {
            Rect rt3		= new Rect();
            // Draws the edge colour at the eight cells of a 3x3 grid around (1,1): (0,0), (0,1),
            // (0,2), (1,2), (2,2), (2,1), (2,0), (1,0), giving a one-pixel outline around the text
            // drawn afterwards.
            for(int i = 0; i < 8; ++i)
            {
                rt3		= rtDraw;
                switch(i)
                {
                case 0:
                    break;
                case 1:
                    rt3.y += 1;
                    break;
                case 2:
                    rt3.y += 2;
                    break;
                case 3:
                    rt3.x += 1;
                    rt3.y += 2;
                    break;
                case 4:
                    rt3.x += 2;
                    rt3.y += 2;
                    break;	
                case 5:
                    rt3.x += 2;
                    rt3.y += 1;
                    break;
                case 6:
                    rt3.x += 2;
                    break;
                case 7:
                    rt3.x += 1;
                    break;
                }

                UiDraw.Atom_DrawTextureFast(rt3, _Texture.Texture, ScaleMode.StretchToFill, UnityTexFont.Instance().GetUIDrawMaterial(_edgeSetting._edgeColor));
            }
        }

        // With an edge the main text sits at (1,1), the centre of that ring; without one it is
        // drawn at rtDraw unshifted.
        if(_edgeSetting._isEdge)
        {
            Rect rt3		= rtDraw;
            rt3.x	+= 1;
            rt3.y	+= 1;

            UiDraw.Atom_DrawTextureFast(rt3, _Texture.Texture, ScaleMode.StretchToFill, UnityTexFont.Instance().GetUIDrawMaterial(_textColor));
        }
        else
        {
            UiDraw.Atom_DrawTextureFast(rtDraw, _Texture.Texture, ScaleMode.StretchToFill, UnityTexFont.Instance().GetUIDrawMaterial(_textColor));
        }

        GUI.EndGroup();
    }

    public virtual bool IsBold()
    {
        // Exact comparison, so FontStyle.BoldAndItalic counts as neither bold nor italic.
        return _fontStyle == FontStyle.Bold;
    }

    public virtual bool IsItalic()
    {
        return _fontStyle == FontStyle.Italic;
    }

    public virtual int	GetFontSize()
    {
        // A size of 0 is treated as unset and maps to 16.
        return  _fontSize == 0 ? 16 : _fontSize;
    }

    private void UpdateTexture()
    {
        // Maximum width and height are not refreshed here; they keep the control size captured in
        // CreateTexture.
        if(_Texture != null)
        {
            _Texture.Text		= _text;
            _Texture.FontName	= GetFontName();
            _Texture.FontSize	= GetFontSize();
            _Texture.IsBold		= IsBold();
            _Texture.IsItalic	= IsItalic();
        }
    }

    private void TickTexture()
    {
        // Empty text has nothing to rebuild; a dirty texture on a hidden label stays dirty until
        // the label is visible, and a failed rebuild only logs an error.
        if(_text == null || _text.Length == 0)
        {
            return;
        }

        if(_Texture != null)
        {			
            if(_Texture.IsDirty)
            {
                if ( !IsVisible() ) 
                {
                    return;
                }

                if (!_Texture.Update())
                {
                    DebugLog.Error(GetType(), "can not update texture!");
                }
            }
        }
    }

    private void CreateTexture()
    {
        // Allocates only when no texture exists, capping it at the control's current width and
        // height; an existing texture keeps its old limits.
        if( _Texture == null )
        {
            _Texture			= new UnityFontTexture();
            _Texture.Text		= _text;
            _Texture.FontName	= GetFontName();
            _Texture.FontSize	= GetFontSize();
            _Texture.IsBold		= IsBold();
            _Texture.IsItalic	= IsItalic();
            _Texture.MaxWidthPixels	= GetWidth();
            _Texture.MaxHeightPixels = GetHeight();
        }
    }

    public virtual void DeleteTexutre()
    {
        // Repeated calls only reset an already null reference.
        if(_Texture != null)
        {
            _Texture.Destroy();		
        }
        _Texture	= null;
    }

    public override void OnProcessResume()
    {
        // The rebuild itself happens in the next TickTexture.
        if(_Texture != null)
        {
            _Texture.DirtyTexture();
        }
    }

    public override void  OnBeforeDestroy()
    {
        base.OnBeforeDestroy();
        DeleteTexutre();
    }

    virtual public string GetFontName()
    {
        // Empty by default; passed to the texture as its font name.
        return string.Empty;
    }

    public override void Main()
    {

    }

}
