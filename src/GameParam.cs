/*
 * Holds the reference 800 by 480 screen size, with getters that return the size as ints and the
 * width-to-height ratio as a float.
 */
using System;

[Serializable]
public class GameParam
{
    public static readonly float DEFAULT_ROTIO = 1.6666666f; // 800 / 480f

    public const float DEFAULT_WIDTH = 800f;
    public const float DEFAULT_HEIGHT = 480f;

    public static readonly float DEFAULT_UI_WIDTH = 800f;
    public static readonly float DEFAULT_UI_HEIGHT = 480f;

    public static int GetDefaultWidth()
    {
        return Convert.ToInt32(DEFAULT_WIDTH);
    }

    public static int GetDefaultHeight()
    {
        return Convert.ToInt32(DEFAULT_HEIGHT);
    }

    public static float GetDefaultScreenRotio()
    {
        return DEFAULT_ROTIO;
    }
}
