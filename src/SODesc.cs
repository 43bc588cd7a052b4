/*
 * Creation request for a scene object: template ID, optional start pose and user parameters. The
 * defaults are the origin, identity rotation and an empty table.
 */
using UnityEngine;
using System;

[Serializable]
public class SODesc
{
    public int mTemplateID;   
    public bool mInitPosNRot;
    public Vector3 mInitPosition;
    public Quaternion mInitRotation;//!!!ugly, temp variable.
    public ParamTable mUserParam;

	
    public SODesc()
    {
        mInitPosNRot = true;
        mInitPosition = Vector3.zero;
        mInitRotation = Quaternion.identity;
        mUserParam = new ParamTable();
    }
}
