/*
 * Touch-driven button that follows one finger over its hit area and swaps between normal and
 * pressed textures. Each Tick scans the current touches, or none while the UI manager is modal. It
 * adopts a finger that lands on the control, sends OnTouchCtrlDown in the first held frame, and
 * sends OnTouchCtrlUp when that finger lifts, leaves, or all touches vanish. PointOnThis can
 * refine the rectangle test with a transparent-pixel mask, and Draw chooses the texture from the
 * enabled flag and the current state.
 */
using UnityEngine;
using System;

[ System.Serializable ]
public class UiTouchButton : UiControl
{
	public enum EState
	{
		Normal,
		Pressed,
		Disable,
	}
	
	// State
	public Texture2D		_NormalTexture;
	public Texture2D		_PressedTexture;
	public Texture2D		_DisableTexture;
	public bool				_AutoFitSize;
	public Texture2D		_AlphaHitTest;
	public bool				_useShowRect = false;
	public Rect				_showRect;
	
	private EState			_CurState = EState.Normal;
	
	/// <summary>
	/// Finger id currently pressing the button, or -1. IsTouching and the down/up notifications
	/// depend on this sentinel.
	/// </summary>
	private int				_LastFingerId = -1;
	
	// construct
	public UiTouchButton()
	{
		_NormalTexture = null;
		_PressedTexture = null;
		_DisableTexture = null;
		_AutoFitSize = true;
		_AlphaHitTest = null;
	}
	
	/// <summary>
	/// Copies the textures, sizing flag, hit mask and state. The finger id starts at -1 again.
	/// </summary>
	public UiTouchButton( UiTouchButton other ) : base( other )
	{
		_NormalTexture = other._NormalTexture;
		_PressedTexture = other._PressedTexture;
		_DisableTexture = other._DisableTexture;
		_AutoFitSize = other._AutoFitSize;
		_AlphaHitTest = other._AlphaHitTest;
		_CurState = other._CurState;
	}

	// Method
	public void SetTextureNormal( Texture2D tex )		{ _NormalTexture = tex; }
	public Texture2D GetTextureNormal()			{ return _NormalTexture; }
	
	public void SetTexturePressed( Texture2D tex )		{ _PressedTexture = tex; }
	public Texture2D GetTexturePressed()			{ return _PressedTexture; }
	
	public void SetTextureDisable( Texture2D tex )		{ _DisableTexture = tex; }
	public Texture2D GetTextureDisable()			{ return _DisableTexture; }
	
	public void SetAutoSize( bool auto )			{ _AutoFitSize = auto; }

	public bool IsTouching()						{ return _LastFingerId != -1; }

	public override bool PointOnThis( Vector2 point )
	{
		// The point is transformed into the control's space before the rectangle test.
		point = GetPosTransform().GetVector2( point );
		Rect globleRect = GetGlobalRect();
		if( globleRect.Contains( point ) )
		{
			if( _AlphaHitTest )
			{
				// The offsets are truncated to whole pixels.
				int relaX = (int)(point.x -globleRect.x);
				int relaY = (int)(point.y -globleRect.y);
				
				// The row index is flipped because GUI y grows downward while texture rows count
				// from the bottom. Example: height 64 and relaY 10 read row 54. GetPixel needs the
				// texture to be readable.
				Color color = _AlphaHitTest.GetPixel( relaX,_AlphaHitTest.height-relaY );
				// Only fully transparent pixels reject the hit. Any partial alpha counts as on the
				// button.
				if( color.a == 0 )
					return false;					
			}
			
			return true;
		}

		return false;
	}

	public override void Init()
 {
		if( _AutoFitSize && null != _NormalTexture )
		{
			SetWidth( _NormalTexture.width );
			SetHeight( _NormalTexture.height );
		}
	}
	
	protected override void Draw( UiRenderState renderState )
	{
		if( Event.current.type != EventType.Repaint )
			return;

		Rect renderRect = GetRect();
		// The drawn size is forced to the texture size as well, even if the width or height
		// changed after Init.
		if( _AutoFitSize && null != _NormalTexture )
		{
			renderRect.width = _NormalTexture.width;
			renderRect.height = _NormalTexture.height;
		}

		Texture2D tex = GetCurStateTexture();
		if( Event.current.type == EventType.Repaint && tex )
            if( _useShowRect )
			    GUI.DrawTexture( _showRect, tex, ScaleMode.StretchToFill, true );
            else
                GUI.DrawTexture(renderRect, tex, ScaleMode.StretchToFill, true);
	}

	public override void Tick( float deltaTime )
 {
        base.Tick( deltaTime );

		int curTouchCount = 0;
		// A modal UI is treated as no touches, which releases any held finger and sends the up
		// notification.
		if( G.UiMgr.IsModaling() )
			curTouchCount = 0;
		else
            curTouchCount = Input.touchCount;
        if ( curTouchCount == 0 )
        {
			ResetTouch();
        }
        else
        {
            for ( int i = 0 ; i < curTouchCount ; ++i )
            {
		        Touch t = Input.GetTouch( i );
				
				bool bIsInMe = false;		
				{
					Vector2 pos = UiManager.ScreenToGUIPoint( t.position );
					if( PointOnThis( pos ) )
						bIsInMe = true;
				}

				int oldFingerId = _LastFingerId;
				if( bIsInMe )
				{
	                // With several fingers on the control, the later one in the touch list takes
	                // over. oldFingerId is then not -1, so no second down notification is sent.
	                if( _LastFingerId == -1 || _LastFingerId != t.fingerId )
	                    _LastFingerId = t.fingerId;
				}
				// The tracked finger releases when it leaves the control or ends. The down
				// notification fires only on the change from no finger to a held one.
				if( _LastFingerId == t.fingerId )
	                if ( false == bIsInMe || t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled )
						ResetTouch();
	                else
	                {
						if( oldFingerId == -1 )
							NotifyOnTouchDown();
	
						TouchOnMe();
	                }
            }
        }
    }
    
    protected void NotifyOnTouchDown()
    {
        // Listener exceptions are logged so that a failing handler does not interrupt Tick.
        try
        {
            GetMsg().OnTouchCtrlDown( this );
        }
        catch( Exception e )
        {
            Debug.LogError( e );
        }
    }
    
    
	protected void NotifyOnTouchUp()
	{
        try
        {
            GetMsg().OnTouchCtrlUp( this );
        }
        catch( Exception e )
        {
            Debug.LogError( e );
        }
    }
	
	protected Texture2D GetCurStateTexture()
	{
		// A disabled button always shows the disable texture. An enabled one shows the texture for
		// its state, with the normal texture as the fallback.
		if ( IsEnable() == true )
		{
			switch( _CurState )
			{
            case EState.Normal:
				return _NormalTexture;
				
            case EState.Pressed:
				return _PressedTexture;
			}
		}
		else
        {
			return _DisableTexture;
        }
		
		return _NormalTexture;
	}
	
	private void ResetTouch()
	{
		// The up notification fires only when a finger was held, so empty frames calling this
		// repeatedly stay silent.
		if( _LastFingerId != -1 )
			NotifyOnTouchUp();
        _CurState = EState.Normal;
		_LastFingerId = -1;
	}

	private void TouchOnMe()
	{
		// Pressed is kept until ResetTouch returns the state to Normal.
		if( _CurState == EState.Normal )
			_CurState = EState.Pressed;
	}
}
