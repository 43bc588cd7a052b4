using UnityEngine;
using System;

/// <summary>
/// One texture kept loaded ahead of use, with the resource path it is looked up by.
/// </summary>
[Serializable]
public class TextureLoaderInfo
{
	public Texture2D mTexture;
	public string mPath;
}
