/*
 * Fades tagged objects by their distance from the main camera, writing the alpha of each child
 * renderer's _Diffuse color.
 */
using System;
using UnityEngine;

[Serializable]
public class TODAAlpha : TODistanceAnimation
{
	protected float mDistCeil;

	protected float mDistFloor;

	public TODAAlpha()
	{
		mDistCeil = 1f;
	}

	protected override void Animate(GameObject obj)
	{
	}

	protected override void SuspendAnimate(GameObject obj)
	{
		// Nothing changes when there is no object or no main camera.
		if (!(obj == null) && !(Camera.main == null))
		{
			float magnitude = (obj.transform.position - Camera.main.transform.position).magnitude;
			// Alpha is 1 at or below mDistFloor and 0 at or beyond mDistCeil. For example, with a
			// floor of 3, a ceiling of 15 and a distance of 9, t is (9-3)/12 = 0.5, so alpha is
			// 0.5.
			float num = Mathf.Clamp((magnitude - mDistFloor) / (mDistCeil - mDistFloor), 0f, 1f);
			float a = Mathf.Lerp(1f, 0f, num);
			Renderer[] array = obj.GetComponentsInChildren<Renderer>() as Renderer[];
			if (array == null)
			{
				return;
			}
			Renderer[] array2 = array;
			foreach (Renderer renderer in array2)
			{
				if (!(renderer.material == null) && renderer.material.HasProperty("_Diffuse"))
				{
					Color color = renderer.material.GetColor("_Diffuse");
					color.a = a;
					renderer.material.SetColor("_Diffuse", color);
				}
			}
		}
	}
}
