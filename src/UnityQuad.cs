/*
 * Describes one rectangle drawn with immediate-mode GL, either textured through a UnityTexture's
 * material or as flat per-corner colors through one shared inline-shader material. Destination
 * rectangles are given in 800 by 480 layout space with y growing downward. DoRender turns them
 * into 0 to 1 orthographic coordinates with y flipped, either stretching with the screen or
 * keeping pixel size and applying the UnityQuadResolution align and size options. A quad with
 * neither texture nor colors draws nothing.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = System.Random;
using Boo.Lang;
using UnityScript.Lang;
/// <summary>
/// Four corner colors; the constructor gives all corners the same color.
/// </summary>
[Serializable]
public class ColorRect{
	public	Color topLeft;
	public	Color topRight;
	public	Color bottomLeft;
	public	Color bottomRight;
	public ColorRect(Color color)
{
    this.topLeft = color;
    this.topRight = color;
    this.bottomLeft = color;
    this.bottomRight = color;
}
}
/// <summary>
/// Alignment and stretch options, read only by quads that do not scale with resolution; the
/// defaults pin the quad to the top-left at its authored size.
/// </summary>
[Serializable]
public class UnityQuadResolution{
	public	UnityQuadAlign_Horizontal _AlignHorizontal;
	public	UnityQuadAlign_Vertical _AlignVertical;
	public	UnityQuadSize_Horizontal _SizeHorizontal;
	public	UnityQuadSize_Vertical _SizeVertical;
	public UnityQuadResolution()
{
    this._AlignHorizontal = UnityQuadAlign_Horizontal.Left;
    this._AlignVertical = UnityQuadAlign_Vertical.Top;
    this._SizeHorizontal = UnityQuadSize_Horizontal.None;
    this._SizeVertical = UnityQuadSize_Vertical.None;
}
/// <summary>
/// Copies all four options, so later changes to either object do not affect the other.
/// </summary>
public UnityQuadResolution(UnityQuadResolution other)
{
    this._AlignHorizontal = other._AlignHorizontal;
    this._AlignVertical = other._AlignVertical;
    this._SizeHorizontal = other._SizeHorizontal;
    this._SizeVertical = other._SizeVertical;
}
}
[Serializable]
public class UnityQuad{
	/// <summary>
	/// Shared by every untextured quad and created on first use by CreateColorMaterial.
	/// </summary>
	private	static	Material mColorMaterial;
	private	Rect mDestRect;
	private	Rect mTextureRect;
	/// <summary>
	/// Null means white corners for a textured quad and nothing drawn for an untextured one.
	/// </summary>
	private	ColorRect mColorRect;
	private	UnityTexture mUnityTexture;
	/// <summary>
	/// True stretches the 800 by 480 layout over the screen; false keeps pixel sizes and applies
	/// mResolutionSetting.
	/// </summary>
	private	bool mScaleWithResolution;
	private	UnityQuadResolution mResolutionSetting;
	public UnityQuad(Rect destRect, Rect textureRect, UnityTexture texture, bool scaleWithResolution)
{
    this.mDestRect = destRect;
    this.mTextureRect = textureRect;
    this.mUnityTexture = texture;
    this.mScaleWithResolution = scaleWithResolution;
    this.mResolutionSetting = new UnityQuadResolution();
    this.mColorRect = null;
}
/// <summary>
/// Color-only quads always scale with resolution; the texture rect is zeroed because it is never
/// read without a texture.
/// </summary>
public UnityQuad(Rect destRect, Color color)
{
    this.mDestRect = destRect;
    this.mTextureRect = new Rect(0f, 0f, 0f, 0f);
    this.mUnityTexture = null;
    this.mScaleWithResolution = true;
    this.mResolutionSetting = new UnityQuadResolution();
    this.SetVertexColor(color);
}
/// <summary>
/// Only takes effect while no colors are set; existing colors are kept, so call ClearVertexColor
/// first to replace them.
/// </summary>
public virtual void SetVertexColor(Color color)
{
	if(this.mColorRect == null)
	{
		this.mColorRect = new ColorRect(color);
	}
}
	
/// <summary>
/// Keeps each corner's RGB and overwrites only alpha, starting from white corners when none exist
/// yet.
/// </summary>
public virtual void SetVertexAlpha(float alpha)
{
	if(this.mColorRect == null)
	{
		this.mColorRect = new ColorRect(Color.white);
	}
	
	this.mColorRect.topLeft.a = alpha;
	this.mColorRect.topRight.a = alpha;
	this.mColorRect.bottomLeft.a = alpha;
	this.mColorRect.bottomRight.a = alpha;
}
	
public virtual void ClearVertexColor()
{
	if(this.mColorRect != null)
	{
		this.mColorRect = null;
	}
}
	
/// <summary>
/// These options only matter when mScaleWithResolution is false.
/// </summary>
public virtual void SetResolutionAlign(UnityQuadAlign_Horizontal horizontal, UnityQuadAlign_Vertical vertical)
{
	this.mResolutionSetting._AlignHorizontal = horizontal;
	this.mResolutionSetting._AlignVertical = vertical;
}

public virtual void SetResolutionSize(UnityQuadSize_Horizontal horizontal, UnityQuadSize_Vertical vertical)
{
	this.mResolutionSetting._SizeHorizontal = horizontal;
	this.mResolutionSetting._SizeVertical = vertical;
}
public virtual void DoRender()
{
    Vector2 v0_float2 = default(Vector2);
    Vector2 vector2 = default(Vector2);
    if (this.mScaleWithResolution)
    {
        // Example: xMin 400 and yMin 120 give (0.5, 1 - 0.25) = (0.5, 0.75), since orthographic y
        // grows upward.
        v0_float2 = new Vector2(this.mDestRect.xMin / 800f, 1f - (this.mDestRect.yMin / 480f));
        vector2 = new Vector2(this.mDestRect.xMax / 800f, 1f - (this.mDestRect.yMax / 480f));
    }
    else
    {
        Rect rect = this.mDestRect;
        // Example on a 1024 by 600 screen: Right alignment shifts x by 224, Bottom shifts y by
        // 120, and Full sizes grow width by 224 or height by 120, so edges keep their distance
        // from that side of the screen.
        if (this.mResolutionSetting._AlignHorizontal == UnityQuadAlign_Horizontal.Right)
        {
            rect.x += Screen.width - 800f;
        }
        if (this.mResolutionSetting._AlignVertical == UnityQuadAlign_Vertical.Bottom)
        {
            rect.y += Screen.height - 480f;
        }
        if (this.mResolutionSetting._SizeHorizontal == UnityQuadSize_Horizontal.Full)
        {
            rect.width += Screen.width - 800f;
        }
        if (this.mResolutionSetting._SizeVertical == UnityQuadSize_Vertical.Full)
        {
            rect.height += Screen.height - 480f;
        }
        // Divides by the real screen size, so the rect keeps its pixel size instead of stretching.
        v0_float2 = new Vector2(rect.xMin / (float)Screen.width, 1f - (rect.yMin / (float)Screen.height));
        vector2 = new Vector2(rect.xMax / (float)Screen.width, 1f - (rect.yMax / (float)Screen.height));
    }
    // Each branch pushes and pops the GL matrix so the caller's matrices, such as the modelview
    // set by UnityDrawManager, are restored afterwards.
    if (this.mUnityTexture != null)
    {
        this.mUnityTexture.SetActive();
        GL.PushMatrix();
        GL.LoadIdentity();
        GL.LoadOrtho();
        GL.Begin(7);
        // Texture coordinates are flipped in y like the positions, so the texture rect is also
        // given top-down. Vertices go top-left, top-right, bottom-right, bottom-left.
        GL.TexCoord2(this.mTextureRect.xMin, 1f - this.mTextureRect.yMin);
        // Without vertex colors each corner is white.
        GL.Color((null != this.mColorRect) ? this.mColorRect.topLeft : Color.white);
        GL.Vertex(new Vector3(v0_float2.x, v0_float2.y));
        GL.TexCoord2(this.mTextureRect.xMax, 1f - this.mTextureRect.yMin);
        GL.Color((null != this.mColorRect) ? this.mColorRect.topRight : Color.white);
        GL.Vertex(new Vector3(vector2.x, v0_float2.y));
        GL.TexCoord2(this.mTextureRect.xMax, 1f - this.mTextureRect.yMax);
        GL.Color((null != this.mColorRect) ? this.mColorRect.bottomRight : Color.white);
        GL.Vertex(new Vector3(vector2.x, vector2.y));
        GL.TexCoord2(this.mTextureRect.xMin, 1f - this.mTextureRect.yMax);
        GL.Color((null != this.mColorRect) ? this.mColorRect.bottomLeft : Color.white);
        GL.Vertex(new Vector3(v0_float2.x, vector2.y));
        GL.End();
        GL.PopMatrix();
    }
    else if (null != this.mColorRect)
    {
        CreateColorMaterial();
        UnityQuad.mColorMaterial.SetPass(0);
        GL.PushMatrix();
        GL.LoadIdentity();
        GL.LoadOrtho();
        GL.Begin(7);
        GL.Color(this.mColorRect.topLeft);
        GL.Vertex(new Vector3(v0_float2.x, v0_float2.y));
        GL.Color(this.mColorRect.topRight);
        GL.Vertex(new Vector3(vector2.x, v0_float2.y));
        GL.Color(this.mColorRect.bottomRight);
        GL.Vertex(new Vector3(vector2.x, vector2.y));
        GL.Color(this.mColorRect.bottomLeft);
        GL.Vertex(new Vector3(v0_float2.x, vector2.y));
        GL.End();
        GL.PopMatrix();
    }
}
	private	static	void CreateColorMaterial()
	{
	// Unity's object truth test also treats a destroyed material as missing, so it is rebuilt in
	// that case.
	if(!UnityQuad.mColorMaterial)
		{
			string mat_Str;
			// Inline shader source that alpha-blends, writes no depth, culls nothing and takes
			// only vertex position and color.
			mat_Str = "Shader \"Lines/Colored Blended\" {" + "SubShader { Pass { " + " Blend SrcAlpha OneMinusSrcAlpha " + " ZWrite Off Cull Off Fog { Mode Off } " + " BindChannels {" + " Bind \"vertex\", vertex Bind \"color\", color }" + "} } }";
			
			UnityQuad.mColorMaterial = new Material(mat_Str);
			// HideAndDontSave keeps the material and its shader out of the hierarchy and saved
			// scenes and stops them being unloaded with a scene.
			UnityQuad.mColorMaterial.hideFlags = HideFlags.HideAndDontSave;
			
			UnityQuad.mColorMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
		}
	}

public virtual void Main()
{
}
}
