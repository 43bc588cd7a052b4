/*
 * Static helpers for immediate-mode GUI drawing. They keep a fixed stack of saved GUI colors and
 * matrix, set alpha, draw a texture sub-rectangle scaled into a target rect, alpha-blend textures
 * on the CPU, and rotate or scale the GUI matrix about a pivot. Initialize must run before
 * PushState, because the stack slots start null. Pushes and pops must pair. Depths beyond the
 * stack size still count but save and restore nothing.
 */
using System;
using UnityEngine;


[Serializable]
public class UiRender
{
	/// <summary>
	/// One saved snapshot of the three GUI colors and the GUI matrix. PopState writes these back.
	/// </summary>
	[Serializable]
	public class State
	{
		public Color mGuiColor;
		public Color mGuiContentColor;
		public Color mGuiBackgroundColor;
		public Matrix4x4 _GUIMatrix;

		public State()
		{
		}


		public virtual void PushState()
		{
			mGuiColor = GUI.color;
			mGuiContentColor = GUI.contentColor;
			mGuiBackgroundColor = GUI.backgroundColor;
			_GUIMatrix = GUI.matrix;
		}


		public virtual void PopState()
		{
			GUI.color = mGuiColor;
			GUI.contentColor = mGuiContentColor;
			GUI.backgroundColor = mGuiBackgroundColor;
			GUI.matrix = _GUIMatrix;
		}

	}

	private const int MAX_STATE = 50;
	private static State[] mRenderState = new State[50];
	/// <summary>
	/// A value of -1 means the stack is empty. Otherwise the value is the index of the top saved
	/// slot.
	/// </summary>
	private static int mCurState = -1;

	public UiRender()
	{
	}


	public static void Initialize()
	{
		int index = 0;
		while (index < MAX_STATE)
		{
			mRenderState[index] = new State();
			index = checked(index + 1);
		}
		mCurState = -1;
	}


	public static void PushState()
	{
		// The counter keeps rising past MAX_STATE, so the matching pops count back down without
		// restoring anything.
		mCurState = checked(mCurState + 1);
		if (mCurState >= 0 && mCurState < MAX_STATE)
		{
			mRenderState[mCurState].PushState();
		}
	}


	public static void PopState()
	{
		// A pop with nothing pushed logs an error and leaves the counter at -1.
		if (mCurState >= 0)
		{
			if (mCurState < MAX_STATE)
			{
				mRenderState[mCurState].PopState();
			}
			mCurState = checked(mCurState - 1);
		}
		else
		{
			Debug.LogError("PushState and PopState not match pair!!!");
		}
	}


	/// <summary>
	/// Changes only the alpha of each color and keeps its RGB. A PushState beforehand lets PopState
	/// undo this.
	/// </summary>
	public static void SetStateAlpha(float alpha)
	{
		Color guiColor = GUI.color;
		guiColor.a = alpha;
		GUI.color = guiColor;
		Color guiContentColor = GUI.contentColor;
		guiContentColor.a = alpha;
		GUI.contentColor = guiContentColor;
		Color guiBackgroundColor = GUI.backgroundColor;
		guiBackgroundColor.a = alpha;
		GUI.backgroundColor = guiBackgroundColor;
	}


	/// <summary>
	/// imagePos is a source rectangle in texture pixels. The whole texture is drawn, offset and
	/// scaled, inside a group at position, so only that sub-rectangle shows. For example, position
	/// 100x50 and imagePos (20,10,50,25) give a scale of 2, so a 200x100 texture is drawn at
	/// (-40,-20) with size 400x200.
	/// </summary>
	public static void DrawTexture(Rect position, Texture image, Rect imagePos, bool alphaBlend)
	{
		// Source sizes that are not positive draw nothing, which also avoids dividing by zero
		// below.
		if (imagePos.width <= (float)0 || !(imagePos.height > (float)0))
		{
			return;
		}
		Rect dstRect = default(Rect);
		if (position.width != imagePos.width || position.height != imagePos.height)
		{
			float ddx = position.width / imagePos.width;
			float ddy = position.height / imagePos.height;
			dstRect = new Rect(-(imagePos.x * ddx), -(imagePos.y * ddy), ddx * (float)image.width, ddy * (float)image.height);
		}
		else
		{
			dstRect = new Rect(-imagePos.x, -imagePos.y, (float)image.width, (float)image.height);
		}
		GUI.BeginGroup(position);
		GUI.DrawTexture(dstRect, image, ScaleMode.StretchToFill, alphaBlend);
		GUI.EndGroup();
	}


