/*
 * Leaf weather tied to tag TWeaLeaf1, with one scene particle effect drifting downward.
 */
using System;
using UnityEngine;

[Serializable]
public class WFLeaf : WeaFallen
{
    public WFLeaf()
    {
        mTagName = "TWeaLeaf1";
        mEffects.Add(new WESceneParticle("Effect/Zone/Leaf/Leaf", -2, 1, 0.25f, 1));
    }
}
