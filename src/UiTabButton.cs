/*
 * Button that adds a selected flag and a texture for the selected look. Both are only stored here.
 */
using UnityEngine;

[ System.Serializable ]
public class UiTabButton : UiButton
{
	public bool mIsSelected = false;
	public Texture2D mSelectedTexture = null;
	
	public void SetTextureSelected( Texture2D tex )	{ mSelectedTexture = tex; }
	public Texture2D GetTextureSelected()			{ return mSelectedTexture; }
	public bool IsSelected()						{ return mIsSelected; }
	public void SetSelected( bool val )				{ mIsSelected = val; }
}
