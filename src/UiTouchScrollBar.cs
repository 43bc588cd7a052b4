/*
 * Draws a scroll bar thumb from one texture, sized along its length to the length asked for. When
 * _StretchRect has an extent along the bar, only that band of the texture is stretched and the two
 * ends keep their pixel size, like a nine-slice on one axis; otherwise the whole texture is
 * stretched. GetWidth and GetHeight give the bar's thickness across its axis and, along its axis,
 * the length of the fixed ends. The scroll view subtracts these from its visible area and uses
 * them to place the thumb.
 */
using UnityEngine;
using System;

[Serializable]
public class UiTouchScrollBar
{
	[Serializable]
	public enum Type
	{
		Vertical,
		Horizontal
	}

	protected UiTouchScrollBar.Type _Type;

	public Texture2D _ThumbImage;

	public UiRect _StretchRect;

    //! 构造函数。
	public UiTouchScrollBar(UiTouchScrollBar.Type type)
	{
        this._Type = UiTouchScrollBar.Type.Vertical;           
        this._StretchRect = new UiRect();
		this._Type = type;
	}

	public int GetWidth()
	{
		if (this._Type == UiTouchScrollBar.Type.Vertical)
		{
			if (this._ThumbImage)
			{
				return this._ThumbImage.width;
			}
		}
		else if (this._Type == UiTouchScrollBar.Type.Horizontal && this._ThumbImage)
		{
			// This is the size of the two fixed ends, left plus right. For example, a texture 40
			// wide with a stretch x of 10 and a width of 20 gives 10 + 20 = 30.
			return this._StretchRect.x + (this._ThumbImage.width - this._StretchRect.width);
		}
		return 0;
	}

	public int GetHeight()
	{
		if (this._Type == UiTouchScrollBar.Type.Horizontal)
		{
			if (this._ThumbImage)
			{
				return this._ThumbImage.height;
			}
		}
		else if (this._Type == UiTouchScrollBar.Type.Vertical && this._ThumbImage)
		{
			// This is the fixed top band plus the fixed bottom band. For a texture 64 high with a
			// stretch y of 16 and a height of 32, it is 16 + 16 = 32, the shortest height at which
			// a sliced thumb is drawn.
			return this._StretchRect.y + (this._ThumbImage.height - this._StretchRect.height);
		}
		return 0;
	}

	public Rect Draw(int posX, int posY, int length)
	{
		return this.Draw(posX, posY, length, 1f);
	}

	public Rect Draw(int posX, int posY, int length, float alpha)
	{
		if (!this._ThumbImage)
		{
			return new Rect(0f, 0f, 0f, 0f);
		}
		Rect rect = new Rect(0f, 0f, 0f, 0f);
		// Render state is pushed only on Repaint and popped under the same test at the end. Layout
		// and input passes still work out the returned rectangle but draw nothing.
		if (Event.current.type == EventType.Repaint)
		{
			UiRender.PushState();
			UiRender.SetStateAlpha(alpha);
		}
		if (this._Type == UiTouchScrollBar.Type.Vertical)
		{
			// With no stretch band, the whole texture is scaled to the length. A length of 0 or
			// less draws nothing and returns an empty rectangle.
			if (this._StretchRect.height <= 0)
			{
				if (length > 0)
				{
					rect = new Rect((float)posX, (float)posY, (float)this._ThumbImage.width, (float)length);
					if (Event.current.type == EventType.Repaint)
					{
						GUI.DrawTexture(rect, this._ThumbImage, ScaleMode.StretchToFill);
					}
				}
			}
			else
			{
				int topHeight = this._StretchRect.y;
				// The bottom band is whatever part of the texture lies below the stretch band.
				int bottomHeight = this._ThumbImage.height - (this._StretchRect.y + this._StretchRect.height);
				int middleHeight = length - topHeight - bottomHeight;
				// Clamping keeps both ends whole when length is shorter than the two ends
				// together, and the returned height is then longer than the length asked for.
				if (middleHeight < 0)
				{
					middleHeight = 0;
				}
				if (Event.current.type == EventType.Repaint)
				{
					if (topHeight > 0)
					{
						UiRender.DrawTexture(new Rect((float)posX, (float)posY, (float)this._ThumbImage.width, (float)topHeight), this._ThumbImage, new Rect(0f, 0f, (float)this._ThumbImage.width, (float)topHeight));
					}
					if (middleHeight > 0)
					{
						// Only the stretch band of the source texture is scaled to fill
						// middleHeight.
						UiRender.DrawTexture(new Rect((float)posX, (float)(posY + topHeight), (float)this._ThumbImage.width, (float)middleHeight), this._ThumbImage, new Rect(0f, (float)this._StretchRect.y, (float)this._ThumbImage.width, (float)this._StretchRect.height));
					}
					if (bottomHeight > 0)
					{
						UiRender.DrawTexture(new Rect((float)posX, (float)(posY + topHeight + middleHeight), (float)this._ThumbImage.width, (float)bottomHeight), this._ThumbImage, new Rect(0f, (float)(this._StretchRect.y + this._StretchRect.height), (float)this._ThumbImage.width, (float)bottomHeight));
					}
				}
				// For example, ends of 16 and 16 with a length of 100 give a middle of 68 and a
				// returned height of 100.
				rect = new Rect((float)posX, (float)posY, (float)this._ThumbImage.width, (float)(topHeight + middleHeight + bottomHeight));
			}
		}
		else if (this._StretchRect.width <= 0)
		{
			if (length > 0)
			{
				rect = new Rect((float)posX, (float)posY, (float)length, (float)this._ThumbImage.height);
				if (Event.current.type == EventType.Repaint)
				{
					GUI.DrawTexture(rect, this._ThumbImage, ScaleMode.StretchToFill);
				}
			}
		}
		else
		{
			// The same slicing as the vertical case, applied across the x axis.
			int leftWidth = this._StretchRect.x;
			int rightWidth = this._ThumbImage.width - (this._StretchRect.x + this._StretchRect.width);
			int middleWidth = length - leftWidth - rightWidth;
			if (middleWidth < 0)
			{
				middleWidth = 0;
			}
			if (Event.current.type == EventType.Repaint)
			{
				if (leftWidth > 0)
				{
					UiRender.DrawTexture(new Rect((float)posX, (float)posY, (float)leftWidth, (float)this._ThumbImage.height), this._ThumbImage, new Rect(0f, 0f, (float)leftWidth, (float)this._ThumbImage.height));
				}
				if (middleWidth > 0)
				{
					UiRender.DrawTexture(new Rect((float)(posX + leftWidth), (float)posY, (float)middleWidth, (float)this._ThumbImage.height), this._ThumbImage, new Rect((float)this._StretchRect.x, 0f, (float)this._StretchRect.width, (float)this._ThumbImage.height));
				}
				if (rightWidth > 0)
				{
					UiRender.DrawTexture(new Rect((float)(posX + leftWidth + middleWidth), (float)posY, (float)rightWidth, (float)this._ThumbImage.height), this._ThumbImage, new Rect((float)(this._StretchRect.x + this._StretchRect.width), 0f, (float)rightWidth, (float)this._ThumbImage.height));
				}
			}
			rect = new Rect((float)posX, (float)posY, (float)(leftWidth + middleWidth + rightWidth), (float)this._ThumbImage.height);
		}
		if (Event.current.type == EventType.Repaint)
		{
			UiRender.PopState();
		}
		// The scroll view uses this rectangle as the thumb's hit area for mouse presses.
		return rect;
	}

	public void Main()
	{
	}
}
