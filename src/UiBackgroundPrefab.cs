/*
 * Draws a texture as a nine-slice background. Draw cuts the texture into four fixed-size corners,
 * four edges and a center using _StretchRect, then places them in the target rect so that only the
 * edges and the center change size. A corner is drawn only when its source area is not empty. Each
 * edge and the center is drawn only when its StretchType is Stretch; with Tile that piece is not
 * drawn by this code.
 */
using UnityEngine;

[System.Serializable]
public class UiBackgroundPrefab : MonoBehaviour {
	
	[System.Serializable]
	public enum StretchType {
		Stretch,
		Tile
	};
	
	public Texture2D _Texture;	//纹理
	/// <summary>
	/// left and top act as the widths of the left and top borders, but right and bottom are used as
	/// the texture x and y where the right and bottom borders begin, not as border widths.
	/// </summary>
	public RectOffset _StretchRect;	//拉伸变形区域
	public StretchType _LeftType;		//左边界拉伸方式
	public StretchType _RightType;		//右边界拉伸方式
	public StretchType _TopType;		//上边界拉伸方式
	public StretchType _BottomType;		//下边界拉伸方式
	public StretchType _CentenType;		//中心区域拉伸方式

	public UiBackgroundPrefab() : base() {
		_Texture = null;
		_StretchRect = new RectOffset();
		_LeftType = StretchType.Stretch;
		_RightType = StretchType.Stretch;
		_TopType = StretchType.Stretch;
		_BottomType = StretchType.Stretch;
		_CentenType = StretchType.Stretch;
	}
	
	public virtual void Draw(Rect rect)
	{
		if (!_Texture)
			return;
		bool hasAlpha = GuiCtrl.HasAlpha(_Texture);
		// The destination rects start at (0,0), so a GUI group is opened only when rect is offset;
		// at the origin, local and outer coordinates already match.
		bool bGUIGroup = rect.x != 0 || rect.y != 0;
		// 绘制背景的时候先设置好偏移位置
		if( bGUIGroup )
			GUI.BeginGroup( rect );
		

		// Example: a 64x64 texture with left 16, top 16, right 48 and bottom 48 gives 16x16
		// corners, a 32x16 top edge and a 32x32 center source.
		Rect srcLeftTop = new Rect(0, 0, _StretchRect.left, _StretchRect.top);
		Rect srcRightTop = new Rect(_StretchRect.right, 0, _Texture.width - _StretchRect.right, _StretchRect.top);
		Rect srcLeftBottom = new Rect(0, _StretchRect.bottom, _StretchRect.left, _Texture.height - _StretchRect.bottom);
		Rect srcRightBottom = new Rect(_StretchRect.right, _StretchRect.bottom, _Texture.width - _StretchRect.right, _Texture.height - _StretchRect.bottom);
		
		Rect srcTop = new Rect(_StretchRect.left, 0, _StretchRect.right - _StretchRect.left, _StretchRect.top);
		Rect srcBottom = new Rect(_StretchRect.left, _StretchRect.bottom, _StretchRect.right - _StretchRect.left, _Texture.height - _StretchRect.bottom);
		Rect srcLeft = new Rect(0, _StretchRect.top, _StretchRect.left, _StretchRect.bottom - _StretchRect.top);
		Rect srcRight = new Rect(_StretchRect.right, _StretchRect.top, _Texture.width - _StretchRect.right, _StretchRect.bottom - _StretchRect.top);
		
		Rect srcCenter = new Rect(_StretchRect.left, _StretchRect.top, _StretchRect.right - _StretchRect.left, _StretchRect.bottom - _StretchRect.top);
		
		Rect dstLeftTop = new Rect(0, 0, _StretchRect.left, _StretchRect.top);
		Rect dstRightTop = new Rect(rect.width - srcRightTop.width, 0, srcRightTop.width, _StretchRect.top);
		Rect dstLeftBottom = new Rect(0, rect.height - srcLeftBottom.height, _StretchRect.left, srcLeftBottom.height);
		Rect dstRightBottom = new Rect(rect.width - srcRightBottom.width, rect.height - srcRightBottom.height, srcRightBottom.width, srcRightBottom.height);
		
		// Continuing the example in a 200x100 rect: the top and bottom edges become 168 wide, the
		// left and right edges 68 high, and the center 168x68, while the corners stay 16x16.
		Rect dstTop = new Rect(_StretchRect.left, 0, (rect.width - dstLeftTop.width - dstRightTop.width), _StretchRect.top);
		Rect dstBottom = new Rect(_StretchRect.left, rect.height - dstLeftBottom.height, (rect.width - dstLeftBottom.width - dstRightBottom.width), dstLeftBottom.height);
		Rect dstLeft = new Rect(0, _StretchRect.top, _StretchRect.left, rect.height - dstLeftTop.height - dstLeftBottom.height);
		Rect dstRight = new Rect(rect.width - srcRightTop.width, _StretchRect.top, srcRightTop.width, rect.height - dstRightTop.height - dstRightBottom.height);
		
		Rect dstCenter = new Rect(_StretchRect.left, _StretchRect.top, dstTop.width, dstLeft.height);
		
	
        // 绘制9个方块 每个区域的实际大小均是前面定义的
        if( srcLeftTop.width > 0 && srcLeftTop.height > 0 )
		    UiRender.DrawTexture(dstLeftTop, _Texture, srcLeftTop, hasAlpha);
		
		// A corner is skipped when its source area has zero width or height; for example, right
		// equal to the texture width removes both right corners.
		if( srcRightTop.width > 0 && srcRightTop.height > 0 )
		    UiRender.DrawTexture(dstRightTop, _Texture, srcRightTop, hasAlpha);
		
		if( srcLeftBottom.width > 0 && srcLeftBottom.height > 0 )
		   UiRender.DrawTexture(dstLeftBottom, _Texture, srcLeftBottom, hasAlpha);
		
		if( srcRightBottom.width > 0 && srcRightBottom.height > 0 )
		   UiRender.DrawTexture(dstRightBottom, _Texture, srcRightBottom, hasAlpha);
		
		// Edges and the center have no size check; whether they draw depends only on their
		// StretchType.
		if (_TopType == StretchType.Stretch)
		   UiRender.DrawTexture(dstTop, _Texture, srcTop, hasAlpha);
			
		if (_BottomType == StretchType.Stretch)
		   UiRender.DrawTexture(dstBottom, _Texture, srcBottom, hasAlpha);
			
		if (_LeftType == StretchType.Stretch)
		   UiRender.DrawTexture(dstLeft, _Texture, srcLeft, hasAlpha);
			
		if (_RightType == StretchType.Stretch)
		   UiRender.DrawTexture(dstRight, _Texture, srcRight, hasAlpha);
		
		if (_CentenType == StretchType.Stretch)
		   UiRender.DrawTexture(dstCenter, _Texture, srcCenter, hasAlpha);
		
		// Closes the group only if it was opened above, so Begin and End calls stay paired.
		if( bGUIGroup )
			GUI.EndGroup();
	}
	
	public virtual void Main() 
	{
	}
}
