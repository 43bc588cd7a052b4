/*
 * Draws the texture for the current result rank from mRankTexture at the texture's own pixel size
 * inside the control's rect. It draws only during Repaint events.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class UiResultRank : UiControl
{
	public Texture2D[] mRankTexture;

	private Texture2D mCurTexture;

	private int mCurRank;

	public UiResultRank()
	{
		mRankTexture = new Texture2D[4];
	}

	public virtual void SetCurValue(int val)
	{
		mCurRank = val;
	}

	public virtual int GetCurValue()
	{
		return mCurRank;
	}

	protected override void Draw(UiRenderState renderState)
	{
		// The value is a zero-based index. Values outside 0 to length - 1 (four slots by default)
		// draw nothing, and neither do empty slots.
		if (Event.current.type == EventType.Repaint && mCurRank >= 0 && mCurRank < mRankTexture.Length)
		{
			GUI.BeginGroup(GetRect());
			Texture2D texture2D = mRankTexture[mCurRank];
			if ((bool)texture2D)
			{
				GUI.DrawTexture(new Rect(0f, 0f, texture2D.width, texture2D.height), texture2D, ScaleMode.StretchToFill, GuiCtrl.HasAlpha(texture2D));
			}
			GUI.EndGroup();
		}
	}

	public override void Main()
	{
	}
}
