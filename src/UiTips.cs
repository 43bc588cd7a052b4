/*
 * Tooltip page that starts transparent and can place itself beside the mouse. BeforeOnShow zeroes
 * the alpha and restarts the FadeShow timer. FadeShow, when ticked, moves a linear value from 0 to
 * 1 over _UseTime seconds for a caller to apply. SetContain is an empty virtual hook that
 * subclasses can override to fill the tip from a UiTipsInfo.
 */
using UnityEngine;

[ System.Serializable ]
public class UiTips : UiPage
{
	/// <summary>
	/// Gap in GUI units between the cursor and the tip.
	/// </summary>
	private const int MOUSE_WIDTH = 15;
	private const int MOUSE_HEIGHT = 15;

	private FadeShow _FadeShow = new FadeShow();

	public override void		BeforeOnShow()
	{
		SetAlpha( 0 );
		_FadeShow.Reset();
	}

	public virtual void SetContain( UiTipsInfo info )
	{
	}

    private void AutoMoveTo()
    {
		Vector2 mousePos = UiManager.ScreenToGUIPoint( InputManager.GetMousePosition() );
		// The tip goes 15 units right of and below the cursor, and flips left or above when it
		// would cross the screen edge. Example: mouse x 900, width 200 and screen 1024 give 1115 >
		// 1024, so X becomes 700.
		if( mousePos.x + MOUSE_WIDTH + GetWidth() <= Screen.width )
			SetX( (int)(mousePos.x + MOUSE_WIDTH ) );
		else
			SetX( (int)(mousePos.x - GetWidth() ) );

		if( mousePos.y + MOUSE_HEIGHT + GetHeight() <= Screen.height )
			SetY( (int)(mousePos.y + MOUSE_HEIGHT ) );
		else 
			SetY( (int)(mousePos.y - GetHeight() ) );
    }

    [System.Serializable]
    public class FadeShow
    {
        // State
        public float _UseTime = 0.2f;

        private float _ProcessVal;
        private float _CurVal;

        public void Reset()
        {
            _ProcessVal = 0.0f;
            _CurVal = 0.0f;
        }

        public float GetCurValue()      { return _CurVal; }
        /// <summary>
        /// Finished once progress reaches 1. The last Tick can overshoot: with _UseTime 0.2 and a
        /// step of 0.15, progress goes 0.75, then 1.5.
        /// </summary>
        public bool IsFinish()      { return _ProcessVal >= 1.0f; }

        public void Tick(float deltaTime)
        {
            if (IsFinish())
                return;

            _ProcessVal += (deltaTime / _UseTime);
            _CurVal = MathExf.EaseLinear(0.0f, 1.0f, _ProcessVal);
        }
    }
}
