/*
 * A page that can open as a modal over a darkened full-screen backdrop, and that the user can drag
 * around the screen. While the modal flag is set, Show and Hide go to ShowModal and CloseModal.
 * Those register and unregister the dialog with the UI manager, and CloseModal resets the backdrop
 * fade. DoUpdate advances that fade, and DrawDark reads it on each repaint. DoGUI draws the
 * backdrop, then the page at its alpha, then handles click-to-focus and dragging, and consumes the
 * mouse event when either applies. UiEvent_MouseUp ends the drag and releases the mouse capture
 * taken on mouse down.
 */
using UnityEngine;
using System;

[Serializable]
public class UiDialog : UiPage
{				
	public	bool 	_DragHoldDialog = false;			
	public	UiModalProperty	_ModalProperty;
	/// <summary>
	/// Set by ShowModal and cleared by CloseModal. Show and Hide check it to choose the modal path.
	/// </summary>
	bool 	_IsModal   = false;
	/// <summary>
	/// Set only by a left press inside the page and cleared on mouse up. It gates movement on
	/// MouseDrag.
	/// </summary>
	bool 	_IsDraging = false;	
	
	public bool IsModal (){
		return _IsModal;
	}
	
	public void ShowModal (){
		_IsModal = true;
		G.UiMgr.OpenModal( this );
		// Calls the base page's Show, not this class's override. The override would call ShowModal
		// again and recurse while the flag is set.
		base.Show();
	}
	
	public void CloseModal (){
		base.Hide();
		G.UiMgr.CloseModal(this);
		_IsModal = false;
		// Resetting the fade here means the next ShowModal starts its darkening from whatever
		// Reset sets.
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
		// The fade only advances while the page is visible, because the early return above skips
		// hidden pages.
		if(_ModalProperty._BackDark._DarkWhenModal)
			_ModalProperty._BackDark.Tick(deltaTime);
	}
	
