/*
 * Force-zone trigger whose effect vector is the section's forward axis times a strength, taken
 * from the first float of a child TagObjectParam or defaulting to 50.
 */
using UnityEngine;
using System;

[Serializable]
public class TOTForceInside : TOTEffectInside
{
	public TOTForceInside ()
	{
	}
	
	protected override Vector3 OnCreateCoEffect( CoEffectDesc eDesc, GameObject obj )
	{
		if( obj == null || eDesc == null )					return Vector3.zero;
		
		float fForce = 50.0f;
		TagObjectParam com = obj.GetComponentInChildren<TagObjectParam>();
		if( ( com != null ) && ( com.mParamFloat.Count >= 1 ) )
			fForce = com.mParamFloat[ 0 ];
		
		Vector3 vOut = obj.transform.forward * fForce;
		eDesc.mRTParamVector.Add( "RTTI_EEParamVector30", vOut );
		return vOut;
	}
}
