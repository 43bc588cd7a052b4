/*
 * A page that can open as a modal, like UiDialog, but its DoGUI has no drag movement. While the
 * modal flag is set, Show and Hide go to ShowModal and CloseModal. DoUpdate ticks the backdrop
 * fade, and DoGUI draws the darkened backdrop and then the page at its alpha. A mouse-down inside
 * the page while another page has focus raises this one, focuses it and consumes the event.
 */
using UnityEngine;
using System;

[Serializable]
public class UiDialogValteLin : UiPageValteLin
{				
	public	bool 	_dragHoldDialog;
	/// <summary>
	/// The drag handle rectangle, relative to the page. IsMouseInDragRect uses it when
	/// _dragHoldDialog is false.
	/// </summary>
	public	Rect 	_dragRect;						
	public	UiModalProperty	_ModalProperty;
	bool 	_IsModal   = false;
	bool 	_IsDraging = false;	
	
	public void ShowModal (){
		_IsModal = true;
		G.UiMgr.OpenModal( this );
		// Calls the base Show, so the overridden Show does not loop back into ShowModal.
		base.Show();
	}
	
	public void CloseModal (){
		base.Hide();
		G.UiMgr.CloseModal(this);
		_IsModal = false;
		// Resets the fade so that a later ShowModal starts darkening over again.
		_ModalProperty._BackDark.Reset();
	}
	
	public override void Hide (){
		if(_IsModal)
			CloseModal();
		else base.Hide();
	}
	
	public override void Show (){
		if(_IsModal)
			ShowModal();
		else base.Show();
	}
	
	public override void DoUpdate(float deltaTime){
		if( !IsVisible()  )
			return;
		base.DoUpdate(deltaTime);
		// Ticked only while visible, so the fade pauses while the dialog is hidden.
		if(_ModalProperty._BackDark._DarkWhenModal)
			_ModalProperty._BackDark.Tick(deltaTime);
	}
	
	public override void DoGUI( UiGuiState guiState ) {
		if( !IsVisible()  )
			return;
		UiRenderState 	renState = new UiRenderState(guiState);
		if( G.UiMgr.IsSkipEventModal(this,renState) )
			return;				
		
		string name = GetName();
		if( !String.IsNullOrEmpty( name )){
			GUI.SetNextControlName( name );
			GUI.Label(new Rect(0,0,0,0),String.Empty);	
		}
		
		if(IsScaleWithResolution()){
			UiScaleSetup.PushState();
			GUI.matrix = G.UiMgr.GetResolutionMat();
		}
		
		if( _PageProperty._Scale.IsVaild() ){
			G.UiMgr.BeginScale(_PageProperty._Scale);
		}
		
		bool bTriggerMouseDonwNow = false;		
		UiPage	focusPage = G.UiMgr.GetFocusPage();					
		// Focus changes wait until after drawing. The event is used only at the end, after the
		// scale states are popped.
		if ( focusPage != this) {
			if( Event.current.type == EventType.MouseDown ){
				UiRect uiRect = GetUiRect();
				if(uiRect.IsPointInRect(Event.current.mousePosition) ){
					bTriggerMouseDonwNow = true;
				}
			}
		}
		
		// Drawn outside the group so the overlay is not clipped to the dialog.
		DrawDark();
		
		//change alpha
		Rect rect = _GetRealRect();
		SetRect(rect);
		GUI.BeginGroup(rect);		
		Color backupColor  		=	GUI.color;
		Color backupContentColor	=	GUI.contentColor;
		Color backupBKColor 		=	GUI.backgroundColor;	

		Color color = GUI.color;
		color.a  = _PageProperty._Alpha;
		GUI.color = color;
		Color contentColor = GUI.contentColor;
		contentColor.a = _PageProperty._Alpha;
		GUI.contentColor = contentColor;
		Color bkColor = GUI.backgroundColor;
		bkColor.a = _PageProperty._Alpha;
		GUI.backgroundColor = bkColor;
	
		DrawBackground( renState );
		DrawPage( renState );	
		
		GUI.color = backupColor;
		GUI.contentColor = backupContentColor;
		GUI.backgroundColor = backupBKColor;
				
		GUI.EndGroup();		
		//change alpha end		
		
		bool bConsumeEvent = false;	
		if( bTriggerMouseDonwNow ){
				G.UiMgr.BringUiPageTop( this );
				G.UiMgr.SetFocusPage( this );
			
				bConsumeEvent = true;
		}
		
		if( _PageProperty._Scale.IsVaild() ){
			G.UiMgr.EndScale();	
		}
		if(IsScaleWithResolution())
			UiScaleSetup.PopState();
		
		if( bConsumeEvent )
			Event.current.Use();
	}
	
	void DrawDark(){
		{
			if( Event.current.type == EventType.Repaint ){
				if(_IsModal){
					if(_ModalProperty._BackDark._DarkWhenModal){
						float backupAlpha = GUI.color.a;
						
						Matrix4x4 bkMat = GUI.matrix;
						// The identity matrix makes the overlay span the real screen. The saved
						// matrix is put back after the alpha, so later drawing keeps the page
						// transform.
						GUI.matrix = Matrix4x4.identity;
						float bkColorAlpha = _ModalProperty._BackDark.GetCurValue();
						Color color = GUI.color;
						color.a = bkColorAlpha;
						GUI.color = color;
						GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height),G.UiMgr.GetBlackTexture() );
						
						float extraAlpha = backupAlpha;
						Color extraColor = GUI.color;
						extraColor.a = extraAlpha;
						GUI.color = extraColor;
						
						GUI.matrix = bkMat;
					}
				}
			}
		}	
	}
	
	bool IsMouseInDragRect(){
		UiRect uiRect = null;
		if( _dragHoldDialog )
			uiRect = GetUiRect();
		else{
			// _dragRect is offset by the page position. For example, a rect at (0,0) on a page at
			// (300,200) tests the mouse against a rect at (300,200).
			uiRect = new UiRect(_dragRect);
			uiRect.Offset( GetX() ,GetY() );
		}
		if( uiRect.IsPointInRect(Event.current.mousePosition) )
			return true;
		return false;
	}
	
	public override bool UiEvent_MouseUp (int button)
	{
		_IsDraging = false;		
		// Clears the drag flag before the base page handles the release.
		return base.UiEvent_MouseUp(button);
	}	
	
	public override void Main (){}
};
