/*
 * Loads a font texture for a whole character set from Resources and extracts single glyphs from
 * it. CharSetInfo gives the cell, GetCharColor reads that cell's pixels, and GetCharData wraps
 * them as CharData in the form DymanicFont.ReplaceDrawChar takes.
 */
using System;
using UnityEngine;

[Serializable]
public class FontTex
{
	private int mFontSize;

	private Texture2D mAllFontTexture;

	private int mRowCharCount;

	private int mLineCharCount;

	private CharSetInfo mCharSetInfo;

	public FontTex(string resPath, int fontSize, CharSetInfo charSetInfo)
	{
		mAllFontTexture = Resources.Load(resPath, typeof(Texture2D)) as Texture2D;
		mFontSize = fontSize;
		mRowCharCount = mAllFontTexture.width / mFontSize;
		mLineCharCount = mAllFontTexture.height / mFontSize;
		mCharSetInfo = charSetInfo;
	}

	public virtual Texture2D GetTexture()
	{
		Texture2D result = mAllFontTexture;
		return result;
	}

	private Color[] GetCharColor(char c)
	{
		Color[] result;
		if ((bool)mAllFontTexture)
		{
			CharPos charPos = mCharSetInfo.GetCharPos(c);
			charPos.mX *= mFontSize;
			charPos.mY *= mFontSize;
			// Cells are counted from the top but GetPixels counts from the bottom, hence the flip.
			// The texture must be readable.
			Color[] pixels = mAllFontTexture.GetPixels(charPos.mX, mAllFontTexture.height - charPos.mY - mFontSize, mFontSize, mFontSize);
			for (int i = 0; i < pixels.Length; i++)
			{
				// Red is copied into alpha, so the glyph's brightness becomes its opacity.
				pixels[i].a = pixels[i].r;
			}
			result = pixels;
		}
		else
		{
			result = null;
		}
		return result;
	}

	public virtual CharData GetCharData(char c)
	{
		CharData result = new CharData(mFontSize, GetCharColor(c));
		return result;
	}
}
