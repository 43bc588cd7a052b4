using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The player's coins. The balance is kept in PlayerPrefs with its CGameEncoder hash beside it; a
/// saved balance whose hash does not match (changed outside the game) is reset to 0.
/// </summary>
[Serializable]
public class WalletManager
{
	private const string CURR_MONEY = "WalletManager_Curr_Money";
	private static WalletManager mInstance;
	private uint mCurrMoney;
	private List<IWallet> mNotifyList = new List<IWallet>();
	private List<IWallet> mPendingDelList = new List<IWallet>();
	private bool mLockNotify;

	public WalletManager()
	{
		mCurrMoney = PlayerSettingsManager.Instance().GetUInt(CURR_MONEY);
		if(mCurrMoney != 0 && !CGameEncoder.VerifyUserData(CURR_MONEY, mCurrMoney))
		{
			DebugLog.Warning("wallet data not verified, reset");
			SetMoney(0);
		}
	}

	public static WalletManager Instance()
	{
		if(mInstance == null)
			mInstance = new WalletManager();
		return mInstance;
	}

	public virtual uint GetCurrMoney()
	{
		return mCurrMoney;
	}

	/// <summary>
	/// Adds (or, negative, takes) coins; the balance stays between 0 and uint.MaxValue.
	/// </summary>
	public virtual void MoneyAddition(int add)
	{
		long money = (long)mCurrMoney + add;
		SetMoney((uint)Math.Max(0L, Math.Min(money, (long)uint.MaxValue)));
	}

	/// <summary>
	/// Coins bought with a top-up: the first purchase pays double (the "X2" UipRecharge shows).
	/// </summary>
	public virtual void PurchaseMoneyAddition(int add)
	{
		MoneyAddition(CanFristPurchase() ? add * 2 : add);
	}

	/// <summary>
	/// True while the player has bought nothing yet.
	/// </summary>
	public virtual bool CanFristPurchase()
	{
		return PurchaseManager.Instance().GetPurchaseCount() == 0;
	}

	/// <summary>
	/// Opens the top-up page, whose buttons order the money packs.
	/// </summary>
	public virtual void PurchaseMoney()
	{
		UipRecharge page = G.UiMgr.GetUiPage(typeof(UipRecharge)) as UipRecharge;
		if(page && !page.IsVisible())
			page.ShowModal();
	}

	/// <summary>
	/// Orders one money pack by its action code (38603..38608).
	/// </summary>
	public virtual void PurchaseOrderMoney(int action)
	{
		PurchaseManager.Instance().OrderItem(action);
	}

	public virtual void RegisterNotify(IWallet notify)
	{
		if(!mNotifyList.Contains(notify))
			mNotifyList.Add(notify);
	}

	public virtual void UnRegisterNotify(IWallet notify)
	{
		// Inside a notify loop the removal waits for EndNotify.
		if(!mLockNotify)
			mNotifyList.Remove(notify);
		else if(!mPendingDelList.Contains(notify))
			mPendingDelList.Add(notify);
	}

	private void SetMoney(uint money)
	{
		mCurrMoney = money;
		PlayerSettingsManager.Instance().SetUInt(CURR_MONEY, mCurrMoney);
		PlayerSettingsManager.Instance().SetString(CGameEncoder.EncodeUserKey(CURR_MONEY), CGameEncoder.EncodeUserData(CURR_MONEY, mCurrMoney));
		PlayerSettingsManager.Instance().Save();

		mLockNotify = true;
		for(int i = 0; i < mNotifyList.Count; ++i)
			mNotifyList[i].OnChangeWallet((int)mCurrMoney);
		mLockNotify = false;
		for(int i = 0; i < mPendingDelList.Count; ++i)
			mNotifyList.Remove(mPendingDelList[i]);
		mPendingDelList.Clear();
	}
}
