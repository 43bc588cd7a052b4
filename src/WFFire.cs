/*
 * Fire weather tied to tag TWeaFire1, with one scene particle effect drifting upward.
 */
using System;
using UnityEngine;

[Serializable]
public class WFFire : WeaFallen
{
    public WFFire()
    {
        mTagName = "TWeaFire1";
        mEffects.Add(new WESceneParticle("Effect/Zone/HuoXing/HuoXing", -2, 1, 0.25f,-1));
    }
}
