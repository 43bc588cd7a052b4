using UnityEngine;
using System;

/// <summary>
/// The race HUD: lap of total laps, rank of the field, race time, the stored prop and the
/// accelerate panel. The values are kept and shown as label text ("2/3"), the prop as its icon and
/// name. A touch on the stored prop's icon fires it; the shop props (ids 1..4) show their counts and
/// a touch uses one, or offers to buy more when none is left.
/// </summary>
[Serializable]
public class UipInGame : UiPageValteLin, IPropertyUpdate
{
	public UiLabel mLap;
	public UiLabel mRank;
	public UiLabel mMatchTime;
	public UiTouchButton mPropIcon;
	public UiLabel mPropName;
	public UiBox mAcceleratePanel;
	public UiPropButton mAccProp;
	public UiPropButton mAttackProp;
	public UiPropButton mShadowProp;
	public UiPropButton mShieldProp;
	public string mPropIconPath = "UiTexture/prop/";

	private int mCurLap;
	private int mTotalLap;
	private int mCurRank;
	private int mTotalRank;
	private int mPropId = -1;
	private bool mShowLap = true;
	private bool mShowMatchTime = true;
	private bool mShowAcceleratePanel;
	// The prop template of each shop prop, by EPropertyType id (the same names in PropFactory).
	private static readonly int[] SHOP_PROP_TEMPLATE = { 0, (int)PropFactory.PropType.N2O, (int)PropFactory.PropType.DaoDan,
		(int)PropFactory.PropType.YingZi, (int)PropFactory.PropType.HuDun };

	public override void CreateChild()
	{
		AddControl(mLap);
		AddControl(mRank);
		AddControl(mMatchTime);
		AddControl(mPropIcon);
		AddControl(mPropName);
		AddControl(mAcceleratePanel);
		for (int i = 1; i <= 4; i++)
			AddControl(ShopProp(i));
	}

	/// <summary>The shop prop's button by EPropertyType id; null for another id.</summary>
	private UiPropButton ShopProp(int id)
	{
		return id == 1 ? mAccProp : id == 2 ? mAttackProp : id == 3 ? mShadowProp : id == 4 ? mShieldProp : null;
	}

	public override void Init()
	{
		Refresh();
	}

	public override void OnShow()
	{
		Refresh();
		PlayerInfoManager.Instance().RegisterNotify(this);
		for (int i = 1; i <= 4; i++)
			ShopProp(i).SetPropNumber(PlayerInfoManager.Instance().GetPropCount(i));
	}

	public override void OnHide()
	{
		PlayerInfoManager.Instance().UnRegisterNotify(this);
	}

	public void OnChangeProperty(int propType, int count)
	{
		if (ShopProp(propType) != null)
			ShopProp(propType).SetPropNumber(count);
	}

	/// <summary>
	/// The stored prop's icon fires it. A shop prop is spent, stored (in place of a picked-up one) and
	/// used, as the AI uses its endless props; if its use is refused it stays stored. With none left,
	/// PopBuyProp pauses the race and offers to buy.
	/// </summary>
	public override void OnTouchCtrlDown(UiControl ctrl)
	{
		Player host = G.PlayerMgr.GetHostPlayer();
		if (host == null)
			return;
		if (ctrl == mPropIcon)
		{
			if (host.mStoreProps != null)
				host.UseStoreProp(host.mStoreProps.GetTemplate().mID);
			return;
		}
		int id = 1;
		while (id <= 4 && ShopProp(id) != ctrl)
			id++;
		if (id > 4)
			return;
		if (PlayerInfoManager.Instance().GetPropCount(id) <= 0)
		{
			PlayerInfoManager.Instance().PopBuyProp(id);
			return;
		}
		PlayerInfoManager.Instance().PropAddition(id, -1);
		host.AddStoreProp(SHOP_PROP_TEMPLATE[id], false);
		host.UseStoreProp(SHOP_PROP_TEMPLATE[id]);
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
			mPropIcon.SetTextureNormal(ObjectLoader.LoadTexture2D(mPropIconPath + icon));
			mPropIcon.Show();
			mPropName.SetText(template != null && !string.IsNullOrEmpty(template.mName) ? template.mName : mPropId.ToString());
		}
		mAcceleratePanel.SetVisible(mShowAcceleratePanel);
	}

	public override void Main() {}
}
