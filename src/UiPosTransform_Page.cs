/*
 * Converts between screen values and page values using the diagonal scale entries of the UI
 * manager's resolution matrix. Get methods divide by the scale and Set methods multiply by it,
 * using m00 for x and width and m11 for y and height. The matrix is fetched on every call, so
 * results follow the current resolution. Its GetInstance hides the base one and keeps a separate,
 * lazily created instance.
 */
using System;
using UnityEngine;


[Serializable]
public class UiPosTransform_Page : UiPosTransform
{
	private static UiPosTransform_Page mInstance;

	static UiPosTransform_Page()
	{
	}


	public static UiPosTransform GetInstance()
	{
		UiPosTransform result;
		if (mInstance != null)
		{
			result = mInstance;
		}
		else
		{
			mInstance = new UiPosTransform_Page();
			result = mInstance;
		}
		return result;
	}


	public UiPosTransform_Page()
	{
	}


	/// <summary>
	/// With m00 = 2, an x of 301 gives 150.5, which the cast truncates to 150; SetX(150) then gives
	/// 300. A zero scale entry gives an infinite or NaN quotient, which the checked cast rejects
	/// with an OverflowException.
	/// </summary>
	public override int GetX(int x)
	{
		Matrix4x4 mat = G.UiMgr.GetResolutionMat();
		return checked((int)((float)x / mat.m00));
	}


	public override int SetX(int x)
	{
		Matrix4x4 mat = G.UiMgr.GetResolutionMat();
		return checked((int)((float)x * mat.m00));
	}


	public override int GetY(int y)
	{
		Matrix4x4 mat = G.UiMgr.GetResolutionMat();
		return checked((int)((float)y / mat.m11));
	}


	public override int SetY(int y)
	{
		Matrix4x4 mat = G.UiMgr.GetResolutionMat();
		return checked((int)((float)y * mat.m11));
	}


	public override int GetWidth(int width)
	{
		Matrix4x4 mat = G.UiMgr.GetResolutionMat();
		return checked((int)((float)width / mat.m00));
	}


	public override int SetWidth(int width)
	{
		Matrix4x4 mat = G.UiMgr.GetResolutionMat();
		return checked((int)((float)width * mat.m00));
	}


	public override int GetHeight(int height)
	{
		Matrix4x4 mat = G.UiMgr.GetResolutionMat();
		return checked((int)((float)height / mat.m11));
	}


	public override int SetHeight(int height)
	{
		Matrix4x4 mat = G.UiMgr.GetResolutionMat();
		return checked((int)((float)height * mat.m11));
	}


	/// <summary>
	/// The fields are floats with no cast, so fractional results are kept here, unlike in the int
	/// methods.
	/// </summary>
	public override Rect GetRect(Rect rect)
	{
		Matrix4x4 mat = G.UiMgr.GetResolutionMat();
		rect.x /= mat.m00;
		rect.y /= mat.m11;
		rect.width /= mat.m00;
		rect.height /= mat.m11;
		return rect;
	}


	public override Vector2 GetVector2(Vector2 vec)
	{
		Matrix4x4 mat = G.UiMgr.GetResolutionMat();
		vec.x /= mat.m00;
		vec.y /= mat.m11;
		return vec;
	}

}
