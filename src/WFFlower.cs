/*
 * Flower weather tied to tag TWeaFlower1, with one scene particle effect drifting downward.
 */
using System;
using UnityEngine;

[Serializable]
public class WFFlower : WeaFallen
{
    public WFFlower()
    {
        mTagName = "TWeaFlower1";
        mEffects.Add(new WESceneParticle("Effect/Zone/Flower/Flower", -2, 1, 0.25f, 1));
    }
}
