using UnityEngine;
using System;

/// <summary>
/// The box showing a craft in the garage and a player's head in the rank list. It keeps the craft
/// shown, slides its contents in from the side it was paged from over mMoveTime, and marks a level
/// up for mLevelUpTime; the 3D view itself is not drawn.
/// </summary>
[Serializable]
public class UiViewportBox : UiControl
{
	public float mMoveTime = 0.3f;
	public int mMoveDistance = 100;
	public float mLevelUpTime = 1f;

	private int mCraftId = -1;
	private int mMoveDir;
	private float mMoveTimePass;
	private float mLevelUpTimePass = -1f;

	public virtual void ShowCraft(int craftId)
	{
		mCraftId = craftId;
	}

	/// <summary>true: the new craft comes in from the right, moving left.</summary>
	public virtual void InitMoveToLeft(bool toLeft)
	{
		mMoveDir = toLeft ? 1 : -1;
		mMoveTimePass = 0f;
	}

	public virtual void ShowLevelUp()
	{
		mLevelUpTimePass = 0f;
	}

	public virtual void Release()
	{
		mCraftId = -1;
		mMoveDir = 0;
		mLevelUpTimePass = -1f;
	}

	public virtual void Destroy()
	{
		Release();
	}

	public override void Tick(float deltaTime)
	{
		if (mMoveDir != 0)
		{
			mMoveTimePass += deltaTime;
			if (mMoveTimePass >= mMoveTime)
				mMoveDir = 0;
		}
		if (mLevelUpTimePass >= 0f)
		{
			mLevelUpTimePass += deltaTime;
			if (mLevelUpTimePass >= mLevelUpTime)
				mLevelUpTimePass = -1f;
		}
	}

	protected override void Draw(UiRenderState renderState)
	{
		Rect rect = GetRect();
		if (mMoveDir != 0 && mMoveTime > 0f)
			rect.x += mMoveDir * mMoveDistance * (1f - mMoveTimePass / mMoveTime);
		GUI.BeginGroup(rect);
		for (int i = 0; i < _ChildList.Count; i++)
			_ChildList[i].Render(renderState);
		GUI.EndGroup();
	}

	public override void Main() {}
}
