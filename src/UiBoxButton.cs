/*
 * Draws a button and then an extra UiBox on top of it, positioned and clipped inside the button's
 * rect.
 */
using UnityEngine;

[System.Serializable]
public class UiBoxButton : UiButton
{
	public UiBox	mBox;

	public UiBoxButton():base()
	{
		mBox = new UiBox();
	}

	public UiBoxButton(UiBoxButton other):base(other)
	{
		// Builds a new UiBox from the other button's box, so the copy does not share the box
		// instance.
		mBox = new UiBox( other.mBox );
	}

	public virtual void SetBoxTexture( Texture2D tex )
	{
		mBox.SetTexture( tex );
	}

	protected override void Draw( UiRenderState renderState )
	{
		base.Draw (renderState);

		// The group moves the origin to GetRect(), so the box's coordinates are relative to the
		// button.
		GUI.BeginGroup( GetRect() );	

		mBox.Render( renderState );

		GUI.EndGroup();
	}		

    public override void Main()
    { 
    }
}
