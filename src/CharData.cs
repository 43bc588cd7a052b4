/*
 * Holds one glyph: its square cell size in pixels and that cell's colors.
 */
using System;
using UnityEngine;

[Serializable]
public class CharData
{
	public int mSize;

	public Color[] mColor;

	public CharData(int size, Color[] color)
	{
		mSize = size;
		mColor = color;
	}
}
