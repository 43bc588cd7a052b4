/*
 * Collects quads to draw and textures it has loaded. AddQuad overloads build a UnityQuad, append
 * it to the render list and return it so the caller can still change its colors or resolution
 * options. DoRender draws the list in insertion order, and the list persists across calls until
 * ClearRenderList. Textures from CreateTexture go in a separate list that DestroyTexture and
 * DestroyAllTextures only remove entries from.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = System.Random;
using UnityScript.Lang;
[Serializable]
public class UnityRenderer{
	private	List<UnityQuad> mQuadList;
	private	List<UnityTexture> mTextureList;
	public UnityRenderer()
{
    this.mQuadList = new List<UnityQuad>();
    this.mTextureList = new List<UnityTexture>();
}
public virtual UnityQuad AddQuad(Rect destRect, UnityTexture texture, bool scaleInResolution)
{
    // The default texture rect (0, 0, 1, 1) covers the whole texture.
    return this.AddQuad(destRect, new Rect(0f, 0f, 1f, 1f), texture, scaleInResolution);
}
public virtual UnityQuad AddQuad(Rect destRect, Rect textureRect, UnityTexture texture, bool scaleInResolution)
{
    UnityQuad item = new UnityQuad(destRect, textureRect, texture, scaleInResolution);
    this.mQuadList.Add(item);
    return item;
}
/// <summary>
/// A textured quad starts with no colors, so SetVertexAlpha leaves it with four white corners at
/// this alpha.
/// </summary>
public virtual UnityQuad AddQuad(Rect destRect, Rect textureRect, UnityTexture texture, bool scaleInResolution, float alpha)
{
    UnityQuad unityQuad = this.AddQuad(destRect, textureRect, texture, scaleInResolution);
    unityQuad.SetVertexAlpha(alpha);
    return unityQuad;
}
public virtual UnityQuad AddQuad(Rect destRect, Color color)
{
    UnityQuad item = new UnityQuad(destRect, color);
    this.mQuadList.Add(item);
    return item;
}
/// <summary>
/// The corners keep the given color's RGB and take this alpha instead of the color's own.
/// </summary>
public virtual UnityQuad AddQuad(Rect destRect, Color color, float alpha)
{
    UnityQuad unityQuad = this.AddQuad(destRect, color);
    unityQuad.SetVertexAlpha(alpha);
    return unityQuad;
}
public virtual int GetQuadCount()
{
	return	mQuadList.Count;
}

public virtual void DoRender()
{
    // Walks every quad in insertion order, so quads added later are drawn after earlier ones.
    System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.mQuadList);
    while (enumerator.MoveNext())
    {
        object current = enumerator.Current;
        ((UnityQuad) current).DoRender();
        UnityRuntimeServices.Update(enumerator, current);
    }
}
	
public virtual void ClearRenderList()
{
	mQuadList.Clear();
}

/// <summary>
/// Returns the single shared empty texture; it is not put in mTextureList, so the destroy methods
/// never touch it.
/// </summary>
public virtual UnityTexture CreateEmptyTexture()
{
	return	UnityTexture.CreateEmpty();
}
public virtual UnityTexture CreateTexture(string path, EUnityTexShader shader)
{
    UnityTexture item = new UnityTexture(path, shader);
    this.mTextureList.Add(item);
    return item;
}
	
public virtual UnityTexture CreateTexture(string path)
{
	return CreateTexture(path, EUnityTexShader.Normal);
}
public virtual void DestroyTexture(UnityTexture texture)
{
    this.mTextureList.Remove(texture);
}
	
public virtual void DestroyAllTextures()
{
	mTextureList.Clear();
}

public virtual void Main()
{
}
}
