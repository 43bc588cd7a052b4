/*
 * Draws a toggle control with IMGUI. Each drawing pass rebuilds a GUIStyle from the serialized
 * colors, fonts and textures, draws an optional pressed image, and lets GUI.Toggle flip the
 * checked state. When that state differs from its value before the call, a change notification
 * goes out through the control's message handler. In show-rect mode the style's backgrounds are
 * blank, and the normal or check texture is drawn separately inside the control's rect.
 */
using UnityEngine;

[System.Serializable]
public class UiCheckBox : UiControl
{
    //! Check Property
    public bool _isCheck = false; ///< 是否选中
    public  string _text;
    public  Color _textColor = Color.black;
    public Font _Font;
    public int _fontSize;
    public FontStyle _fontStyle;
    public Texture2D _normalTexture;
    public Texture2D _pressTexture;
    public Texture2D _checkTexture;

    public bool _useShowRect=false;
    public Rect _showRect;
    //! NineSlicing Setting
    public  NineSlicing mNineSlicing = new NineSlicing();
	public bool _autoFitSize = false;

    private GUIStyle _guiStyle = new GUIStyle();

    public UiCheckBox()
        : base()
    {
    }

    /// <summary>
    /// Textures and font are shared by reference, while the nine-slicing settings and the GUI style
    /// are built as new objects.
    /// </summary>
    public UiCheckBox(UiCheckBox other)
        : base(other)
    {
        _isCheck = other._isCheck;
        _text = other._text;
        _textColor = other._textColor;
        _Font = other._Font;
        _fontSize = other._fontSize;
        _fontStyle = other._fontStyle;
        _normalTexture = other._normalTexture;
        _checkTexture = other._checkTexture;
        _pressTexture = other._pressTexture;
        _useShowRect = other._useShowRect;
        _showRect = other._showRect;
        _autoFitSize = other._autoFitSize;
        mNineSlicing = new NineSlicing(other.mNineSlicing);
        _guiStyle = new GUIStyle(other._guiStyle);

    }
    public virtual bool IsCheck()
    {
        return _isCheck;
    }

    public virtual void SetCheck(bool check){
        _isCheck = check;
    }
    protected override void Draw(UiRenderState renderState)
    {
        // Layout and keyboard events are skipped, so the toggle only sees repaint, mouse and
        // ignored events.
        if(Event.current.type!=EventType.Repaint &&
        Event.current.type!= EventType.MouseDown&&
        Event.current.type != EventType.MouseUp&&
        Event.current.type != EventType.MouseDrag &&
        Event.current.type != EventType.Ignore)
            return;

		_guiStyle.normal.textColor = _textColor;
		if(!_useShowRect){
			if(_normalTexture){
				_guiStyle.normal.background = _normalTexture;
				if(_autoFitSize)
				{
					_Width = _normalTexture.width;
					_Height = _normalTexture.height;
				}
			}
			else
				_guiStyle.normal.background = G.UiMgr.GetSkinCheckBoxNormalBg();
		}
		else{
			_guiStyle.normal.background = G.UiMgr.GetBlankTexture();
		}

		_guiStyle.onNormal.textColor = _textColor;
		if(!_useShowRect){
			if(_normalTexture){
				_guiStyle.onNormal.background = _checkTexture;
			}
			else
				_guiStyle.onNormal.background = G.UiMgr.GetSkinCheckBoxCheckBg();

			// The border spans the whole background image and the text padding starts one pixel
			// past it, so the label sits to the right of the box image: a 16-pixel-wide background
			// gives padding.left 17.
			_guiStyle.border.left = _guiStyle.normal.background.width;
			_guiStyle.border.top = _guiStyle.normal.background.height;
			_guiStyle.padding.left = _guiStyle.normal.background.width + 1;
		}
		else
		{
			_guiStyle.onNormal.background = G.UiMgr.GetBlankTexture();
			// In show-rect mode these sizes come from the control's rect, which pushes the text
			// past the control's full width.
			_guiStyle.border.left = (int)GetRect().width;
			_guiStyle.border.top = (int)GetRect().height;
			_guiStyle.padding.left = (int)(GetRect().width + 1);

		}
		_guiStyle.font = _Font;
		_guiStyle.fontSize = _fontSize;
		_guiStyle.fontStyle = _fontStyle;
		
		bool oldCheck = _isCheck;
		Vector2 v2 = UiManager.ScreenToGUIPoint(InputManager.GetMousePosition());
		// The pressed image is drawn beneath the toggle only on repaint, while the left mouse
		// button is held over the control and a press texture exists.
		if(PointOnThis(v2)&&Event.current.type == EventType.Repaint && Input.GetMouseButton(0) && _pressTexture)
			if(mNineSlicing.mUseNineSlicing)
				UiDraw.DrawNineSlicingTexture(GetRect(), _pressTexture, mNineSlicing);
			else
			    GUI.DrawTexture(GetRect (), _pressTexture, ScaleMode.StretchToFill, true);

		_isCheck = GUI.Toggle(GetRect (), _isCheck, _text, _guiStyle);
		
		if(_useShowRect){
			// Inside the group, _showRect is relative to the control's rect, and the texture
			// follows the state just returned by the toggle.
			GUI.BeginGroup(GetRect());
			Texture2D renderTex = _normalTexture;
			if(_isCheck){
				renderTex = _checkTexture;
			}
			GUI.DrawTexture(_showRect, renderTex, ScaleMode.StretchToFill);
			GUI.EndGroup();

		}
		if (oldCheck != _isCheck)
			NotifyOnCheckBoxChanged();
    }

	protected virtual void NotifyOnCheckBoxChanged()
	{
		// Exceptions from the handler are logged and swallowed, so a failing listener does not
		// abort drawing.
		try
		{
			GetMsg().OnCheckBoxChanged(this);
		}catch(System.Exception ex)
		{
			Debug.LogError(ex);
		}
	}

    public override void Main()
    {
    }
}