	public override void DoGUI( UiGuiState guiState ) {
		if( !IsVisible()  )
			return;
		UiRenderState 	renState = new UiRenderState(guiState);
		// When the manager reports that this event is to be skipped under the modal rules, the
		// dialog neither draws nor handles input for it.
		if( G.UiMgr.IsSkipEventModal(this,renState) )
			return;				
		
		string name = GetName();
		if( !String.IsNullOrEmpty( name )){
			// The zero-size empty label exists only to carry the page name as a named GUI control.
			GUI.SetNextControlName( name );
			GUI.Label(new Rect(0,0,0,0),String.Empty);	
		}
		
		// The resolution state pushed here is popped after EndScale, so the two scopes nest in
		// reverse order.
		if(IsScaleWithResolution()){
			UiScaleSetup.PushState();
			GUI.matrix = G.UiMgr.GetResolutionMat();
		}
		
		if( _PageProperty._Scale.IsVaild() ){
			G.UiMgr.BeginScale(_PageProperty._Scale);
		}
		
		bool bTriggerMouseDonwNow = false;		
		UiPage	focusPage = G.UiMgr.GetFocusPage();					
		// A mouse-down inside a page that lacks focus is only recorded here. Raising and focusing
		// happen after drawing, and the event is used at the very end.
		if ( focusPage != this) {
			if( Event.current.type == EventType.MouseDown ){
				UiRect uiRect = GetUiRect();
				if(uiRect.IsPointInRect(Event.current.mousePosition) ){
					bTriggerMouseDonwNow = true;	
				}
			}
		}
		
		// The backdrop is drawn before BeginGroup, so it is not clipped to the dialog rectangle.
		DrawDark();
		
		//change alpha
		Rect rect = _GetRealRect();
		SetRect(rect);
		GUI.BeginGroup(rect);		
		// All three GUI colors are saved and then restored after drawing, so the page alpha does
		// not carry over into later pages.
		Color backupColor  		=	GUI.color;
		Color backupContentColor =	GUI.contentColor;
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
		
		if( _DragHoldDialog ){
			// A left or right press inside the page captures the mouse for this dialog, but only a
			// left press inside the drag rect starts dragging.
			if( Event.current.type==EventType.MouseDown )
				if(Event.current.button==0||Event.current.button==1){
				if( IsMouseInPage() ){					
					if( Event.current.button==0 && IsMouseInDragRect() ){
						_IsDraging = true;				
					}
					G.UiMgr.SetCapturePage(this,Event.current.mousePosition,(EUM_MouseButton)Event.current.button);
					bConsumeEvent = true;
				}
			}
			if( Event.current.type == EventType.MouseDrag ){						
					if(G.UiMgr.GetCapturePage()==this
					&& G.UiMgr.GetCapturePage_Btn()==EUM_MouseButton.Left 
					&& _IsDraging) {
					UiRect uiRect = null;
						uiRect = GetUiRect();
					
					Vector2 delta		=	G.UiMgr.GetMouseDelta();	
						float 	x 			= delta.x;
						float 	y 			= delta.y;
						// The rect is shifted by the manager's mouse delta. The move is applied
						// only if the shifted rect still contains the pointer.
						uiRect.Offset((int)x,(int)y);
					if( uiRect.IsPointInRect(Event.current.mousePosition) ){						
						SetX((int)(x+GetX()));
						SetY((int)(y+GetY()));
						
						//防止拖出屏幕
						Rect	feedBackRect			=	new Rect();
						feedBackRect		=	GetRect();
						// Each axis is shifted back by its overshoot so that at least half the
						// dialog stays on screen. For example, with width 200 and x at -150, the
						// rect is 50 past the -100 limit, so X grows by 50.
						if( feedBackRect.x < -feedBackRect.width / 2 ){
							SetX( (int)(-feedBackRect.width / 2  -feedBackRect.x + GetX()) );
						}else if( feedBackRect.x > Screen.width - feedBackRect.width / 2 ){
							SetX( (int)(Screen.width - feedBackRect.width / 2 - feedBackRect.x + GetX()) );
						}
						if( feedBackRect.y < -feedBackRect.height / 2 ){
							SetY( (int)(-feedBackRect.height / 2 - feedBackRect.y + GetY()) );
						}else if( feedBackRect.y > Screen.height - feedBackRect.height / 2 ){
							SetY( (int)(Screen.height - feedBackRect.height / 2 - feedBackRect.y + GetY()) );
						}								
											
						bConsumeEvent = true;
					}
				}									
			}			
		}
		
		if( _PageProperty._Scale.IsVaild() ){
			G.UiMgr.EndScale();	
		}
		if(IsScaleWithResolution())
			UiScaleSetup.PopState();
		
		// Use is called last, after the scale states are popped, so pages handled later see the
		// event as already used.
		if( bConsumeEvent )
			Event.current.Use();
	}
	
	void DrawDark(){
		{
			// The dark overlay is drawn only on Repaint. Afterwards only GUI.color's alpha and the
			// GUI matrix are put back.
			if( Event.current.type == EventType.Repaint ){
				// The alpha comes from the fade that DoUpdate ticks. The identity matrix lets the
				// black texture cover the whole screen whatever the resolution or page scale.
				if(_IsModal){
					if(_ModalProperty._BackDark._DarkWhenModal){
						float backupAlpha = GUI.color.a;
						float bkColorAlpha = _ModalProperty._BackDark.GetCurValue();
						Color color = GUI.color;
						color.a = bkColorAlpha;
						GUI.color = color;
						Matrix4x4 backupMatrix = GUI.matrix;
						GUI.matrix = Matrix4x4.identity;
						GUI.DrawTexture( new Rect(0,0,Screen.width,Screen.height),G.UiMgr.GetBlackTexture() );
						GUI.matrix = backupMatrix;
						
						float extraAlpha = backupAlpha;
						Color extraColor = GUI.color;
						extraColor.a = extraAlpha;
						GUI.color = extraColor;
					}
				}
			}
		}	
	}
	
	/// <summary>
	/// The whole page rectangle serves as the drag handle.
	/// </summary>
	bool IsMouseInDragRect(){
		UiRect uiRect = null;
			uiRect = GetUiRect();
		if( uiRect.IsPointInRect(Event.current.mousePosition) )
			return true;
		return false;
	}
	
	public override bool UiEvent_MouseUp (int button)
	{
		_IsDraging = false;
		// Capture is released only if this dialog holds it, so another page's capture is left in
		// place.
		bool ret = base.UiEvent_MouseUp(button);	
		if(G.UiMgr.GetCapturePage()==this)
			G.UiMgr.ReleaseCapturePage();
		return ret;
	}	
	
	public override void Main (){}
};
