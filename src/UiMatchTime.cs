/*
 * Builds a transparent off-screen texture laid out for six digits in three pairs with two
 * separators, clipped to the control rect, and draws it at native size. Only the separator images
 * are blended into it. The texture is created on the first repaint that finds a prefab with both
 * textures and a non-zero size.
 */
using UnityEngine;
using System;

[Serializable]
public class UiMatchTime : UiControl 
{	
	[Serializable]
	public struct NumberBit
	{
		public int	num1H;
		public int	num1L;
		public int	num2H;
		public int	num2L;
		public int	num3H;
		public int	num3L;
		public NumberBit(int num)
		{
			num1H   = num;
			num1L   = num;
			num2H   = num;
			num2L   = num;
			num3H   = num;
			num3L   = num;
		}
	}

	public UiTimePrefab _TimePrefab;
	public float		_Time;

	private Texture2D	_DrawTexture;
	private NumberBit	_NumberBit;

	public	UiMatchTime()
	{
		// All six digit slots start at -1.
		_NumberBit	= new NumberBit(-1);
	}	
	
    public override	void Init()
    {
        return;
    }

    protected override void Draw(UiRenderState renderState)
    {
		if(Event.current.type != EventType.Repaint)
		{
			return;
		}

		UpdateTexture();
		
		if(_DrawTexture)
		{
			GUI.BeginGroup(GetRect());
			GUI.DrawTexture(new Rect(0,0,_DrawTexture.width,_DrawTexture.height),_DrawTexture,ScaleMode.StretchToFill,GuiCtrl.HasAlpha(_DrawTexture) );
			GUI.EndGroup();	
		}
    }

    private void UpdateTexture()
    {	
		if(!_TimePrefab)
		{
			return;
		}

		Texture2D	tNum	= _TimePrefab.GetNumberTexture();
		if(!tNum)
		{
			return;
		}
		Texture2D	tSplit	= _TimePrefab.GetSplitTexture();
		if(!tSplit)
		{
			return;
		}

		Rect rtParent	= GetRect();
		if(!_DrawTexture)
		{
			// Full layout width: digits 20 wide, 2-pixel spacing and 8-pixel separators give 120 +
			// 6 + 16 = 142. The texture takes the smaller of this and the rect size.
			int	width	= _TimePrefab.GetNumberWidth() * 6
						+ _TimePrefab.GetNumberSpace() * 3
						+ _TimePrefab.GetSplitWidth() * 2;
			int	height	= _TimePrefab.GetNumberHeight();

			int drawWidth	= (int)Mathf.Min(rtParent.width, width);
			int drawHeight	= (int)Mathf.Min(rtParent.height, height);

			// With a zero dimension nothing is created, and the next repaint tries again.
			if(drawWidth == 0 || drawHeight == 0)
			{
				return;
			}

			_DrawTexture	= new Texture2D(drawWidth, drawHeight
											, TextureFormat.ARGB32, false);

			_DrawTexture.wrapMode	= TextureWrapMode.Clamp;
			// Every pixel is cleared to transparent before separators are blended in.
			for(int i = 0; i < drawWidth; ++i)
			{
				for(int j = 0; j < drawHeight; ++j)
				{
					_DrawTexture.SetPixel(i	, j, Color.clear);
				}
			}

		}

		DrawSplit();
    }

	private void DrawSplit()
	{
		if(!_DrawTexture)
		{
			return;
		}

		// The first separator follows two digits, one spacing and its left space: digit 20,
		// spacing 2 and left space 3 put it at x = 45.
		int offX	= _TimePrefab.GetNumberWidth() * 2
					+ _TimePrefab.GetNumberSpace()
					+ _TimePrefab.GetSplitLeftSpace()
					;
		int offY	= _TimePrefab.GetSplitOffsetY();

		Texture2D	tSplit	= _TimePrefab.GetSplitTexture();	
				
		UiRender.AlphaBlend(_DrawTexture, offX, offY, tSplit, 0, 0, tSplit.width, tSplit.height);

		// The second x adds the separator width, its right space and the first x again: width 8
		// and right space 3 give 45 + 8 + 3 + 45 = 101.
		offX		+= tSplit.width + _TimePrefab.GetSplitRightSpace() + offX;
		UiRender.AlphaBlend(_DrawTexture, offX, offY, tSplit, 0, 0, tSplit.width, tSplit.height);
	}

	public override void Main()
	{

	}
}
