/*
 * Decides whether a texture should be drawn alpha-blended. It uses either a forced setting or the
 * texture format, checked against a fixed list of formats that carry alpha.
 */
using System;

using UnityEngine;

[System.Serializable]
public class GuiCtrl : MonoBehaviour {

	#region Texture2D相关

	/**
	* 获取贴图透明通道
	*/
	public static bool GetAlphablend(Texture2D tex, ForceAlphaBlend setting)
	{
		bool result = false;
		// When _isForce is set, the texture is never inspected, so a null texture still yields
		// _alphablend.
		if (setting._isForce)
		{
			result = setting._alphablend;
		}
		else
		{
			if (HasAlpha(tex))
			{
				result = true;
			}
			else
			{
				result = false;
			}
		}

		return result;
	}

	/**
	* 判断贴图是否有透明通道
	*/
	public static bool HasAlpha(Texture2D tex)
	{
		// A null or destroyed texture converts to false, so it counts as having no alpha.
		if (!tex)
			return false;

		switch (tex.format)
		{
			case TextureFormat.ARGB32:
			case TextureFormat.RGBA32:
			case TextureFormat.DXT5:
			case TextureFormat.PVRTC_RGBA4:
			case TextureFormat.ARGB4444:
			case TextureFormat.Alpha8:
			case TextureFormat.ATC_RGBA8:
			case TextureFormat.PVRTC_RGBA2:
				return true;
		}

		return false;
	}

	/**
	* 判断RenderTextrue是否有透明通道
	*/
	public static bool HasAlpha(RenderTexture tex)
	{
		if (!tex)
			return false;

		if (tex.format == RenderTextureFormat.ARGB32)
			return true;

		return false;
	}

	#endregion

	public virtual void Main()
	{}
}
