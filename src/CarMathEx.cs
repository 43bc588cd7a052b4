/*
 * Interpolates linearly between degree angles, returning an endpoint exactly when t leaves 0 to 1.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class CarMathEx
{
    public static float LerpAngle(float from, float to, float t)
    {
        if (t >= 1.0f)
        {
            return to;
        }
        else if (t <= 0)
        {
            return from;
        }
        else
        {
            // From 350 to 10 at t 0.5: from becomes -10, result 0.
            if (from > 180)
            {
                from -= 360;
            }
            
            return from + (to - from) * t;
        }
    }

    public virtual void Main()
    {
    }
}
