/*
 * Animates a box's alpha on a repeating interval. Tick adds time only while the box is visible,
 * and each time _TimeInterval passes, DoChange either toggles alpha between 0 and 1 (Flash) or
 * flips the fade target so that Fade eases back and forth.
 */
using UnityEngine;

[System.Serializable]
public class UiAnimBox : UiBox
{
	public float		_TimeInterval;
	public EANIM_BOX_TYPE	_AnimType;
	public float		_MoveTargetAlpha;
	
	/// <summary>
	/// Seconds since the last interval change. The copy constructor does not copy it, so a copy
	/// starts at zero.
	/// </summary>
	private float 	_TimePass;
	public UiAnimBox() : base()
	{
	}

	public UiAnimBox( UiAnimBox other ) : base( other )
	{
		_MoveTargetAlpha	= other._MoveTargetAlpha;
		_TimeInterval		= other._TimeInterval;
		_AnimType			= other._AnimType;

	}

	public virtual void Reset()
	{
		_TimePass = 0;
		SetAlpha( 1 );
	}

	public override void Tick( float deltaTime )
	{
		if ( !IsVisible() )
			return;
				
		_TimePass += (float)deltaTime;
	
		// Fade lerps from the current alpha on every tick with t = _TimePass / _TimeInterval, so
		// alpha lands exactly on the target when t reaches 1 at the end of the interval.
		if (EANIM_BOX_TYPE.Fade == _AnimType)
			_Alpha = Mathf.Lerp(_Alpha, (float)_MoveTargetAlpha, (float)_TimePass / _TimeInterval);

	    if ( _TimePass >= _TimeInterval )
	    {
			DoChange();
			_TimePass = 0;
	    }
	}

	private void DoChange()
	{
		switch ( _AnimType )
		{
			case EANIM_BOX_TYPE.Flash:
			{
				// Example: Flash with an interval of 0.5, starting at alpha 1, drops to 0 at 0.5 s
				// and returns to 1 at 1.0 s.
				SetAlpha( _Alpha > 0 ? 0 : 1 );
			}
			break;

			case EANIM_BOX_TYPE.Fade:
			{
				_MoveTargetAlpha = _Alpha > 0 ? 0 : 1;
			}
			break;
		}
	}

	public override void Main ()
	{
				
	}
}
