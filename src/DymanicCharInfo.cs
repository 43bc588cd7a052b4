/*
 * Slot index of a cached glyph and the frame it was last used.
 */
using System;

[Serializable]
public class DymanicCharInfo
{
	public int mIndex;

	public int mFrame;

	public DymanicCharInfo(int index, int frame)
	{
		mIndex = index;
		mFrame = frame;
	}
}
