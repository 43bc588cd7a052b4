/*
 * Caches one text-drawing material per colour, built from a blend shader with its _Color set, and
 * destroys every cached material when the application quits.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The materials the labels draw their text textures with, one per text colour.
/// </summary>
[Serializable]
public class UnityTexFont : Singleton<UnityTexFont>
{
	private const string SHADER_PATH = "Hidden/GUI/GUITextureBlend";

	private Dictionary<Color, Material> mMaterials = new Dictionary<Color, Material>();

	public virtual Material GetUIDrawMaterial(Color color)
	{
		Material mat;
		// A cached material that has since been destroyed counts as false here, so it is rebuilt
		// and replaces the stale dictionary entry.
		if (mMaterials.TryGetValue(color, out mat) && mat)
			return mat;
		mat = new Material(Shader.Find(SHADER_PATH));
		mat.SetColor("_Color", color);
		mMaterials[color] = mat;
		return mat;
	}

	public virtual void ApplicationQuit()
	{
		foreach (Material mat in mMaterials.Values)
			if (mat)
				UnityEngine.Object.Destroy(mat);
		mMaterials.Clear();
	}

	public virtual void Main() {}
}
