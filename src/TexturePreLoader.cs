using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Sits under the preload prefab's UI texture node; ObjectLoader collects its textures by path.
/// </summary>
public class TexturePreLoader : MonoBehaviour
{
	public List<TextureLoaderInfo> mTextures = new List<TextureLoaderInfo>();

	public virtual List<TextureLoaderInfo> GetTextures()
	{
		return mTextures;
	}
}
