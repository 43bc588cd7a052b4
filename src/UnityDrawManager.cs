/*
 * Keeps a scale matrix that maps an 800 by 480 layout onto the current screen. It rebuilds the
 * matrix whenever the screen size changes and loads it as the GL modelview unless the screen is
 * exactly 800 by 480. SetupScaleVector2 maps screen points back into layout space.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = System.Random;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class UnityDrawManager
{
	private	int	mScreenWidth;
	private	int	mScreenHeight;
	private	Matrix4x4 mScaleMat;
	
	public virtual void UnityDraw2DManager()
	{
		
		MakeScaleMatrix();
	}
	
	
	public virtual  bool SetupScaleMatrix()
	{
		if(Screen.width != 800 || Screen.height != 480)
		{
			if(Screen.width != mScreenWidth || Screen.height != mScreenHeight)
			{
				
				MakeScaleMatrix();
			}
	
			GL.modelview	= mScaleMat;
			return	true;
		}
		else
			return	false;
		
	}
	
	public virtual  Vector2 SetupScaleVector2(Vector2 point)
	{
		// Example: on a 1600 by 960 screen both scales are 2, so (800, 480) becomes (400, 240). A
		// default Matrix4x4 is all zero, so before any build the point is returned unchanged.
		if (mScaleMat[0, 0] != 0.0f)	point.x	/=	mScaleMat[0, 0];
		if (mScaleMat[1, 1] != 0.0f)	point.y	/=	mScaleMat[1, 1];

		return	point;
	}
	
	private	void MakeScaleMatrix()
	{
		mScreenWidth = Screen.width;
		mScreenHeight = Screen.height;
		mScaleMat = Matrix4x4.Scale(new Vector3((float)mScreenWidth / 800.0f, (float)mScreenHeight / 480.0f, 1.0f));
	}

	public UnityDrawManager()
{
}
public virtual void Main()
{
}
}
