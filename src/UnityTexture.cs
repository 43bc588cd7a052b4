/*
 * Wraps a material built around one texture. The texture is either loaded from resources through
 * ObjectLoader or made as a shared 1 by 1 transparent image. Shaders are found by name and cached
 * in a static array indexed by EUnityTexShader. InitShader must run before any load, because
 * GetShader indexes that array directly. A second load call on the same object logs an error and
 * keeps the first material. After a failed load mMaterial stays null, and SetActive and
 * SetMatColor require it to be set.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = System.Random;
using Boo.Lang;
using UnityScript.Lang;
[Serializable]
public class UnityTexture
{
	private	int	mWidth;
	private	int	mHeight;
	private	Material mMaterial;
	
	private static	Shader[] mShader;
	private static	UnityTexture mEmptyTexture;
	public virtual void CreateEmptyTexture()
{
	if(mMaterial != null)
	{
		Debug.LogError("already load material!!");
		return;
	}

	// One transparent pixel with mipmaps; Apply uploads the pixel change.
	Texture2D tex = new Texture2D(1, 1, TextureFormat.RGBA32, true);
	tex.SetPixel(0, 0, Color.clear);
	tex.Apply();
	if(tex == null)
		return;
	
	mWidth = tex.width;
	mHeight = tex.height;
	
	Shader shader = null;
	shader = GetShader (EUnityTexShader.AlphaBlend);
	if(shader == null)
	{
		Debug.LogError("Can't Find shader: " + EUnityTexShader.AlphaBlend);
		return;
	}
	
	mMaterial = new Material(shader);
	mMaterial.mainTexture = tex;
}

public virtual void LoadFromResource(string path, EUnityTexShader shader)
{
	if(mMaterial != null)
	{
		Debug.LogError("already load material!!");
		return;
	}
	Texture2D tex = null;
	tex = ObjectLoader.LoadTexture2D(path);
	if(tex == null)
	{
		Debug.LogError("Can't load texture " + path);
		return;
	}
	
	// Width and height are stored before the shader lookup, so they stay set even when that lookup
	// fails and no material is made.
	mWidth = tex.width;
	mHeight = tex.height;
	
	Shader tmpShader = null;
	
	tmpShader = GetShader (shader);
	if(tmpShader == null)
	{
		Debug.LogError("Can't Find shader: " + shader);
		return;
	}
	
	mMaterial = new Material(tmpShader);
	mMaterial.mainTexture = tex;
}

public virtual void SetMatColor(Color col)
{
	mMaterial.SetColor("_TintColor",col);
}

	
public virtual void SetActive()
{
	mMaterial.SetPass(0);
}
	
public virtual int GetWidth()
{
	return mWidth;
}

public virtual int GetHeight()
{
	return mHeight;
}

public virtual float GetWidth_f()
{
	return mWidth;
}

public virtual float GetHeight_f()
{
	return mHeight;
}
	
public static	void InitShader()
{
	if(mShader != null)
		return;

	mShader = new Shader[5];
	for(int i = 0; i < 5; i++)
	{
		mShader[i] = null;
	}
}
	
/// <summary>
/// The cache slot counts as empty when it is null or destroyed. A failed Shader.Find stores null,
/// so the lookup is tried again on the next call.
/// </summary>
private static	Shader GetShader (EUnityTexShader shader)
{
	Shader result = null;
	if(mShader[(int)shader])
		result = mShader[(int)shader];
	else
	{
		mShader[(int)shader] = Shader.Find(GetShaderName(shader));
		result = mShader[(int)shader];
	}
	return result;
}
private static	string GetShaderName (EUnityTexShader shader)
{
	switch(shader)
	{
		case EUnityTexShader.Normal: return "CGame/Script/EffectTexture";
		case EUnityTexShader.AlphaBlend: return "CGame/Script/EffectTextureAlphaBlend";
		case EUnityTexShader.AlphaBlend_VertexAlpha: return "CGame/Script/EffectTextureAlphaBlend_VertexAlpha";
		case EUnityTexShader.AlphaBlend_VertexColor: return "CGame/Script/EffectTextureAlphaBlend_VertexColor";
		case EUnityTexShader.Additive: return "CGame/Script/EffectTextureAdditive";
	}

	// Values not listed above fall back to the Normal shader's name.
	return "CGame/Script/EffectTexture";
}
	
public UnityTexture()
{
}
public UnityTexture(string path, EUnityTexShader shader)
{
    this.LoadFromResource(path, shader);
}
	
/// <summary>
/// Built on the first call and then shared by all callers.
/// </summary>
public static	UnityTexture CreateEmpty()
{
	if(mEmptyTexture == null)
	{
		mEmptyTexture = new UnityTexture();
		mEmptyTexture.CreateEmptyTexture();
	}
	
	return mEmptyTexture;
}

public virtual void Main()
{

}

}
