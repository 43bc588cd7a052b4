/*
 * Caches glyphs on demand in a square texture split into fontSize cells, and evicts the least
 * recently used glyph when the texture is full. GetDrawChar looks up a character's slot and stamps
 * the current frame on it. When GetDrawChar returns -1, ReplaceDrawChar copies the glyph's pixels
 * into a slot and registers the character there. A slot that holds char 0 counts as free.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class DymanicFont
{
	private int mFontTexSize;

	private int mFontSize;

	private int mTotalCharCount;

	private int mRowCharCount;

	private int mLineCharCount;

	private Texture2D mFontTexture;

	private char[] mCharList;

	private Dictionary<char, DymanicCharInfo> mCharDict;

	public DymanicFont(int texSize, int fontSize)
	{
		mFontTexSize = texSize;
		mFontSize = fontSize;
		// Example: a 256-pixel texture with 16-pixel glyphs gives 16 cells per row and 16 rows,
		// for 256 slots.
		mRowCharCount = texSize / fontSize;
		mLineCharCount = texSize / fontSize;
		mTotalCharCount = mRowCharCount * mLineCharCount;
		mFontTexture = new Texture2D(texSize, texSize, TextureFormat.ARGB32, false);
		mCharList = new char[mTotalCharCount];
		mCharDict = new Dictionary<char, DymanicCharInfo>();
	}

	public virtual void SetName(string name)
	{
		mFontTexture.name = name;
	}

	public virtual Texture2D GetTexture()
	{
		Texture2D result = mFontTexture;
		return result;
	}

	public virtual bool HasChar(char c)
	{
		bool result = mCharDict.ContainsKey(c);
		return result;
	}

	public virtual int GetDrawChar(char c)
	{
		DymanicCharInfo dymanicCharInfo = null;
		int result;
		if (mCharDict.ContainsKey(c))
		{
			DymanicCharInfo val = mCharDict[c];
			dymanicCharInfo = val;
			val.mFrame = Time.frameCount;
			result = val.mIndex;
		}
		else
		{
			result = -1;
		}
		return result;
	}

	public virtual int ReplaceDrawChar(char c, CharData charData)
	{
		int num = -1;
		if (mCharDict.Count < mTotalCharCount)
		{
			for (int i = 0; i < mTotalCharCount; i++)
			{
				if ((short)mCharList[i] == 0)
				{
					num = i;
					break;
				}
			}
		}
		if (num == -1)
		{
			// Starting above the current frame lets any entry win, including entries used in this
			// frame.
			int num2 = Time.frameCount + 1;
			int num3 = -1;
			DymanicCharInfo dymanicCharInfo = null;
			foreach (KeyValuePair<char, DymanicCharInfo> item in mCharDict)
			{
				DymanicCharInfo value = item.Value;
				dymanicCharInfo = value;
				if (value.mFrame < num2)
				{
					num2 = value.mFrame;
					num3 = value.mIndex;
				}
			}
			num = num3;
		}
		if (num == -1)
		{
			Debug.LogError("GetDrawChar Can't Find suit char index!!!!");
			return 0;
		}
		int num4 = num % mRowCharCount;
		int num5 = num / mRowCharCount;
		num4 *= mFontSize;
		num5 *= mFontSize;
		// Unity pixel rows start at the bottom, so the cell's top-down row is flipped. Example:
		// slot 17 with 16-pixel cells on a 256 texture lands at x 16, y 256-16-16 = 224. mColor
		// must hold fontSize squared colors.
		mFontTexture.SetPixels(num4, mFontTexture.height - num5 - mFontSize, mFontSize, mFontSize, charData.mColor);
		mFontTexture.Apply(false);
		char c2 = (char)(short)mCharList[num];
		if (c2 != 0)
		{
			mCharDict.Remove(c2);
		}
		mCharList[num] = c;
		mCharDict[c] = new DymanicCharInfo(num, Time.frameCount);
		return num;
	}
}
