/*
 * A base coordinate transform: every Get and Set method for position, size, rectangle and vector
 * returns its input unchanged, and subclasses override them to convert between spaces. GetInstance
 * returns one shared instance, creating it on first use.
 */
using System;
using UnityEngine;


[Serializable]
public class UiPosTransform
{
	private static UiPosTransform mInstance;

	static UiPosTransform()
	{
	}


	/// <summary>
	/// The instance is created on the first call. There is no locking around the creation.
	/// </summary>
	public static UiPosTransform GetInstance()
	{
		UiPosTransform result;
		if (mInstance != null)
		{
			result = mInstance;
		}
		else
		{
			mInstance = new UiPosTransform();
			result = mInstance;
		}
		return result;
	}


	public UiPosTransform()
	{
	}


	public virtual int GetX(int x)
	{
		return x;
	}


	public virtual int SetX(int x)
	{
		return x;
	}


	public virtual int GetY(int y)
	{
		return y;
	}


	public virtual int SetY(int y)
	{
		return y;
	}


	public virtual int GetWidth(int width)
	{
		return width;
	}


	public virtual int SetWidth(int width)
	{
		return width;
	}


	public virtual int GetHeight(int height)
	{
		return height;
	}


	public virtual int SetHeight(int height)
	{
		return height;
	}


	public virtual Rect GetRect(Rect rect)
	{
		return rect;
	}


	public virtual Vector2 GetVector2(Vector2 vec)
	{
		return vec;
	}


	public virtual void Main()
	{
	}

}
