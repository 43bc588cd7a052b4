/*
 * Sets up a text material whose texture is a dynamic glyph texture and attaches it to a font
 * loaded from resources. It also rewrites strings so that each character maps to a slot in that
 * texture. A character not yet in the texture gets a slot filled with glyph data from a separate
 * font texture, and the rewritten character is the slot index plus 100.
 */
using System;
using UnityEngine;

[Serializable]
public class FontManager
{
    public readonly string FONT_RES_NAME = "UiFont/Font";
    public readonly string FONT_RES_TEX_NAME = "UiFont/GBK16";
    public readonly int FONT_TEX_SIZE = 512;
    public readonly int FONT_SIZE = 16;
    private Font mGuiFont;
    private Material mFontMaterial;
    private DymanicFont mDymanicFont;
    public FontTex mFontTex;

    public FontManager()
    {
        Initialize();
    }

    private void Initialize()
    {
        mFontMaterial = new Material(Shader.Find("GUI/Text Shader"));
        mFontMaterial.name = "FontMaterial";
        mDymanicFont = new DymanicFont(this.FONT_TEX_SIZE, this.FONT_SIZE);
        mDymanicFont.SetName("FontTexture");
        mFontMaterial.mainTexture = this.mDymanicFont.GetTexture();
        // Resources.Load returns null when the asset is missing; the material is then not attached
        // and GetFont returns null.
        if ((this.mGuiFont = Resources.Load(FONT_RES_NAME, typeof(Font)) as Font))
        {
            mGuiFont.material = mFontMaterial;
            Debug.Log("Succeed");
        }
        this.mFontTex = new FontTex(FONT_RES_TEX_NAME, this.FONT_SIZE, new CharSetInfo((Int32)936, 129, 254, 0x40, 254));
    }

    public virtual Font GetFont()
    {
        return mGuiFont;
    }

    public virtual string TranslateString(string str)
    {
        string string_ = String.Empty;
        for (Int32 i = 0; i < str.Length; i++)
        {
            string_ = string_.Insert(((string_)).Length, (new string((Char)((TranslateChar((Char)str[i]))), 1)));
        }
        return string_;
    }

    private Char TranslateChar(Char c)
    {
        Int32 i = mDymanicFont.GetDrawChar(c);
        if (-1 == i)
        {
            CharData charData = mFontTex.GetCharData(c);
            i = mDymanicFont.ReplaceDrawChar(c, charData);
        }
        // A result of -1 means the character had no slot, so one was replaced with its glyph
        // first. For example, slot 5 becomes character 105.
        return ((Char)(i + 100));
    }

    public virtual void Main()
    {
    }
}
