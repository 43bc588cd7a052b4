using UnityEngine;
using System;

/// <summary>
/// The race HUD: lap of total laps, rank of the field, race time, the stored prop and the
/// accelerate panel. The values are kept and shown as label text ("2/3"), the prop as its icon and
/// name.
/// </summary>
[Serializable]
public class UipInGame : UiPageValteLin
{
	public UiLabel mLap;
	public UiLabel mRank;
	public UiLabel mMatchTime;
	public UiBox mPropIcon;
	public UiLabel mPropName;
	public UiBox mAcceleratePanel;
	public string mPropIconPath = "UiTexture/prop/";

	private int mCurLap;
	private int mTotalLap;
	private int mCurRank;
	private int mTotalRank;
	private int mPropId = -1;
	private bool mShowLap = true;
	private bool mShowMatchTime = true;
	private bool mShowAcceleratePanel;

	public override void CreateChild()
	{
		AddControl(mLap);
		AddControl(mRank);
		AddControl(mMatchTime);
		AddControl(mPropIcon);
		AddControl(mPropName);
		AddControl(mAcceleratePanel);
	}

	public override void Init()
	{
		Refresh();
	}

	public override void OnShow()
	{
		Refresh();
	}

	/// <summary>Forgets the race shown: no laps, no rank, no prop, no time.</summary>
	public virtual void ClearUi()
	{
		mCurLap = 0;
		mTotalLap = 0;
		mCurRank = 0;
		mTotalRank = 0;
		mPropId = -1;
		mShowAcceleratePanel = false;
		mMatchTime.SetText(string.Empty);
		Refresh();
	}

	/// <summary>The stored prop's template id; -1 for none.</summary>
	public virtual void SetPickupProp(int propId)
	{
		mPropId = propId;
		Refresh();
	}

	public virtual void ShowAcceleratePanel(bool show)
	{
		mShowAcceleratePanel = show;
		Refresh();
	}

	public virtual void ShowLap(bool show)
	{
		mShowLap = show;
		Refresh();
	}

	public virtual void ShowMatchTime(bool show)
	{
		mShowMatchTime = show;
		Refresh();
	}

	public virtual void UpdateLap(int lap)
	{
		mCurLap = lap;
		Refresh();
	}

	public virtual void UpdateTotalLap(int totalLap)
	{
		mTotalLap = totalLap;
		Refresh();
	}

	public virtual void UpdateRank(int rank, int total)
	{
		mCurRank = rank;
		mTotalRank = total;
		Refresh();
	}

	public override void Tick(float deltaTime)
	{
		if (mShowMatchTime && G.RaceMgr != null && G.RaceMgr.GetRace() != null)
		{
			string time = TimeHelper.GetMatchTimeString(G.RaceMgr.GetRace().GetCurrentTime());
			if (time != mMatchTime.GetText())
				mMatchTime.SetText(time);
		}
	}

	private void Refresh()
	{
		// A lap past the last one (after the finish) still shows the last lap.
		int lap = (mTotalLap > 0 && mCurLap > mTotalLap) ? mTotalLap : mCurLap;
		mLap.SetText(mShowLap && mTotalLap > 0 ? lap + "/" + mTotalLap : string.Empty);
		mRank.SetText(mTotalRank > 0 ? mCurRank + "/" + mTotalRank : string.Empty);
		if (!mShowMatchTime)
			mMatchTime.SetText(string.Empty);
		if (mPropId < 0)
		{
			mPropIcon.Hide();
			mPropName.SetText(string.Empty);
		}
		else
		{
			PropTemplate template = G.PropMgr != null ? G.PropMgr.GetPropTemplate(mPropId) : null;
			string icon = (template != null && !string.IsNullOrEmpty(template.mIcon)) ? template.mIcon : mPropId.ToString();
			mPropIcon.SetTexture(ObjectLoader.LoadTexture2D(mPropIconPath + icon));
			mPropIcon.Show();
			mPropName.SetText(template != null && !string.IsNullOrEmpty(template.mName) ? template.mName : mPropId.ToString());
		}
		mAcceleratePanel.SetVisible(mShowAcceleratePanel);
	}

	public override void Main() {}
}
