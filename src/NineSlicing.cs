/*
 * Holds a nine-slice toggle and left, top, right and bottom insets; the copy constructor copies
 * all five values and needs a non-null source.
 */
using System;

[Serializable]
public class NineSlicing
{
    public bool mUseNineSlicing;

    public int mLeft;

    public int mTop;

    public int mRight;

    public int mBot;

    public NineSlicing()
    {
    }

    public NineSlicing(NineSlicing other)
    {
        mUseNineSlicing = other.mUseNineSlicing;
        mLeft = other.mLeft;
        mTop = other.mTop;
        mRight = other.mRight;
        mBot = other.mBot;
    }
}
