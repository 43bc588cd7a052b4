/*
 * Shows a fading 3-2-1-start countdown overlay. BeginCountDown resets the counters, sets the flag
 * that lets Tick run, and shows the page. Tick then advances the elapsed time, picks which texture
 * slot to draw, and recomputes an alpha that restarts every second. DrawPage draws that texture
 * centred at that alpha and restores the GUI alpha afterwards. Once four seconds have passed, Tick
 * calls EndCountDown, which stops the ticking and hides the page.
 */
using System;
using Boo.Lang.Runtime;
[Serializable()]
public class UipCountDown : UiPage
{
    public UnityEngine.Texture2D mTexNumber1;

    public UnityEngine.Texture2D mTexNumber2;

    public UnityEngine.Texture2D mTexNumber3;

    public UnityEngine.Texture2D mTexStart;

    /// <summary>
    /// Selects the texture to draw: 3, 2 and 1 pick the number textures and 0 picks the start
    /// texture; any other value draws nothing.
    /// </summary>
    private int mCurNum;

    /// <summary>
    /// Seconds elapsed since BeginCountDown; it drives both the displayed number and the end of the
    /// countdown.
    /// </summary>
    private float mTickTime;

    private bool mBeginCount;

    /// <summary>
    /// Alpha that DrawPage applies to the texture, recomputed each tick from mProcessVal.
    /// </summary>
    private float mCurVal;

    /// <summary>
    /// Progress through the current second, kept in 0..1 by the wrap and clamp in Tick.
    /// </summary>
    private float mProcessVal;
    public override void CreateChild ()
    {
    }

    public override void Init ()
    {
        // After Init, mCurNum 0 selects the start texture, but mCurVal 0 makes it fully
        // transparent until BeginCountDown runs.
        mCurNum = 0;
        mTickTime = 0F;
        mBeginCount = false;
        mCurVal = 0F;
        mProcessVal = 0F;
    }

    protected override void DrawPage (UiRenderState renderState)
    {
        base.DrawPage(renderState);
        UnityEngine.Texture2D tex = null;
        switch (mCurNum)
        {
            case 0: 
                tex = mTexStart;
                break;
            case 1: 
                tex = mTexNumber1;
                break;
            case 2: 
                tex = mTexNumber2;
                break;
            case 3: 
                tex = mTexNumber3;
                break;
        }
        // Unity's Object bool conversion is false for a null or destroyed texture, so an
        // unassigned slot or an mCurNum outside 0..3 draws nothing.
        if (((UnityEngine.Object)tex))
        {
            float tmp = 0F;
            int _x = 0;
            int _y = 0;
            // GUI.color is global GUI state, so the current alpha is saved here and put back after
            // drawing; without that, every later GUI draw would inherit the fade.
            float preColorA = UnityEngine.GUI.color.a;
            float tmp0 = mCurVal;
            UnityEngine.Color tmp1 = UnityEngine.GUI.color;
            tmp = tmp0;
            UnityEngine.Color tmp2 = tmp1;
            tmp2.a = tmp;
            tmp1 = tmp2;
            UnityEngine.Color tmp3 = tmp1;
            UnityEngine.GUI.color = tmp3;

            // Halves the spare space with a shift to centre the texture; for example, a page width
            // of 800 and a texture width of 200 give (800 - 200) >> 1 = 300. If the texture is
            // larger than the page, the result is negative.
            _x = checked(GetWidth() - tex.width) >> 1;
            _y = checked(GetHeight() - tex.height) >> 1;
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(_x, _y, tex.width, tex.height), tex, UnityEngine.ScaleMode.StretchToFill);
            // Restores the saved alpha while keeping the other colour channels that GUI.color now
            // holds.
            tmp = preColorA;
            tmp1 = UnityEngine.GUI.color;
            tmp2 = tmp1;
            tmp2.a = tmp;
            tmp1 = tmp2;
            tmp3 = tmp1;
            UnityEngine.GUI.color = tmp3;
        }
    }

    public override void Tick (float deltaTime)
    {
        // Nothing advances until BeginCountDown sets the flag, and EndCountDown clears it again.
        if (!mBeginCount)
            return;
        mTickTime += deltaTime;
        mProcessVal += deltaTime;
        // Wraps the progress once per second by subtracting 1 when it passes 1. A single deltaTime
        // above 2 still leaves it above 1, and Clamp01 on the next line caps it at 1.
        if (!(mProcessVal <= 1))
            mProcessVal -= 1;
        mProcessVal = UnityEngine.Mathf.Clamp01(mProcessVal);
        // Because mProcessVal restarts each second, the eased alpha restarts with every new
        // number.
        mCurVal = MathExf.EaseInExpo(1, 0, mProcessVal);
        // Maps elapsed time to the number shown: 0.4 s gives CeilToInt(2.6) = 3, 1.2 s gives 2,
        // 2.5 s gives 1, and from 3 s on the value is 0, which selects the start texture.
        if (!(mTickTime < 3))
            mCurNum = 0;
        else
            mCurNum = UnityEngine.Mathf.CeilToInt(3 - mTickTime);
        // The start texture stays up through the fourth second, then the countdown ends itself.
        if (!(mTickTime < 4))
            EndCountDown();
    }

    public void BeginCountDown ()
    {
        Start();
        // Starting at 3 with full alpha means a frame drawn before the first tick already shows an
        // opaque "3".
        mCurNum = 3;
        mTickTime = 0F;
        mBeginCount = true;
        mCurVal = 1;
        mProcessVal = 0F;
        Show();
    }

    public void EndCountDown ()
    {
        // With the flag cleared, Tick returns at once, so only another BeginCountDown restarts the
        // countdown.
        mBeginCount = false;
        Hide();
    }

    public override void Main ()
    {
    }
}
