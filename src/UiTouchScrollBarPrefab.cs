/*
 * Holds one vertical and one horizontal UiTouchScrollBar, each created in the constructor with its
 * type and returned by its getter.
 */
using UnityEngine;

[System.Serializable]
public class UiTouchScrollBarPrefab : MonoBehaviour {

	public UiTouchScrollBar mScrollbarVertical;
	public UiTouchScrollBar mScrollbarHorizontal;

	public UiTouchScrollBarPrefab() : base() {
		mScrollbarVertical = new UiTouchScrollBar(UiTouchScrollBar.Type.Vertical);
		mScrollbarHorizontal = new UiTouchScrollBar(UiTouchScrollBar.Type.Horizontal);
	}

	public virtual UiTouchScrollBar GetVertical()
	{
		return mScrollbarVertical;
	}

	public virtual UiTouchScrollBar GetHorizontal()
	{
		return mScrollbarHorizontal;
	}
	
	public virtual void Main() 
	{
	}
}
