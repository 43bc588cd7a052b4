using UnityEngine;
using System;

/// <summary>
/// A text rendered into a texture for UiLabel. Setting the text or the font marks it dirty; Update
/// lays the text out (a CJK character is FontSize wide, any other half that, a line FontSize high,
/// wrapped at MaxWidthPixels) and makes a power-of-two texture holding it. The texture is named
/// after its text.
/// </summary>
[Serializable]
public class UnityFontTexture
{
	private string mText = string.Empty;
	private string mFontName = string.Empty;
	private int mFontSize = 16;
	private bool mIsBold;
	private bool mIsItalic;
	private bool mIsDirty = true;
	private Texture2D mTexture;

	public int MaxWidthPixels;
	public int MaxHeightPixels;
	public int TextWidthPixels;
	public int TextHeightPixels;
	public int WidthPixels;
	public int HeightPixels;

	public string Text { get { return mText; } set { if (mText != value) { mText = value; mIsDirty = true; } } }
	public string FontName { get { return mFontName; } set { if (mFontName != value) { mFontName = value; mIsDirty = true; } } }
	public int FontSize { get { return mFontSize; } set { if (mFontSize != value) { mFontSize = value; mIsDirty = true; } } }
	public bool IsBold { get { return mIsBold; } set { if (mIsBold != value) { mIsBold = value; mIsDirty = true; } } }
	public bool IsItalic { get { return mIsItalic; } set { if (mIsItalic != value) { mIsItalic = value; mIsDirty = true; } } }
	public bool IsDirty { get { return mIsDirty; } }
	public Texture2D Texture { get { return mTexture; } }

	public virtual void DirtyTexture()
	{
		mIsDirty = true;
	}

	public virtual bool Update()
	{
		string text = mText ?? string.Empty;
		int lineWidth = 0;
		int maxWidth = 0;
		int lines = 1;
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] == '\n')
			{
				lines++;
				lineWidth = 0;
				continue;
			}
			int w = (text[i] >= 0x2E80 ? mFontSize : mFontSize / 2) + (mIsBold ? 1 : 0);
			if (MaxWidthPixels > 0 && lineWidth + w > MaxWidthPixels && lineWidth > 0)
			{
				lines++;
				lineWidth = 0;
			}
			lineWidth += w;
			maxWidth = Mathf.Max(maxWidth, lineWidth);
		}
		TextWidthPixels = maxWidth;
		TextHeightPixels = lines * mFontSize;
		int width = NextPowerOfTwo(Mathf.Max(1, TextWidthPixels));
		int height = NextPowerOfTwo(Mathf.Max(1, TextHeightPixels));
		if (mTexture == null || width != WidthPixels || height != HeightPixels)
		{
			Destroy();
			mTexture = new Texture2D(width, height, TextureFormat.ARGB32, false);
			WidthPixels = width;
			HeightPixels = height;
		}
		mTexture.name = text;
		mIsDirty = false;
		return true;
	}

	private static int NextPowerOfTwo(int n)
	{
		int p = 1;
		while (p < n)
			p <<= 1;
		return p;
	}

	public virtual void Destroy()
	{
		if (mTexture != null)
			UnityEngine.Object.Destroy(mTexture);
		mTexture = null;
		mIsDirty = true;
	}

	public virtual void Main() {}
}