	public static void DrawTexture(Rect position, Texture image, Rect imagePos)
	{
		DrawTexture(position, image, imagePos, true);
	}


	/// <summary>
	/// Blends a src region over dest with src alpha as the weight, sets the result alpha to src
	/// alpha, and uploads with Apply. The y values count from the top, so rows are flipped to
	/// Unity's bottom-up pixel origin. GetPixels and SetPixels require both textures to be
	/// readable.
	/// </summary>
	public static void AlphaBlend(Texture2D dest, int destX, int destY, Texture2D src, int srcX, int srcY, int width, int height)
	{
		if (destX > dest.width || destY > dest.height)
		{
			return;
		}
		if (srcX > src.width || srcY > src.height)
		{
			return;
		}
		// The region is clipped to fit both textures. For example, width 64 at destX 100 on a
		// 128-wide dest gives 28, and the smaller of the dest and src limits wins.
		int destW = width;
		int destH = height;
		if (checked(destX + width) > dest.width)
		{
			destW = checked(dest.width - destX);
		}
		if (checked(destY + height) > dest.height)
		{
			destH = checked(dest.height - destY);
		}
		int srcW = width;
		int srcH = height;
		if (checked(srcX + width) > src.width)
		{
			srcW = checked(src.width - srcX);
		}
		if (checked(srcY + height) > src.height)
		{
			srcH = checked(src.height - srcY);
		}
		if (destW != width || srcW != width || destW != srcW)
		{
			width = Mathf.Min(destW, srcW);
		}
		if (destH != height || srcH != height || destH != srcH)
		{
			height = Mathf.Min(destH, srcH);
		}
		// The bottom row of the region from the top-based y is height - y - region height.
		Color[] destC = dest.GetPixels(destX, checked(dest.height - destY - height), width, height);
		Color[] srcC = src.GetPixels(srcX, checked(src.height - srcY - height), width, height);
		Debug.Log("AlphaBlend: " + destX + "," + checked(dest.height - destY - height) + "," + width + "," + height + " src: " + srcX + "," + checked(src.height - srcY - height) + "," + width + "," + height);
		int i = 0;
		while (i < destC.Length)
		{
			// Over blending per channel: src * a + dest * (1 - a).
			destC[i].r = srcC[i].r * srcC[i].a + (1 - srcC[i].a) * destC[i].r;
			destC[i].g = srcC[i].g * srcC[i].a + (1 - srcC[i].a) * destC[i].g;
			destC[i].b = srcC[i].b * srcC[i].a + (1 - srcC[i].a) * destC[i].b;
			destC[i].a = srcC[i].a;
			i = checked(i + 1);
		}
		dest.SetPixels(destX, checked(dest.height - destY - height), width, height, destC);
		dest.Apply();
	}


	/// <summary>
	/// Maps the pivot through the current matrix into screen space and builds a
	/// translate-rotate-translate-back matrix around it. Multiplying it in front of the old matrix
	/// rotates the already transformed output about that point.
	/// </summary>
	public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
	{
		Matrix4x4 oldMat = GUI.matrix;
		Vector3 pointMat = oldMat.MultiplyPoint3x4(pivotPoint);
		pointMat.z = (float)1;
		Matrix4x4 newMat = Matrix4x4.TRS(pointMat, Quaternion.Euler((float)0, (float)0, angle), Vector3.one) * Matrix4x4.TRS(-pointMat, Quaternion.identity, Vector3.one);
		GUI.matrix = newMat * oldMat;
	}


	/// <summary>
	/// Built the same way as RotateAroundPivot, with a non-uniform scale in place of the rotation.
	/// </summary>
	public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
	{
		Matrix4x4 oldMat = GUI.matrix;
		Vector3 pointMat = oldMat.MultiplyPoint3x4(pivotPoint);
		pointMat.z = (float)1;
		Matrix4x4 newMat = Matrix4x4.TRS(pointMat, Quaternion.identity, new Vector3(scale.x, scale.y, (float)1)) * Matrix4x4.TRS(-pointMat, Quaternion.identity, Vector3.one);
		GUI.matrix = newMat * oldMat;
	}


	public virtual void Main()
	{
	}

}
