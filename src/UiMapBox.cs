/*
 * A map selection tile. Setup stores the map data and fills the children with it: texture, name,
 * best time, earned stars and lock. ChangeSelect starts a color blend toward mColor1 when selected
 * or mColor2 when not. Tick advances the blend while the tile is visible, and Draw tints the GUI
 * and both labels with the blended color before rendering the children inside the tile's rect.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class UiMapBox : UiButton
{
	public UiBox mBgBox;

	public UiBox mMapBox;

	public UiBox[] mStarList;

	public UiBox[] mGetStartList;

	public UiBox mLock;

	public UiLabel mMapName;

	public UiLabel mBestTime;

	public Color mColor1;

	public Color mColor2;

	public float mChangeTime;

	private Color mColorPass;

	private Color mTargetColor;

	private float mTimePass;

	private bool mPlay;

	private UiMapBoxData mMapData;

	/// <summary>
	/// The flag keeps the default mChangeTime from being applied twice in the constructors.
	/// </summary>
	private bool cg;

	public UiMapBox()
	{
		if (!cg)
		{
			mChangeTime = 0.5f;
			cg = true;
		}
	}

	public UiMapBox(UiMapBox other)
		: base(other)
	{
		if (!cg)
		{
			mChangeTime = 0.5f;
			cg = true;
		}
		mBgBox = new UiBox(other.mBgBox);
		mMapBox = new UiBox(other.mMapBox);
		mLock = new UiBox(other.mLock);
		mMapName = new UiLabel(other.mMapName);
		mBestTime = new UiLabel(other.mBestTime);
		// The copy expects exactly three entries in each star array of the source.
		mStarList = new UiBox[3];
		mGetStartList = new UiBox[3];
		mColor1 = other.mColor1;
		mColor2 = other.mColor2;
		mChangeTime = other.mChangeTime;
		for (int i = 0; i < 3; i = checked(i + 1))
		{
			mStarList[i] = new UiBox(other.mStarList[i]);
			mGetStartList[i] = new UiBox(other.mGetStartList[i]);
		}
	}

	public override void CreateChild()
	{
		AddChild(mBgBox);
		AddChild(mMapBox);
		AddChild(mLock);
		AddChild((UiControl[])mStarList);
		AddChild((UiControl[])mGetStartList);
		AddChild(mMapName);
		AddChild(mBestTime);
	}

	public virtual void Setup(UiMapBoxData mapData)
	{
		if (mapData == null)
		{
			return;
		}
		mMapData = mapData;
		UpdateUi();
	}

	public virtual void ChangeSelect(bool select)
	{
		mPlay = true;
		mTimePass = 0f;
		// If the color already equals the target, no blend starts and Tick leaves it alone.
		mTargetColor = ((!select) ? mColor2 : mColor1);
		if (mTargetColor == mColorPass)
		{
			mPlay = false;
		}
	}

	public override void Tick(float deltaTime)
	{
		if (IsVisible() && mPlay)
		{
			mTimePass += deltaTime;
			// The lerp starts from the already blended color, not a fixed start, so it closes
			// faster than linear. With mChangeTime 0.5 and ticks of 0.1, the first tick moves 20%
			// of the gap and the second 40% of what remains.
			mColorPass = Color.Lerp(mColorPass, mTargetColor, mTimePass / mChangeTime);
			// Once elapsed time reaches mChangeTime, the color snaps to the target and the blend
			// stops.
			if (!(mTimePass < mChangeTime))
			{
				mColorPass = mTargetColor;
				mPlay = false;
			}
		}
	}

	protected override void Draw(UiRenderState renderState)
	{
		base.Draw(renderState);
		// GUI.color is saved and restored so the tint does not carry over to controls drawn after
		// this tile.
		Color color = GUI.color;
		GUI.color = mColorPass;
		GUI.BeginGroup(GetRect());
		mMapName.SetTextColor(mColorPass);
		mBestTime.SetTextColor(mColorPass);
		for (int i = 0; i < _ChildList.Count; i = checked(i + 1))
		{
			// A child whose right edge, in absolute x, lies left of the scroll offset is skipped
			// because it is scrolled out of view.
			if (!(checked(GetX() + _ChildList[i].GetX() + _ChildList[i].GetWidth()) < _ScrollOffset.x))
			{
				_ChildList[i].Render(renderState);
			}
		}
		GUI.EndGroup();
		GUI.color = color;
	}

	private void UpdateUi()
	{
		if (!(mMapData == null))
		{
			mMapBox.SetTexture(mMapData.mLevelData.GetMapTexture());
			mMapName.SetText(mMapData.mMapName);
			mBestTime.SetText(TimeHelper.GetMatchTimeString(mMapData.mBestTime));
			// All three earned-star boxes are hidden and then the first mStarCount are shown, so
			// mStarCount must stay between 0 and 3.
			int num = 0;
			num = 0;
			while (num < 3)
			{
				mGetStartList[num].Hide();
				num = checked(num + 1);
			}
			num = 0;
			while (num < mMapData.mStarCount)
			{
				mGetStartList[num].Show();
				num = checked(num + 1);
			}
			mLock.SetVisible(mMapData.mIsLock);
		}
	}

	public override void OnProcessResume()
	{
		mMapName.OnProcessResume();
		mBestTime.OnProcessResume();
	}

	public override void Main()
	{
	}
}
