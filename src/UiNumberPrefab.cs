/*
 * Holds a texture laid out as ten equal-width cells in a row, plus a spacing value. The cell width
 * is the texture width divided by 10 with integer division, so a 105-pixel texture gives 10-pixel
 * cells.
 */
using UnityEngine;

[System.Serializable]
public class UiNumberPrefab : MonoBehaviour {

	public Texture2D _NumberTexture;
	public int _NumberSpace;

	public UiNumberPrefab() : base(){
		_NumberTexture = null;
		_NumberSpace = 0;
	}

	public virtual int GetNumberSpace()
	{
		return _NumberSpace;
	}

	public virtual Texture2D GetNumberTexture()
	{
		return _NumberTexture;
	}
		
	public virtual int GetNumberWidth()
	{
		return _NumberTexture.width / 10;
	}

	public virtual int GetNumberHeight()
	{
		return _NumberTexture.height;
	}

	public virtual void Main() {	
	}
}
