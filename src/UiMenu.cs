/*
 * Popup menu page that releases the UI manager's mouse capture when hidden or destroyed and closes
 * itself when the left or right button is pressed outside it. DoGUI follows the page drawing
 * sequence but applies the page alpha through GUI.color, contentColor and backgroundColor, and
 * draws no mask.
 */
using UnityEngine;
using System;

[Serializable]
public class UiMenu : UiPage 
{
    public	UiMenu()
    {
        return;
    }

    public override void Hide()
    {
        // Capture is released only when this menu holds it, so another page's capture survives.
        if(G.UiMgr.GetCapturePage() == this)
        {
            G.UiMgr.ReleaseCapturePage();
        }

        base.Hide();
    }

    public override void DoGUI(UiGuiState guiState)
    {
        if( !IsVisible() )
        {
            return;
        }

        UiRenderState   renderState = new UiRenderState(guiState);

        //should skip event
        if( G.UiMgr.IsSkipEvent(this, renderState) )
        {
            return;
        }

        // Resolution matrix and page scale are pushed here and popped in reverse order after
        // EndGroup; each push needs its matching pop.
        if( IsScaleWithResolution() )
        {
            UiScaleSetup.PushState();

            //ui resolution mat                
            GUI.matrix  = G.UiMgr.GetResolutionMat();
        }

        if( this._PageProperty._Scale.IsVaild() )
        {
            G.UiMgr.BeginScale(this._PageProperty._Scale);
        }


        GUI.BeginGroup(GetRect());

        Color   oldColor            = GUI.color;
        Color   contentColor        = GUI.contentColor;
        Color   backgroundColor     = GUI.backgroundColor;

        float _alpha    = this._PageProperty._Alpha;
        Color   colorAlpha = GUI.color;
        // Each of the three GUI colours keeps its RGB and takes the page alpha; all three are
        // restored once the page is drawn.
        GUI.color = colorAlpha= new Color(
                                colorAlpha.r, 
                                colorAlpha.g, 
                                colorAlpha.b, 
                                _alpha);
        _alpha	= this._PageProperty._Alpha;
        Color   colorContentAlpha = GUI.contentColor;
        GUI.contentColor = colorContentAlpha = new Color(
                                                colorContentAlpha.r, 
                                                colorContentAlpha.g, 
                                                colorContentAlpha.b, 
                                                _alpha);
        _alpha	= this._PageProperty._Alpha;
        Color   colorBackgroundAlpha =GUI.backgroundColor;
        GUI.backgroundColor = colorBackgroundAlpha = new Color(
                                                        colorBackgroundAlpha.r, 
                                                        colorBackgroundAlpha.g, 
                                                        colorBackgroundAlpha.b, 
                                                        _alpha);

        DrawBackground(renderState);
        DrawPage(renderState);

        GUI.color   = oldColor;
        GUI.contentColor = contentColor;
        GUI.backgroundColor = backgroundColor;

        GUI.EndGroup();

        if( this._PageProperty._Scale.IsVaild() )
        {
            G.UiMgr.EndScale();
        }


        if( IsScaleWithResolution() )
        {
            UiScaleSetup.PopState();
        }
    }

    override public void OnDestroy()
    {
        // Only the capturing menu also asks the manager to hide the menu.
        if(G.UiMgr.GetCapturePage() == this)
        {
            G.UiMgr.ReleaseCapturePage();
            G.UiMgr.HideMenu();
        }
        base.OnDestroy();
    }

    public override	bool UiEvent_MouseDown(int button)
    {
        base.UiEvent_MouseDown(button);

        // A left or right press outside the page, or over a hole in its mask, releases capture and
        // hides the menu. The event is always reported as unhandled.
        if (button == 0 || button == 1)
        {
            if ( !IsMouseInPage() )
            {
                G.UiMgr.ReleaseCapturePage();
                G.UiMgr.HideMenu();
                return false;
            }
        }
        return false;
    }

    public override	bool UiEvent_MouseUp(int button)
    {
        base.UiEvent_MouseUp(button);
        // Always false, whatever the base returns.
        return false;
    }

    public override void Main()
    {
        return;
    }
}
