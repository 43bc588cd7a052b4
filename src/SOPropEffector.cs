/*
 * Scene object subtype that adds nothing to SceneObject's behaviour.
 */
using UnityEngine;
using System;


[Serializable]
public class SOPropEffector : SceneObject
{
    public SOPropEffector(int id)
        : base(id)
    {
    }
}
