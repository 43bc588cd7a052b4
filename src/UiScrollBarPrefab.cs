/*
 * Holds a size and the textures for a scroll bar. The buttons at the left/top and right/bottom
 * ends each have normal, hover, pressed and disabled images. The drag button has normal, hover and
 * pressed images and no disabled one.
 */
using UnityEngine;

[System.Serializable]
public class UiScrollBarPrefab : MonoBehaviour {
	public UiSize _Size;						//大小
	
	public Texture2D _LTButtonNormal;			//左上角按钮（正常）
	public Texture2D _LTButtonHover;			//左上角按钮（滑过）
	public Texture2D _LTButtonPressed;			//左上角按钮（按下）
	public Texture2D _LTButtonDisable;			//左上角按钮（不可用）
	
	public Texture2D _RBButtonNormal;			//右下角按钮（正常）
	public Texture2D _RBButtonHover;			//右下角按钮（滑过）
	public Texture2D _RBButtonPressed;			//右下角按钮（按下）
	public Texture2D _RBButtonDisable;			//右下角按钮（不可用）
	
	public Texture2D _DragButtonNormal;			//滚动按钮（正常）
	public Texture2D _DragButtonHover;			//滚动按钮（滑过）
	public Texture2D _DragButtonPressed;		//滚动按钮（按下）

	public UiScrollBarPrefab() : base() {
	}
	
	public virtual void Main() 
	{
	}
}
