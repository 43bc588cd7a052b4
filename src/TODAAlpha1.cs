/*
 * Fades objects tagged DAAlpha1 between 3 and 15 units from the camera.
 */
using System;

[Serializable]
public class TODAAlpha1 : TODAAlpha
{
	public TODAAlpha1()
	{
		mTag = "DAAlpha1";
		mDistCeil = 15f;
		mDistFloor = 3f;
	}
}
