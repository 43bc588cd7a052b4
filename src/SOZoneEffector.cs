/*
 * Scene object subtype that adds nothing to SceneObject's behaviour.
 */
using UnityEngine;
using System;

[Serializable]
public class SOZoneEffector : SceneObject
{



    public SOZoneEffector(int id)
        : base(id)
    {
    }



    

}
