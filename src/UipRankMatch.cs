/*
 * Entry page for ranked play. On show it subscribes to PlayerRankerManager, caches the rank list
 * page and requests the info text, which comes back through UpdateRankerText. Confirming first
 * makes sure a code is held, then requests the top list. When that list arrives, UpdateRanker
 * swaps this page for the rank list page.
 */
using System;
using UnityEngine;

[Serializable]
public class UipRankMatch : UiPageValteLin, IRanker
{
	public UiBox mBitch;

	public UiBox mBox;

	public UiLabel mContext;

	public UiBox mB1;

	public UiBox mBackground;

	public UiBoxButton mConfirmBtn;

	public UiLabel mRankInfo;

	private UipRankList mUipRankList;

	public override void CreateChild()
	{
		AddControl(mBackground);
		AddControl(mBitch);
		AddControl(mBox);
		AddControl(mB1);
		AddControl(mContext);
		AddControl(mConfirmBtn);
		AddControl(mRankInfo);
	}

	public override void Init()
	{
	}

	public override void OnShow()
	{
		PlayerRankerManager.Instance().RegisterNotify(this);
		mUipRankList = (UipRankList)G.UiMgr.GetUiPage(typeof(UipRankList));
		PlayerRankerManager.Instance().RequestInfo();
	}

	public override void OnHide()
	{
		PlayerRankerManager.Instance().UnRegisterNotify(this);
	}

	private bool DoButtonAction(UiControl button)
	{
		if (button == mConfirmBtn)
		{
			doConfirm();
		}
		return false;
	}

	private void doConfirm()
	{
		// With a code already held, GetIMSI runs directly; otherwise the manager is asked to load
		// one.
		if (PlayerRankerManager.Instance().IsGetCode())
		{
			GetIMSI(PlayerRankerManager.Instance().GetIMSICode());
		}
		else
		{
			PlayerRankerManager.Instance().LoadIMSICode();
		}
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type == 0)
		{
			DoButtonAction(button);
		}
	}

	public void UpdateRanker(G2C_TopList lisr)
	{
		// Pages are swapped only if the rank list page exists and is not yet visible; that page's
		// own OnShow requests the top list again.
		if ((bool)mUipRankList && !mUipRankList.IsVisible())
		{
			Hide();
			mUipRankList.Show();
		}
	}

	public void GetIMSI(string str)
	{
		// The code is checked again because this is also an IRanker callback; the top list is
		// fetched only when OpenRankMatch allows it, and FailGetInfo runs otherwise.
		if (PlayerRankerManager.Instance().IsGetCode())
		{
			if (CheatManager.Instance().OpenRankMatch())
			{
				PlayerRankerManager.Instance().GetTopList();
			}
			else
			{
				PlayerRankerManager.Instance().FailGetInfo();
			}
		}
	}

	public void UpdateRankerText(G2C_RequestRankInfo info)
	{
		if (info != null)
		{
			mContext.SetTextSize(info.GetTitleFontSize());
			mContext.SetText(info.GetTitle());
			mRankInfo.SetTextSize(info.GetInfoFontSize());
			mRankInfo.SetText(info.GetRankInfo());
		}
	}

	public override void Main()
	{
	}
}
