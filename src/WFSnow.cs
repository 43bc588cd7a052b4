/*
 * Snow weather tied to tag TWeaSnow1, combining two camera-following scene particle layers with a
 * screen billboard effect; all three start and stop together.
 */
using System;
using UnityEngine;

[Serializable]
public class WFSnow : WeaFallen
{
    public WFSnow()
    {
        mTagName = "TWeaSnow1";
        mEffects.Add(new WESceneParticle("Effect/Zone/Snow/Snow", -4.0f, 1, 0.25f, 1));
        mEffects.Add(new WESceneParticle("Effect/Zone/SnowEx/SnowEx", -2.0f, 0.5f, 0, 1));
        mEffects.Add(new WEScreenParticle("Effect/Zone/SnowScr/SnowScr"));
    }
}
