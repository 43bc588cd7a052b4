/*
 * Lists child controls and draws them inside Unity's built-in GUI scroll view, keeping the
 * returned scroll position in _scrollPosition so it carries over between frames.
 * AutoCaclContainRect stacks the controls top to bottom and sizes the content rect to fit them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class UiScrollList : UiControl
{
    public UiRect _containRect;

    public bool _alwaysShowVertial = false;
    public bool _alwaysShowHorizontal = false;
    public Texture2D _vertialBarImage;
    public Texture2D _horizontalBarImage;

    Vector2 _scrollPosition = Vector2.zero;
    protected List<UiControl> _controlList = null;
    GUIStyle _vertialStyle = null;
    GUIStyle _horizontalStyle = null;

    public UiScrollList()
    {
        _controlList = new List<UiControl>();
        _vertialStyle = new GUIStyle();
        _horizontalStyle = new GUIStyle();
    }

    /// <summary>
    /// Null is ignored. The control is initialised before it is added, and the same control can be
    /// added more than once.
    /// </summary>
    public virtual void AddControl(UiControl ctrl)
    {
        if (ctrl == null) return;

        ctrl.Init();
        _controlList.Add(ctrl);
    }

    public virtual void DelAllControl()
    {
        _controlList.Clear();
    }

    /// <summary>
    /// Example: heights 20 and 30 place the controls at y 0 and y 20 and give a content height of
    /// 50, with the width set to that of the widest control.
    /// </summary>
    public virtual void AutoCaclContainRect()
    {
        _containRect.width = 0;
        _containRect.height = 0;

        int y = 0;
        int maxWidth = 0;
        for (int i = 0; i < _controlList.Count; ++i)
        {
            _controlList[i].SetY(y);
            y += _controlList[i].GetHeight();
            _containRect.height += _controlList[i].GetHeight();

            if (_controlList[i].GetWidth() > maxWidth)
                maxWidth = _controlList[i].GetWidth();
        }

        _containRect.width = maxWidth;
    }
    
    protected override void Draw(UiRenderState renderState)
    {
        // BeginScrollView returns the updated position, which must be stored or the view snaps
        // back. Its last two arguments are the horizontal and then the vertical always-show flags.
        _scrollPosition = GUI.BeginScrollView(GetRect(), this._scrollPosition, _containRect.ToRect(), _alwaysShowHorizontal, _alwaysShowVertial);
        DrawScrollControl(renderState);
        GUI.EndScrollView();
    }

    protected virtual void DrawScrollControl(UiRenderState renderState)
    {
        for (int i = 0; i < _controlList.Count; ++i)
            _controlList[i].Render(renderState);
    }
    
    public override void Main()
    {

    }
}
