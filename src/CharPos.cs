/*
 * Column and row of a glyph cell in a font texture grid, defaulting to zero.
 */
using System;

[Serializable]
public class CharPos
{
	public int mX;

	public int mY;

	public CharPos()
	{
		mX = 0;
		mY = 0;
	}

	public CharPos(int x, int y)
	{
		mX = x;
		mY = y;
	}
}
