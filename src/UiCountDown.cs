/*
 * Draws a number box and a cycle box that is rotated around the screen center, with the angle
 * growing by mAnglePerFrame on every Tick.
 */
using UnityEngine;

[System.Serializable]
public class UiCountDown : UiControl
{
	public	UiBox	mNumber;
	public 	UiBox	mCycle;

	public float	mAnglePerFrame;

	float	mAngleCount;

	Vector2	pivotPoint;

	public override void Init ()
	{
		// The pivot comes from the screen size at Init; a Draw before Init rotates around (0,0).
		pivotPoint = new Vector2(Screen.width/2,Screen.height/2);
	}

	public override void Tick (float deltaTime)
	{
		// The increment ignores deltaTime, so the rotation speed follows the tick rate, and the
		// angle grows without bound.
		mAngleCount += mAnglePerFrame;
	}		

	public virtual void Reset()
	{
		mAngleCount = 0;
	}

	protected override void Draw( UiRenderState renderState )
	{
		if( Event.current.type != EventType.repaint )
			return;

		mNumber.Render( renderState );

		GUIUtility.RotateAroundPivot( (float)mAngleCount, pivotPoint );	
		
		mCycle.Render( renderState );
		
		// Rotating back by the same angle restores GUI.matrix, so later controls draw unrotated.
		GUIUtility.RotateAroundPivot( -(float)mAngleCount, pivotPoint );	
	}
	
	public override void Main() 
	{
	}

}
