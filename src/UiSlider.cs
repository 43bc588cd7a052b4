/*
 * Integer slider control drawn through Unity's immediate-mode GUI slider, either horizontal or
 * vertical, and styled from optional textures. Init places thumb padding on the trailing side and
 * sizes the thumb from the normal texture. Each Draw reapplies the textures, lets GUI update the
 * value, and calls the ISliderNotify listener when the truncated integer changed.
 */
using UnityEngine;
using System;

[ System.Serializable ]
public class UiSlider : UiControl
{
	public UiSliderDir			_sliderDir = UiSliderDir.Horizontal;
	/// <summary>
	/// Stored as an int, while the GUI slider works in floats. Each Draw truncates the returned
	/// value.
	/// </summary>
	public int					_curValue;
	public int					_minValue;
	public int					_maxValue = 100;
	public Texture2D			_SliderTex;
	public Texture2D			_SliderThumbNormal;
	public Texture2D			_SliderThumbHover;
	public Texture2D			_SliderThumbActive;
	public int					_ThumbPadding = 5;
	public ISliderNotify		_notify;
	
	private GUIStyle			_sliderStyle = new GUIStyle();
	private GUIStyle			_thumbStyle = new GUIStyle();
	
	// Methods
	public override void Init()
	{
		switch( _sliderDir )
		{
		case UiSliderDir.Horizontal:
			// Padding goes on the right for horizontal sliders and on the bottom for vertical
			// ones. Any other direction value leaves it unset.
			_thumbStyle.padding.right = _ThumbPadding;	
			break;
		case UiSliderDir.Vertical:
			_thumbStyle.padding.bottom = _ThumbPadding;	
			break;
		}
		
		if( _SliderThumbNormal != null )
		{
			// The thumb's fixed size is set only when a normal texture exists. Otherwise the style
			// keeps its own sizing.
			_thumbStyle.fixedWidth = _SliderThumbNormal.width;
			_thumbStyle.fixedHeight = _SliderThumbNormal.height;
		}
	}

	public void SetNotify( ISliderNotify notify )	{ _notify = notify; }
	
	public int GetCurValue()						{ return _curValue; }	
	/// <summary>
	/// Neither clamps nor notifies. The value reaches the slider on the next Draw.
	/// </summary>
	public void SetCurValue( int val )				{ _curValue = val; }	
	
	public void SetMinValue( int val )				{ _minValue = val; }
	public void SetMaxValue( int val )				{ _maxValue = val; }
	public void SetDir( UiSliderDir dir )			{ _sliderDir = dir; }

	protected override void Draw( UiRenderState renderState )
	{
		EventType type = Event.current.type;
		// Only repaint, mouse and Ignore events reach the GUI slider. Layout, keyboard and other
		// events return early.
		if( type != EventType.Repaint && 
			type != EventType.MouseDown && 
			type != EventType.MouseUp && 
			type != EventType.MouseDrag && 
			type != EventType.Ignore )
			return;

		if( _SliderTex != null )
			_sliderStyle.normal.background = _SliderTex;
		
		if( _SliderThumbNormal != null )
			_thumbStyle.normal.background = _SliderThumbNormal;
		
		if( _SliderThumbHover != null )
			_thumbStyle.hover.background = _SliderThumbHover;
		
		if( _SliderThumbActive != null )
			_thumbStyle.active.background = _SliderThumbActive;

		int oldVal = _curValue;
		switch( _sliderDir )
		{
		case UiSliderDir.Horizontal:
			// The cast truncates, so a drag that lands at 57.9 stores 57.
			_curValue = (int)GUI.HorizontalSlider( GetRect(), _curValue, _minValue, _maxValue, _sliderStyle, _thumbStyle );
			break;
		case UiSliderDir.Vertical:
			// Max and min are passed in that order as the slider's top and bottom values, so the
			// maximum sits at the top.
			_curValue = (int)GUI.VerticalSlider( GetRect(), _curValue, _maxValue, _minValue, _sliderStyle, _thumbStyle );
			break;
		}

		// The listener fires only when the integer value actually changes, never on every drag
		// event.
		if( oldVal != _curValue )
		{
			if( _notify != null )
				_notify.OnChange( this );
		}
	}
}
