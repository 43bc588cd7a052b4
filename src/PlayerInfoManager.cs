/*
 * Keeps the player's persistent profile in one lazily created instance: prop counts, chest count,
 * play time, purchase counters and one-shot gift-bag flags. The constructor reads all of these
 * from PlayerSettingsManager, and each change writes them back. Prop and chest changes are clamped
 * to 0..MAX_PROP and then reported to every registered IPropertyUpdate, with BeginNotify/EndNotify
 * deferring unregistration during that loop. The in-game buy flow starts in PopBuyProp, which may
 * pause play and opens a dialog. Its callbacks either charge in-game money through GotoBuyProp or
 * start a money purchase through GotoPurchase, which InGamePurchaseResult completes later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CGameEncode;

/// <summary>
/// 角色信息管理器
/// </summary>
public class PlayerInfoManager
{
	/// <summary>
	/// Creates the instance on first call; since the constructor reads every stored setting, that
	/// first call is also when saved state is loaded.
	/// </summary>
	public static PlayerInfoManager Instance()
	{
		if (mInstance == null)
			mInstance = new PlayerInfoManager();
		return mInstance;
	}
	
	public void UpdateTotalTime()
	{
		// Adds the seconds elapsed since the last call; mLastTime starts at 0, so the first call
		// counts from startup. The float sum is cast to uint, dropping the fraction, e.g. 100 +
		// (12.7 - 10.2) = 102.5 is stored as 102.
		mTotalTime = (uint)(mTotalTime + (Time.time - mLastTime));
		mLastTime = Time.time;
		PlayerSettingsManager.Instance().SetUInt(TOTAL_TIME, mTotalTime);
	}
	
	public uint GetTotalTime()
	{
		return mTotalTime;
	}
	
	public byte[] GetBuyPropCount()
	{
		// Returns the four buy counters in the fixed order acc, attack, shadow, shield, each
		// capped at 255 to fit a byte, e.g. 300 purchases reads as 255.
		byte[] propCounts = new byte[4];
		propCounts[0] = (byte)(mAccBuyCount > 255 ? 255 : mAccBuyCount);
		propCounts[1] = (byte)(mAttackBuyCount > 255 ? 255 : mAttackBuyCount);
		propCounts[2] = (byte)(mShadowBuyCount > 255 ? 255 : mShadowBuyCount);
		propCounts[3] = (byte)(mShieldBuyCount > 255 ? 255 : mShieldBuyCount);
		return propCounts;
	}
	
	public uint GetChestCount()
	{
		return (uint)mChestCount;
	}
	// 宝箱操作
	// add是要添加的数量, 可正可负
	public void ChestAddition( int add )
	{
		// A decrease at 0 or an increase at MAX_PROP returns early, skipping the save and the
		// notification; otherwise the sum is clamped, e.g. 97 + 5 gives 99 and 2 - 5 gives 0.
		if(mChestCount == 0 && 0 > add)
			return;
		
		if(MAX_PROP == mChestCount && 0 < add)
			return;
		
		mChestCount += add;
		if(0 > mChestCount)
			mChestCount = 0;
		if(MAX_PROP < mChestCount)
			mChestCount = MAX_PROP;
		PlayerSettingsManager.Instance().SetInt(CHEST_COUNT, mChestCount);
		PlayerSettingsManager.Instance().Save();
		
		// Locks the listener list so that UnRegisterNotify calls made from inside OnChangeProperty
		// wait until EndNotify; listeners receive the new count under the fixed id 5 rather than a
		// prop id.
		BeginNotify();
		for(int i = 0; i < mNotifyList.Count; ++i)
			mNotifyList[i].OnChangeProperty(5, mChestCount);
		EndNotify();
	}
	
	public void UpdateEnterTimeCount()
	{
		// Increments before storing, so the first call stores 1; no Save follows this write.
		PlayerSettingsManager.Instance().SetInt(ENTER_GAME_TIMES, ++mEnterTimeCount);		
	}
	public bool IsShowSB()
	{
		return mRemindSB;
	}
	public void ShowSBInGarage()
	{
		// Shows the spring gift page only to returning players while that bag is unredeemed, and
		// records it in mRemindSB for IsShowSB; that flag is held only in memory.
		if(!GetIsFirstInGame() && IsSpringBag())
		{
			ShowSB();
			mRemindSB = true;
		}
	}
	
	public void ShowSB()
	{
		// The as-cast yields null when no such page exists, and the Unity bool test then skips
		// showing it.
		UipNewYearGiftBag page = G.UiMgr.GetUiPage(typeof(UipNewYearGiftBag)) as UipNewYearGiftBag;
		if(page)
		{
			page.RefreshMask();
			page.ShowModal();
		}
	}
	public byte GetEnterGameTimeCount()
	{
		return (byte)(mEnterTimeCount <= 255 ? mEnterTimeCount : 255);
	}
	
	// 锁定当前脚饰点
	public void SetSelectedFeet(int feetId)
	{
		mSelectedFeetId = feetId;
	}
	
	public int GetSelectedFeet()
	{
		return mSelectedFeetId;
	}
	
	// 春节礼包
	public bool IsSpringBag()
	{
		// True only while the stored flag still equals the constant it is initialised with;
		// PurchaseSpringBag sets it to 0.
		return mSpringBag == 0x37526;
	}
	
	public void PurchaseSpringBag()
	{
		// Grants money and 5 of each of the four prop types; each PropAddition saves settings and
		// notifies listeners.
		WalletManager.Instance().MoneyAddition(1000000);
		PropAddition((int)EPropertyType.PropAcc, 5);
		PropAddition((int)EPropertyType.PropAttack, 5);
		PropAddition((int)EPropertyType.PropShadow, 5);
		PropAddition((int)EPropertyType.PropShield, 5);
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1007));
		// Clearing and storing the flag makes IsSpringBag false now and on later runs.
		mSpringBag = 0;
		PlayerSettingsManager.Instance().SetInt(SPRING_BAG, mSpringBag);
		
		// The shop logo is refreshed only when the shop page exists and is visible.
		UipShop page = G.UiMgr.GetUiPage(typeof(UipShop)) as UipShop;
		if(page && page.IsVisible())
			page.ReFlashLogo();
	}
	
	// 道具背包
	public bool IsItemBag()
	{
		return mItemBag == 0x1DACA;
	}
	
	public void PurchaseItemBag()
	{
		// Grants BUY_PROP_COUNT of each prop type; PropAddition clamps each total, so a count of
		// 95 ends at 99.
		PropAddition((int)EPropertyType.PropAcc, BUY_PROP_COUNT);		
		PropAddition((int)EPropertyType.PropAttack, BUY_PROP_COUNT);		
		PropAddition((int)EPropertyType.PropShadow, BUY_PROP_COUNT);		
		PropAddition((int)EPropertyType.PropShield, BUY_PROP_COUNT);
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1008));
		mItemBag = 0;
		PlayerSettingsManager.Instance().SetInt(ITEM_BAG, mItemBag);
		
		UipShop page = G.UiMgr.GetUiPage(typeof(UipShop)) as UipShop;
		if(page && page.IsVisible())
			page.ReFlashLogo();
	}
	
	public bool IsRemindItemBag()
	{
		return mRemindItemBag;
	}
	
	/// <summary>
	/// Opens the item bag page if it is not already open and clears the in-memory reminder, so the
	/// prompt appears once per run. Always returns true, which makes PopBuyProp skip its own
	/// dialog.
	/// </summary>
	public bool RemindItemBag()
	{
		UipItemBag page = G.UiMgr.GetUiPage(typeof(UipItemBag)) as UipItemBag;
		if(page && !page.IsVisible())
			page.ShowModal();
		
		mRemindItemBag = false;
		return true;
	}
	
	public bool IsHighCarBag()
	{
		// Offered only while car 12003 is not owned and the flag is intact, so the AddBuyCar call
		// in HighCarFreshGift already makes this false on its own.
		return GarageManager.Instance().IsBuyCar(12003) == false && mHighCar == 0x27009;
	}
	
	public void HighCarFreshGift()
	{
		GarageManager.Instance().AddBuyCar(12003);
		PropAddition((int)EPropertyType.PropAcc, 3);
		PropAddition((int)EPropertyType.PropAttack, 3);
		PropAddition((int)EPropertyType.PropShadow, 3);
		PropAddition((int)EPropertyType.PropShield, 3);
		mHighCar = 0;
		PlayerSettingsManager.Instance().SetInt(HIGHCAR_BAG, mHighCar);
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1009));
		
		UipGarage page = G.UiMgr.GetUiPage(typeof(UipGarage)) as UipGarage;
		if(page && page.IsVisible())
			page.ReFlashLogo();
	}
	
	// 特供车
	public bool IsRemindCar()
	{
		return mRemindCar;
	}
	
	public void ShowCarPage()
	{
		UipBuyNewCar page = G.UiMgr.GetUiPage(typeof(UipBuyNewCar)) as UipBuyNewCar;
		if(page && !page.IsVisible())
			page.ShowModal();
	}
	
	public bool IsConfirm()
	{
		return mOrderBagConfirm;
	}
	
	public void ResetConfirmState()
	{
		// Restores the initial true value; OrderCarBag and OrderItemBag overwrite it with the
		// caller's choice.
		mOrderBagConfirm = true;
	}
	
	public void OrderCarBag(bool confirm)
	{
		// Stores the caller's choice for IsConfirm, then places the fixed order id.
		mOrderBagConfirm = confirm;
		PurchaseManager.Instance().OrderItem(38612);
	}
	public void RemindCar()
	{
		ShowCarPage();
		// The car reminder is cleared after showing; like the item bag reminder, it lives only in
		// memory.
		mRemindCar = false;	
	}
	
	// 新玩家礼包
	public bool IsNewBee()
	{
		// Uses the same one-shot scheme as IsSpringBag and is cleared by PurchaseNewbee.
		return mNewBee == 0x35253;
	}
	
	public void PurchaseNewbee()
	{
		WalletManager.Instance().MoneyAddition(500000);
		PropAddition((int)EPropertyType.PropAcc, 3);		
		PropAddition((int)EPropertyType.PropAttack, 3);		
		PropAddition((int)EPropertyType.PropShadow, 3);		
		PropAddition((int)EPropertyType.PropShield, 3);
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1010));
		mNewBee = 0;
		PlayerSettingsManager.Instance().SetInt(NEW_BEE, mNewBee);
		
		UipShop page = G.UiMgr.GetUiPage(typeof(UipShop)) as UipShop;
		if(page && page.IsVisible())
			page.ReFlashLogo();
	}
	
	
	
	/// <summary>
	/// A listener that is already present is ignored. A listener added during a notify loop is
	/// appended at once and, because the loop rereads Count, is called in that same pass.
	/// </summary>
	public void RegisterNotify(IPropertyUpdate notify)
	{
		if(!mNotifyList.Contains(notify))
			mNotifyList.Add(notify);
	}
	
	public void UnRegisterNotify(IPropertyUpdate notify)
	{
		// During a notify loop the removal is queued instead, since removing from mNotifyList
		// would shift indices under the running loop and skip a listener.
		if(mLockNotify)
		{
			if(!mPendingDelList.Contains(notify))
				mPendingDelList.Add(notify);
		}
		else
		{
			if(mNotifyList.Contains(notify))
				mNotifyList.Remove(notify);
		}
	}
	
	void BeginNotify()
	{
		mLockNotify = true;
	}
	/// <summary>
	/// Unlocks first, then applies the queued removals, skipping listeners that are already gone;
	/// clearing the queue makes each removal run once.
	/// </summary>
	void EndNotify()
	{
		mLockNotify = false;
		
		if(mPendingDelList.Count > 0)
		{
			for(int i = 0; i < mPendingDelList.Count; ++i)
				if(mNotifyList.Contains(mPendingDelList[i]))
					mNotifyList.Remove(mPendingDelList[i]);
			mPendingDelList.Clear();
		}
	}
	
	public void SetSelectedPage( int pageId )
	{
		mSelectedPage = pageId;
	}
	
	public int GetSelectedPage()
	{
		return mSelectedPage;
	}
	
	public void SetIsFirstInGame( bool isFirstInGame )
	{
		// Updates memory and settings and saves at once.
		mIsFirstInGame = isFirstInGame;
		PlayerSettingsManager.Instance().SetBoolean(IS_FIRST_IN_GAME, isFirstInGame);
		Save();
	}
	
	public bool GetIsFirstInGame()
	{
		return mIsFirstInGame;
	}
	
	/// <summary>
	/// Grants 250000 money and 5 of each prop, then marks the gift as given and saves.
	/// </summary>
	public void PresentInitGift()
	{
		WalletManager.Instance().MoneyAddition(250000);
		PropAddition((int)EPropertyType.PropAcc, 5);
		PropAddition((int)EPropertyType.PropAttack, 5);
		PropAddition((int)EPropertyType.PropShadow, 5);
		PropAddition((int)EPropertyType.PropShield, 5);
		mIsPresentInitGift = true;
		PlayerSettingsManager.Instance().SetBoolean(IS_PRESENT_INIT_GIFT, mIsPresentInitGift);
		Save();
	}
	
	public bool IsPresentInitGift()
	{
		return mIsPresentInitGift;
	}
	
	public int GetPropCount( int propId )
	{
		// Keys are prop ids as decimal strings and values are counts stored as strings; a missing
		// key or an empty value reads as 0, e.g. key "2" holding "7" returns 7.
		if(!mPropDict.ContainsKey(propId.ToString()))
			return 0;
		
		if( mPropDict != null &&
		   !String.IsNullOrEmpty(mPropDict[propId.ToString()]) )
		{
			return Convert.ToInt32(mPropDict[propId.ToString()]);
		}
		return 0;
	}
	
	public bool PropAddition(int propId, int num)
	{
		// Clamps the new count to 0..MAX_PROP, e.g. 95 + 10 gives 99 and 3 - 5 gives 0. It then
		// stores the count, writes the whole dictionary to settings, saves, and notifies listeners
		// with the prop id and new count. Always returns true, even when clamping changed the
		// amount.
		int amount = GetPropCount(propId);
		int result = amount + num;
		if(0 > result)
			result = 0;
		
		if(MAX_PROP < result)
			result = MAX_PROP;
		
		if(result <= 0)
		{
			result = 0;
		}
		
		// Creates the entry for ids that were not seeded from EPropertyType in the constructor.
		if(mPropDict.ContainsKey(propId.ToString()))
			mPropDict[propId.ToString()] = result.ToString();
		else
			mPropDict.Add(propId.ToString(), result.ToString());
		
		PlayerSettingsManager.Instance().SetDictionary(USER_PROP_COUNT, mPropDict);
		Save();
		
		BeginNotify();
		for(int i = 0; i < mNotifyList.Count; ++i)
			mNotifyList[i].OnChangeProperty(propId, result);
		EndNotify();
		return true;
		
	}
	
	/// <summary>
	/// Remembers which prop to buy once a money purchase completes; InGamePurchaseResult reads it
	/// and then clears it.
	/// </summary>
	public void SetAutoBuyProp(int propType)
	{
		mAutoBuyProp = propType;
	}
	
	public string GetPropName(int propId)
	{
		switch(propId)
		{
		case (int)EPropertyType.PropAcc:
		 	return GameMessageManager.Instance().GetString(1011);
		case (int)EPropertyType.PropAttack:
			return GameMessageManager.Instance().GetString(1012);
		case (int)EPropertyType.PropShadow:
			return GameMessageManager.Instance().GetString(1013);
		case (int)EPropertyType.PropShield:
			return GameMessageManager.Instance().GetString(1014);
		}
		return string.Empty;
	}
	
	public bool GetIsOnceBuyItem()
	{
		return mIsOnceBuyItem;
	}
	
	public bool BuyItem(int propId, int num)
	{
		// Counts the purchase for the four known types and stores the counter under the enum
		// member name; other ids are not counted but still get their props below. The counter
		// write is flushed by the Save inside PropAddition.
		switch(propId)
		{
		case (int)EPropertyType.PropAcc:
			PlayerSettingsManager.Instance().SetUInt(EPropertyType.PropAcc.ToString(), ++mAccBuyCount);
			break;
		case (int)EPropertyType.PropAttack:
			PlayerSettingsManager.Instance().SetUInt(EPropertyType.PropAttack.ToString(), ++mAttackBuyCount);
			break;
		case (int)EPropertyType.PropShadow:
			PlayerSettingsManager.Instance().SetUInt(EPropertyType.PropShadow.ToString(), ++mShadowBuyCount);
			break;
		case (int)EPropertyType.PropShield:
			PlayerSettingsManager.Instance().SetUInt(EPropertyType.PropShield.ToString(), ++mShieldBuyCount);
			break;
		}
		
		// The first-buy flag is stored and saved once; PopBuyProp offers the item bag only after
		// this flag is set.
		if(!mIsOnceBuyItem) // 第一次购买需要归宿
		{
			mIsOnceBuyItem = true;
			PlayerSettingsManager.Instance().SetBoolean(IS_ONCE_BUY_ITEM, mIsOnceBuyItem);
			Save();
		}
		
		return PropAddition(propId, num);
	}
	
	public bool InGamePurchaseResult()
	{
		// Returns without buying when no prop is pending or the pending id has no price; this
		// method returns false on every path.
		if(0 == mAutoBuyProp)
			return false;
		int propPrice = 0;
		string propName = GetPropName(mAutoBuyProp);
		switch(mAutoBuyProp)
		{
		case (int)EPropertyType.PropAcc:
			propPrice = 40000;
			break;
		case (int)EPropertyType.PropAttack:
			propPrice = 50000;
			break;
		case (int)EPropertyType.PropShadow:
			propPrice = 40000;
			break;
		case (int)EPropertyType.PropShield:
			propPrice = 30000;
			break;
		default:
			return false;
		}
		
		int buyPrice = 0;
		// Charges 88% of the list price when CanFristPurchase is false, e.g. attack 50000 * 10 *
		// 0.88 = 440000, and otherwise the full 500000. PopBuyProp and GotoBuyProp keep the same
		// price table, so all three must change together.
		if(!WalletManager.Instance().CanFristPurchase())
			buyPrice = Mathf.RoundToInt(propPrice * BUY_PROP_COUNT * 0.88f);
		else
			buyPrice = propPrice * BUY_PROP_COUNT;;
		
		WalletManager.Instance().MoneyAddition(-buyPrice);
		BuyItem(mAutoBuyProp, BUY_PROP_COUNT);
		// Clearing the pending prop turns a repeated call into a no-op.
		mAutoBuyProp = 0;
		
		string toast = StringEx.ComposeString(GameMessageManager.Instance().GetString(1015),
		                                      BUY_PROP_COUNT, propName);
		if(WalletManager.Instance().CanFristPurchase())
			SystemCaller.Instance().CreateToast(toast, 3); 
		else	
			SystemCaller.Instance().CreateToast(toast, 2);
		
		// Resumes the pause that PopBuyProp may have set before the dialog.
		G.PauseMgr.Resume();
		
		return false;
	}
	
	public void OrderItemBag(bool confirm)
	{
		mOrderBagConfirm = confirm;
		PurchaseManager.Instance().OrderItem(38611);
	}
	
	/// <summary>
	/// Opens the buy flow for one prop type. It may pause play and may show the item bag offer
	/// instead. Otherwise it picks one of three outcomes from the prop cap and the player's money.
	/// </summary>
	public void PopBuyProp(int propType)
	{
		if(propType == 0) // 不弹出购买道具对话框
			return;
		
		// 游戏暂停状态
		if(G.GameCtrlMgr.GetCurMode() != EGameCtrlMode.NotPlaying &&
		   G.GameCtrlMgr.IsCanBack()) // check whether can pause
			G.PauseMgr.Pause();
		
		// Records the requested prop for GetToBuyItem before any of the early returns below.
		SetToBuyItem(propType);
		
		//道具包弹框展示
		if(Instance().IsRemindItemBag() && Instance().IsItemBag() &&
			Instance().GetIsOnceBuyItem())
		{
			// Because RemindItemBag always returns true, showing the offer ends this call before
			// any buy dialog.
			if(Instance().RemindItemBag())
				return;
		}
		
		int propPrice = 0;
		string propName = Instance().GetPropName(propType);
		switch(propType)
		{
		case (int)EPropertyType.PropAcc:
			propPrice = 40000;
			break;
		case (int)EPropertyType.PropAttack:
			propPrice = 50000;
			break;
		case (int)EPropertyType.PropShadow:
			propPrice = 40000;
			break;
		case (int)EPropertyType.PropShield:
			propPrice = 30000;
			break;
		default:
			return;
		}
		
		
		int buyPrice = 0;
		string activeText = string.Empty;
		string toastText = string.Empty;
		// Uses the same discount rule as InGamePurchaseResult; only the full-price case fills the
		// extra dialog texts.
		if(!WalletManager.Instance().CanFristPurchase())
			buyPrice = Mathf.RoundToInt(propPrice * BUY_PROP_COUNT * 0.88f);
		else
		{
			buyPrice = propPrice * BUY_PROP_COUNT;
			activeText = GameMessageManager.Instance().GetString(1086);
			toastText = GameMessageManager.Instance().GetString(1087);
		}
		
		CallSysDialog desc = new CallSysDialog();
		// The prop id is stored in mObject; both callbacks below read their argument as that prop
		// id.
		desc.mObject = propType;
		bool bIap = false;
		UipBuyItems page = G.UiMgr.GetUiPage(typeof(UipBuyItems)) as UipBuyItems;
		
		// First outcome: 10 more would pass MAX_PROP, e.g. holding 90 gives 100 > 99, so only a
		// toast is shown.
		if(Instance().GetPropCount(propType) + BUY_PROP_COUNT > MAX_PROP) // 提示道具超过最大值
		{
			SystemCaller.Instance().CreateToast("您已经拥有太多【"+propName+"】道具，无法继续购买，请购买其他道具", 2, 3000);
		}
		else if( WalletManager.Instance().GetCurrMoney() >= (uint)buyPrice ) // 提示玩家用户
		{
			// Second outcome: the player can afford buyPrice, so a confirm dialog charges in-game
			// money through GotoBuyProp.
			desc.mTitle = GameMessageManager.Instance().GetString(1089);
			desc.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1090),
				                                    			BUY_PROP_COUNT, propName, buyPrice, WalletManager.Instance().GetCurrMoney(), activeText);
			desc.mOKText = GameMessageManager.Instance().GetString(1091);
			desc.mCancelText = GameMessageManager.Instance().GetString(1066);
			
			desc.mOKCallBack = GotoBuyProp;
			desc.mCancelCallBack = OnPauseGameCancelBuy;
			
			// CreateWindow is skipped when the page is missing or already open.
			if(page && !page.IsVisible())
				page.CreateWindow(desc, bIap, 0);
		}
		else
		{
			// Third outcome: there is not enough money, so the dialog offers the money pack with
			// fixed IAP id 38603 through GotoPurchase; without that unit no dialog appears.
			IAPCodeUnit unit = PurchaseManager.Instance().GetIAPUnit(38603);
			if(unit == null)
				return;
			
			desc.mTitle = GameMessageManager.Instance().GetString(1092);
			desc.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1093),
				                                    			buyPrice, toastText);
			desc.mOKText = GameMessageManager.Instance().GetString(1115);
			desc.mCancelText = GameMessageManager.Instance().GetString(1066);
			desc.mExText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1120), unit.mValue, unit.mDesc);
			
			desc.mExOperatorType = EIAPAction.Purchase50W;
			
			desc.mOKCallBack = GotoPurchase;
			desc.mCancelCallBack = OnPauseGameCancelBuy;
			
			bIap = true;
			if(page && !page.IsVisible())
				page.CreateWindow(desc, bIap, 1);
		}
	}
	
	bool GotoBuyProp(object obj)
	{
		// Recomputes the price and discount from the prop id rather than reusing the figure
		// PopBuyProp showed; an unknown id returns false and charges nothing.
		int propType = Convert.ToInt32(obj);
		int propPrice = 0;
		string propName = Instance().GetPropName(propType);
		switch(propType)
		{
		case (int)EPropertyType.PropAcc:
			propPrice = 40000;
			break;
		case (int)EPropertyType.PropAttack:
			propPrice = 50000;
			break;
		case (int)EPropertyType.PropShadow:
			propPrice = 40000;
			break;
		case (int)EPropertyType.PropShield:
			propPrice = 30000;
			break;
		default:
			return false;
		}
		
		float discount = 1.0f;
		if(!WalletManager.Instance().CanFristPurchase())
			discount = 0.88f;
		
		// Charges the rounded price, e.g. shield 30000 * 10 * 0.88 = 264000, then adds the props
		// and resumes play.
		WalletManager.Instance().MoneyAddition(-Mathf.RoundToInt(propPrice * BUY_PROP_COUNT * discount));
		Instance().BuyItem(propType, BUY_PROP_COUNT);
		SystemCaller.Instance().CreateToast(StringEx.ComposeString(GameMessageManager.Instance().GetString(1095),
		                                                          BUY_PROP_COUNT, propName));
		
		G.PauseMgr.Resume();
		
		return true;
	}
	
	bool GotoPurchase(object obj)
	{
		int propType = Convert.ToInt32(obj);
	
		// The pending prop must be stored before the money order starts, since
		// InGamePurchaseResult buys whatever is pending when it runs.
		Instance().SetAutoBuyProp(propType);
		WalletManager.Instance().PurchaseOrderMoney(38603);
		return true;
	}
	
	bool OnPauseGameCancelBuy(object obj)
	{
		// Cancelling either dialog resumes play.
		G.PauseMgr.Resume();
		return true;
	}
	
	public void SetToBuyItem(int id)
	{
		mToBuyItem = id;
	}
	
	public int GetToBuyItem()
	{
		return mToBuyItem;
	}
	
	void Save()
	{
		PlayerSettingsManager.Instance().Save();
	}
	
	private PlayerInfoManager()
	{
		mNotifyList = new List<IPropertyUpdate>();
		mPendingDelList = new List<IPropertyUpdate>();
		
		// These defaults are overwritten from settings below; a fresh profile ends with
		// mIsFirstInGame true and mIsPresentInitGift false.
		mIsFirstInGame = true; // default is true
		mIsPresentInitGift = true;
		mSpringBag = 0x37526;
		mNewBee = 0x35253;
		mItemBag = 0x1DACA;
		mHighCar = 0x27009;
		
		mPropDict = new Dictionary<string, string>();
	
		mRemindItemBag = true;
		mRemindCar = true;
		mOrderBagConfirm = true;
		
		mIsFirstInGame = PlayerSettingsManager.Instance().GetBoolean(IS_FIRST_IN_GAME, true);
		mIsPresentInitGift = PlayerSettingsManager.Instance().GetBoolean(IS_PRESENT_INIT_GIFT, false);
		mIsOnceBuyItem = PlayerSettingsManager.Instance().GetBoolean(IS_ONCE_BUY_ITEM, false);
		// Seeds a "0" entry for every EPropertyType value; the seeded dictionary is the default
		// passed for the stored one.
		Array func_Types = Enum.GetValues(typeof(EPropertyType));
		if(func_Types != null)
		{
			for(int i = 0; i < func_Types.Length; ++i)
			{
				int propId = Convert.ToInt32(func_Types.GetValue(i));
				mPropDict.Add(propId.ToString(), "0");
			}
		}
		mPropDict = PlayerSettingsManager.Instance().GetDictionary(USER_PROP_COUNT, mPropDict, true);
		
		mSpringBag = PlayerSettingsManager.Instance().GetInt(SPRING_BAG, 0x37526);
		mNewBee = PlayerSettingsManager.Instance().GetInt(NEW_BEE, 0x35253);
		mItemBag = PlayerSettingsManager.Instance().GetInt(ITEM_BAG, 0x1DACA);
		mHighCar = PlayerSettingsManager.Instance().GetInt(HIGHCAR_BAG, 0x27009);
		mEnterTimeCount = PlayerSettingsManager.Instance().GetInt(ENTER_GAME_TIMES, 0);
		mChestCount = PlayerSettingsManager.Instance().GetInt(CHEST_COUNT, 0);
		mTotalTime = PlayerSettingsManager.Instance().GetUInt(TOTAL_TIME);
		
		// Buy counters use the enum member names as keys, matching BuyItem.
		mAccBuyCount = PlayerSettingsManager.Instance().GetUInt(EPropertyType.PropAcc.ToString());
		mAttackBuyCount = PlayerSettingsManager.Instance().GetUInt(EPropertyType.PropAttack.ToString());
		mShadowBuyCount = PlayerSettingsManager.Instance().GetUInt(EPropertyType.PropShadow.ToString());
		mShieldBuyCount = PlayerSettingsManager.Instance().GetUInt(EPropertyType.PropShield.ToString());
	}
	private static PlayerInfoManager mInstance;
	
	/// <summary>
	/// Each purchase grants this many of one prop.
	/// </summary>
	public const int BUY_PROP_COUNT = 10; // 买一次道具数量
	/// <summary>
	/// Upper bound for every prop count and for the chest count.
	/// </summary>
	public const int MAX_PROP = 99;
	
	// for initial present gift
	private const string IS_FIRST_IN_GAME = "PlayerInfoManager_IsFirstInGame";
	private const string IS_ONCE_BUY_ITEM = "PlayerInfoManager_IsOnceBuyItem";
	private const string IS_PRESENT_INIT_GIFT = "PlayerInfoManager_IsPresentInitGift";
	private const string USER_PROP_COUNT = "PlayerInfoManager_User_Prop_Count";
	
	private const string ENTER_GAME_TIMES = "EnterTimeCount";
	private const string CHEST_COUNT = "ChestCount"; // 玩家获得的宝箱数量
	private const string TOTAL_TIME = "TOTAL_TIME";
	// spring bag
	private const string SPRING_BAG = "Spring_Bag";
	// new bee
	private const string NEW_BEE = "New_Bee";
	// item bag
	private const string ITEM_BAG = "Item_Bag";
	// high car bag
	private const string HIGHCAR_BAG = "HighCar_Bag";
	
	/// <summary>
	/// Listeners notified by ChestAddition and PropAddition.
	/// </summary>
	private List<IPropertyUpdate> mNotifyList;
	/// <summary>
	/// Removals requested during a notify loop, applied by EndNotify.
	/// </summary>
	private List<IPropertyUpdate> mPendingDelList;
	/// <summary>
	/// True only between BeginNotify and EndNotify.
	/// </summary>
	private	bool mLockNotify;
	
	private bool mIsOnceBuyItem;
	private bool mIsFirstInGame; // 是否第一次进入游戏
	private bool mIsPresentInitGift; // 给玩家发送初始进入游戏礼物，之后下次进入游戏不再赠送
	
	private int mSelectedPage;
	private int mAutoBuyProp; // 自动购买状态
	
	private int mSelectedFeetId; // 玩家当前选择的脚饰ID
	
	/// <summary>
	/// Each of these four holds its initial constant while its bag is offered and 0 after
	/// redemption.
	/// </summary>
	private int mSpringBag; // 是否是春节礼包
	private int mNewBee; // 是否是新手大礼包
	private int mItemBag;
	private int mHighCar;
	
	private int mEnterTimeCount;
	private int mChestCount = 0; // 玩家获得的宝箱数量
	
	private bool mRemindSB = false;
	/// <summary>
	/// Maps a prop id string to a count string and is stored whole under USER_PROP_COUNT.
	/// </summary>
	private Dictionary<string, string> mPropDict;
	
	// 购买道具量统计
	private uint mAccBuyCount;
	private uint mAttackBuyCount;
	private uint mShadowBuyCount;
	private uint mShieldBuyCount;
	
	private uint mTotalTime;
	/// <summary>
	/// Time.time at the last UpdateTotalTime call; it starts at 0 and is not stored.
	/// </summary>
	float mLastTime;
	
	/// <summary>
	/// Session-only reminders and the last order confirmation choice; none of these is stored.
	/// </summary>
	private bool mRemindItemBag;
	private bool mRemindCar;
	private bool mOrderBagConfirm;
	
	/// <summary>
	/// The last prop passed to PopBuyProp.
	/// </summary>
	private int mToBuyItem;
}
