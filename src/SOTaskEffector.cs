/*
 * Scene object subtype that adds nothing to SceneObject's behaviour.
 */
using UnityEngine;
using System;


[Serializable]
public class SOTaskEffector : SceneObject
{
    public SOTaskEffector(int id)
        : base(id)
    {
      
    }
}
