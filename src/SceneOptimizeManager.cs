/*
 * Sets per-layer cull distances on a camera. AddCameraSetting gives layers 10, 11, 12 and 19 the
 * constant distances, and DelCameraSetting sets them back to 0, which Unity treats as using the
 * far clip plane.
 */
using UnityEngine;
using System;

[Serializable]
public class SceneOptimizeManager {

	public const float NEAROBJCLIPPING_LAYER_DISTANCE = 100;
	public const float FAROBJCLIPPING_LAYER_DISTANCE = 200;
	public const float DYNAMICOBJ_LAYER_DISTANCE = 150;
	public const float SHADOW_LAYER_DISTANCE = 200;
	public SceneOptimizeManager()
	{
	}
	
	public static void AddCameraSetting(Camera camera)
	{
		float[] cd = null;
		if(camera.layerCullDistances != null)
			cd = camera.layerCullDistances;
		else
			cd = new float[32];
		
		cd[10] = NEAROBJCLIPPING_LAYER_DISTANCE;
		cd[11] = FAROBJCLIPPING_LAYER_DISTANCE;
		cd[12] = DYNAMICOBJ_LAYER_DISTANCE;
		cd[19] = SHADOW_LAYER_DISTANCE;
		// The array must be assigned back for Unity to apply it.
		camera.layerCullDistances = cd;
	}
	
	public static void DelCameraSetting(Camera camera)
	{
		float[] cd = null;
		if(camera.layerCullDistances != null)
		{
			cd = camera.layerCullDistances;
			cd[10] = 0;
			cd[11] = 0;
			cd[12] = 0;
			cd[19] = 0;
			camera.layerCullDistances = cd;
		}
	}

    public virtual void Main(){}
}
