/*
 * Handles in-app purchases through a singleton that loads a CSV table of purchase codes keyed by
 * code. Order requests are queued in mListTargetIAPCode, and bill result strings of the form
 * orderId@tradeId are turned into rewards. OrderItem records each request and starts a
 * platform-specific purchase only when trading is not cooling down. ProcessBill and
 * Process_BillResult match each result to an ordered entry, grant the reward for its action,
 * persist the purchase total and start a cooldown. Update ends the cooldown, re-orders one request
 * that was deferred during it, and uploads granted bills in batches.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using System;
using System.Collections;

using System.Collections.Generic;

/// <summary>
/// One table row. mCode is the dictionary key, mAction selects the reward in Process_BillResult and
/// is what GetOrderCode searches by, and mVal is added to the purchase total when the bill is
/// granted.
/// </summary>
[Serializable]
public class IAPCodeUnit
{
	public string mCode;
	public string mPlatformCode;
	public int mAction;
	public string mValue;
	public string mDesc;
	public int mVal;
}

[Serializable]
public class OrderUnit
{
	public IAPCodeUnit mUnit;
	public int mOrderType;
	
	/// <summary>
	/// Copies fields into a new IAPCodeUnit, so the order holds its own object instead of the
	/// table's entry; unit must not be null.
	/// </summary>
	public virtual void SetUnit(IAPCodeUnit unit)
	{
		mUnit = new IAPCodeUnit();
		mUnit.mCode = unit.mCode;
		mUnit.mPlatformCode = unit.mPlatformCode;
		mUnit.mAction = unit.mAction;
		mUnit.mValue = unit.mValue;
		mUnit.mDesc = unit.mDesc;
	}
}

[Serializable]
public class IAPPair
{
	public const string DEFAULT_FAILED_CODE = "00000000000000000000";
	public string mOrderId;
	public string mTradeId;
	/// <summary>
	/// Splits on '@'. With fewer than two parts both ids stay empty, and parts beyond the second
	/// are ignored. For example, "A@B" gives order A and trade B, while "A" gives empty ids, which
	/// IsVaild rejects. str must not be null.
	/// </summary>
	public IAPPair(string str)
	{
			mOrderId = string.Empty ;
			mTradeId = string.Empty ;
			string[] kSplit = str.Split( '@' );
			if(kSplit == null || kSplit.Length < 2)
			{
				return;
			}
			mOrderId = kSplit[0];
			mTradeId = kSplit[1];
	}
		
	/// <summary>
	/// Valid only when the order id is non-empty and the trade id differs from DEFAULT_FAILED_CODE.
	/// An empty trade id with a non-empty order id still counts as valid.
	/// </summary>
	public virtual bool IsVaild()
	{
		bool flag;
		flag = !string.IsNullOrEmpty(mOrderId);
		return !flag? flag: mTradeId != DEFAULT_FAILED_CODE;
	}
}

/// <summary>
/// A queue entry holding the target code, the value passed to OrderItem, and whether the purchase
/// was started (mOrdered true) or deferred by the cooldown (false).
/// </summary>
[Serializable]
public class IAPOrderCode
{
	public string mTargetCode;
	public int mOrderType;
	public bool mOrdered;
	/// <summary>
	/// Being an instance field, this is false when each constructor starts, so mTargetCode is
	/// always set to empty first.
	/// </summary>
	private bool StaticFieldsInitialized;
	public IAPOrderCode()
	{
			if(StaticFieldsInitialized)
			{
				return;
			}
			mTargetCode = string.Empty ;
			StaticFieldsInitialized = true;
		
	}
	
	/// <summary>
	/// Copies all three fields; other must not be null.
	/// </summary>
	public IAPOrderCode(IAPOrderCode other)
	{
			if(StaticFieldsInitialized)
			{
				
			}
			else
			{
				mTargetCode = string.Empty ;
				StaticFieldsInitialized = true;
			}

			mTargetCode = other.mTargetCode ;
			mOrderType = other.mOrderType ;
			mOrdered = other.mOrdered ;
	}
}

[Serializable]
public class PurchaseManager
{
	private readonly string CONFIG_PATH;
	private readonly string CONFIG_PATH_2;
	/// <summary>
	/// Seconds of realtimeSinceStartup that must pass after a granted bill before trading is
	/// allowed again.
	/// </summary>
	private readonly float TRADE_BETWEEN_TIME;
	
	private static PurchaseManager mInstance;
	/// <summary>
	/// Listeners. While mLockNotify is set, UnRegisterNotify defers removals to mPendingDelList,
	/// and EndNotify applies them.
	/// </summary>
	private List<IPurchase> mNotifyList;
	private List<IPurchase> mPendingDelList;
	private bool mLockNotify;
	private Dictionary<string,IAPCodeUnit> mDictIAPCode;
	/// <summary>
	/// Valid bill results waiting to be handled in arrival order.
	/// </summary>
	private List<IAPPair> mListIAPResult;
	/// <summary>
	/// Requested orders. An entry with mOrdered false was requested during the cooldown and waits
	/// for Update to re-order it.
	/// </summary>
	private List<IAPOrderCode> mListTargetIAPCode;
	/// <summary>
	/// Running total of mVal from granted bills, persisted under PURCHASE_COUNT.
	/// </summary>
	private uint mPurchaseMoney;
	private byte mUnlockAllMap;
	public readonly string PURCHASE_COUNT;
	public readonly string UNLOCK_ALL_MAP;
	private float mLastProcessBillTime;
	private bool mCanTrade;
	/// <summary>
	/// Granted bills waiting for the batch upload in Update.
	/// </summary>
	private List<UploadBillInfo> mBillInfoList;
	private readonly float mUploadInterval;
	private float mUploadTimePass;
	/// <summary>
	/// The paths must be assigned before LoadTable reads them. The table and the saved values are
	/// loaded once, when Instance first creates the object.
	/// </summary>
	public PurchaseManager()
	{
			CONFIG_PATH = "config/Purchase/IAPCode_TEL.csv" ;
			CONFIG_PATH_2 = "config/Purchase/IAPCode_TEL_OTHER.csv" ;
			TRADE_BETWEEN_TIME = 15f ;
			mNotifyList = new List<IPurchase>();
			mPendingDelList = new List<IPurchase>();
			mDictIAPCode = new Dictionary<string,IAPCodeUnit>();
			mListIAPResult = new List<IAPPair>();
			mListTargetIAPCode = new List<IAPOrderCode>();
			PURCHASE_COUNT = "PurchaseCount" ;
			UNLOCK_ALL_MAP = "UnlockAllMap" ;
			mCanTrade = true;
			mBillInfoList = new List<UploadBillInfo>();
			mUploadInterval = 2f ;

			LoadTable();
			mPurchaseMoney = PlayerSettingsManager.Instance().GetUInt(PURCHASE_COUNT);
			mUnlockAllMap = PlayerSettingsManager.Instance().GetByte(UNLOCK_ALL_MAP, (byte)0);
	}// PurchaseManager()
	
	public static PurchaseManager Instance()
	{
		if(mInstance == null)
		{
			mInstance = new PurchaseManager();
		}
		return mInstance;
	}
	
	/// <summary>
	/// Removes only the first ordered entry with this code; deferred entries with the same code
	/// stay queued. An unknown code does nothing.
	/// </summary>
	private void ClearCode(string code)
	{
		int i = 0;
		for(;i < mListTargetIAPCode.Count;i = checked(i + 1))
		{
			if(!((mListTargetIAPCode[i].mTargetCode != code) || !mListTargetIAPCode[i].mOrdered))
			{
				mListTargetIAPCode.RemoveAt(i);
				break;
			}
		}
	}

	/// <summary>
	/// Changes only the first entry with this code whose state differs from orderState.
	/// </summary>
	private void UpdateCodeState(string code, bool orderState)
	{
		int i = 0;
		for(;i < mListTargetIAPCode.Count;i = checked(i + 1))
		{
			if(!((mListTargetIAPCode[i].mTargetCode != code) || (mListTargetIAPCode[i].mOrdered == orderState)))
			{
				mListTargetIAPCode[i].mOrdered = orderState;
				break;
			}
		}
	}

	private bool IsOrderedCode(string code)
	{
		int i = 0;
		for(;i < mListTargetIAPCode.Count;i = checked(i + 1))
		{
			if(!((mListTargetIAPCode[i].mTargetCode != code) || !mListTargetIAPCode[i].mOrdered))
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// True when any entry is still deferred; an empty list gives false.
	/// </summary>
	private bool IsVaildCode()
	{
		int i = 0;
		for(;i < mListTargetIAPCode.Count;i = checked(i + 1))
		{
			if(!mListTargetIAPCode[i].mOrdered)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Removes the first deferred entry and returns a copy, which OrderItem re-adds as a fresh
	/// entry. Returns null when nothing is deferred.
	/// </summary>
	private IAPOrderCode GetNotOrder()
	{
		int i = 0;
		for(;i < mListTargetIAPCode.Count;i = checked(i + 1))
		{
			if(!mListTargetIAPCode[i].mOrdered)
			{
				IAPOrderCode orderCode = new IAPOrderCode(mListTargetIAPCode[i]);
				mListTargetIAPCode.RemoveAt(i);
				return orderCode;
			}
		}
		return null;
	}
		
	public virtual uint GetPurchaseCount()
	{
		return mPurchaseMoney;
	}
	
	public virtual byte GetUnlockAllMap()
	{
		return mUnlockAllMap;
	}
	
	/// <summary>
	/// Adds count, which may be negative, and saves at once. The total is read as an int first, so
	/// a total above int.MaxValue counts as negative. A sum below zero or above uint.MaxValue
	/// throws OverflowException from the checked cast and leaves the total unchanged. Example: a
	/// total of 100 with count 30 gives 130.
	/// </summary>
	public virtual void UpdatePurchaseMoney(int count)
	{
			mPurchaseMoney = checked((uint)((long)unchecked((int)mPurchaseMoney) + (long)count)) ;
			PlayerSettingsManager.Instance().SetUInt(PURCHASE_COUNT, mPurchaseMoney);
			PlayerSettingsManager.Instance().Save();
	}// UpdatePurchaseMoney()
	
	/// <summary>
	/// Casts IWallet to IPurchase, so an object not implementing IPurchase throws
	/// InvalidCastException. Duplicates are ignored.
	/// </summary>
	public virtual void RegisterNotify(IWallet notify)
	{
		if(!mNotifyList.Contains((IPurchase)notify))
		{
			mNotifyList.Add((IPurchase)notify);
		}
	}

	/// <summary>
	/// Removal is deferred while notification is locked, so the list is never changed mid-notify.
	/// </summary>
	public virtual void UnRegisterNotify(IWallet notify)
	{
		if(!mLockNotify)
		{
			if(mNotifyList.Contains((IPurchase)notify))
			{
				mNotifyList.Remove((IPurchase)notify);
			}
		}
		else
		{
			if(!mPendingDelList.Contains((IPurchase)notify))
			{
				mPendingDelList.Add((IPurchase)notify);
			}
		}
	}
		
	public virtual IAPCodeUnit GetIAPUnit(int val)
	{
		return GetIAPUnit(GetOrderCode(val));
	}
	
	public virtual IAPCodeUnit GetIAPUnit(string key)
	{
		return (!mDictIAPCode.ContainsKey(key))? null: mDictIAPCode[key];
	}
	
	/// <summary>
	/// Scans the keys and returns the first whose unit's action equals val. Dictionary enumeration
	/// order is unspecified, so with duplicate actions the chosen key is not defined. Returns
	/// string.Empty on no match, which OrderItem treats as nothing to order.
	/// </summary>
	public virtual string GetOrderCode(int val)
	{
		string key;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(mDictIAPCode.Keys);
		while(enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if(!(current is string))
			{
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(string));
			}
			key = (string)current;
			if(mDictIAPCode[key] != null)
			{
				if(mDictIAPCode[key].mAction == val)
				{
					return key;
				}
			}
		}
		return string.Empty;
	}
	
	private int GetAction(string key)
	{
		return (!mDictIAPCode.ContainsKey(key))? 0: mDictIAPCode[key].mAction;
	}
	
	private IAPCodeUnit GetIAPCode(string key)
	{
		return (!mDictIAPCode.ContainsKey(key))? null: mDictIAPCode[key];
	}

	/// <summary>
	/// Looks up the code with the translated value (38613 becomes 38603) but passes the
	/// untranslated val on as the order type.
	/// </summary>
	public virtual void OrderItem(int val)
	{
		OrderItem(GetOrderCode(this.TranslateValue(val)), val);
	}
	
	/// <summary>
	/// Every accepted request is queued first, marked ordered only if trading is allowed right now.
	/// During the cooldown TEL platforms do nothing more, while the other platforms still show the
	/// purchase page.
	/// </summary>
	public virtual void OrderItem(string code, int val)
	{
		if(string.IsNullOrEmpty(code))
		{
			return;
		}
		IAPCodeUnit res = this.GetIAPCode(code);
		if(res == null)
		{
			DebugLog.Error("Missing Code-"+code);
			return;
		}
		IAPOrderCode orderCode = new IAPOrderCode();
		orderCode.mTargetCode = code;
		orderCode.mOrderType = val;
		orderCode.mOrdered = mCanTrade;
			mListTargetIAPCode.Add(orderCode);

		// On TEL platforms no purchase starts here. Only a confirmation page, if it exists and is
		// hidden, receives a copy of the unit and the order type.
		if(HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.TEL || HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.TEL_TEST)
		{
			if(mCanTrade)
			{
				CallSysDialog kCSD = new CallSysDialog();
				OrderUnit ou = new OrderUnit();
				ou.SetUnit(res);
				ou.mOrderType = val;
				kCSD.mObject = ou;
				
				UipPurchaseConfirm uipPurchaseConfirm = (UipPurchaseConfirm) G.UiMgr.GetUiPage(typeof(UipPurchaseConfirm));
				if(uipPurchaseConfirm && !uipPurchaseConfirm.IsVisible())
				{
					uipPurchaseConfirm.SetupDialog(kCSD);
				}
			}
		}
		else
		{
			// This platform orders by action number instead of by code.
			if(HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.Ngsteam)
			{
				UipPurchase uipPurchase = (UipPurchase) G.UiMgr.GetUiPage(typeof(UipPurchase));
				if(uipPurchase && !uipPurchase.IsVisible())
				{
					uipPurchase.ShowModal();
				}
				if(mCanTrade)
				{
					UnityEngine.Debug.Log("ORDER_NGSTEAM_UNITY-"+res.mAction);
					SystemCaller.Instance().OrderItem(res.mAction);
					PurchaseManager purchaseManager = this;
					purchaseManager.SPOperator(val);
				}
			}
			else
			{
				if(HotBloodRacing.EPLATFORM_TYPE.SelfTest == HotBloodRacing.Instance().mPlatformType)
				{
					UipPurchase uipPurchase2 = (UipPurchase) G.UiMgr.GetUiPage(typeof(UipPurchase));
					if(uipPurchase2 && !uipPurchase2.IsVisible())
					{
						uipPurchase2.ShowModal();
					}
					if(mCanTrade)
					{
						SystemCaller.Instance().OrderItem(code, res.mPlatformCode);
						PurchaseManager purchaseManager = this;
						purchaseManager.SPOperator(val);
					}
					// After ordering, a bill for this code with a fixed trade id is fed straight
					// into ProcessBill, so the reward path runs without a platform callback.
					if(orderCode.mOrdered)
					{
						this.ProcessBill(code + "@00000000000000100000");
					}
				}
				else
				{
					UipPurchase uipPurchase3 = (UipPurchase) G.UiMgr.GetUiPage(typeof(UipPurchase));
					if(uipPurchase3 && !uipPurchase3.IsVisible())
					{
						uipPurchase3.ShowModal();
					}
					if(mCanTrade)
					{
						SystemCaller.Instance().OrderItem(code, res.mPlatformCode);
						PurchaseManager purchaseManager = this;
						purchaseManager.SPOperator(val);
					}
				}
			}
		}
	}// OrderItem()

	/// <summary>
	/// On TEL platforms only, starts a platform order for every queued entry, deferred ones
	/// included, without changing mOrdered or removing entries. Missing codes are logged and
	/// skipped. SPOperator receives the action, not the order type.
	/// </summary>
	public virtual void OrderAllQueue()
	{
		PurchaseManager purchaseManager = this;
		if(HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.TEL || HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.TEL_TEST)
		{
			string code = null;
			for(int i = 0; i < mListTargetIAPCode.Count ; i=checked(i+1))
			{
						code = mListTargetIAPCode[i].mTargetCode;
						IAPCodeUnit res = this.GetIAPCode(code);
						{
							if(res == null)
							{
								DebugLog.Error("Missing Code-" + code);
							}
							else
							{
								if(HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.TEL)
								{
									SystemCaller.Instance().OrderItem(code, res.mPlatformCode);
								}
								else
									if(HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.TEL_TEST)
								{
									SystemCaller.Instance().OrderItem(code, res.mPlatformCode);
								}
								purchaseManager.SPOperator(res.mAction);
							}
						}
			}
		}
	}// OrderAllQueue()
		
	/// <summary>
	/// When a first purchase is still available, title 1042 is used and text 1045 is appended. The
	/// same dialog data goes both to the system dialog and to UipPrivilege, if that page exists and
	/// is hidden.
	/// </summary>
	public virtual void ShowPrivilege()
	{
		CallSysDialog kCSD = new CallSysDialog();
		kCSD.mTitle = !WalletManager.Instance().CanFristPurchase()? GameMessageManager.Instance().GetString(1043): GameMessageManager.Instance().GetString(1042);
		kCSD.mText = GameMessageManager.Instance().GetString(1044);
 
        if (WalletManager.Instance().CanFristPurchase() )
            kCSD.mText += GameMessageManager.Instance().GetString(1045);
		kCSD.mOKText = GameMessageManager.Instance().GetString(1020);
		SystemCaller.Instance().CreateSysDialog(kCSD);

		UipPrivilege uipPrivilege = (UipPrivilege) G.UiMgr.GetUiPage(typeof(UipPrivilege));
		if(uipPrivilege && !uipPrivilege.IsVisible())
		{
			uipPrivilege.SetupDialog(kCSD);
		}
	}// ShowPrivilege()
	
	/// <summary>
	/// Takes a raw orderId@tradeId string. An invalid result removes the ordered entry for its
	/// order id and hides the purchase page once no requests remain. A valid result is queued and
	/// handled immediately.
	/// </summary>
	public virtual void ProcessBill(string str)
	{
		PurchaseManager purchaseManager = this;
		if(string.IsNullOrEmpty(str))
		{
			return;
		}
		IAPPair pair = new IAPPair(str);
		if(!pair.IsVaild())
		{
			purchaseManager.ClearCode(pair.mOrderId);
			UipPurchase kPurchase = (UipPurchase) G.UiMgr.GetUiPage(typeof(UipPurchase));
			if(mListTargetIAPCode.Count == 0 && kPurchase && kPurchase.IsVisible())
			{
				kPurchase.Hide();
			}
		}
		else
		{
			mListIAPResult.Add(pair);
			Process_BillResult();
		}


	}// ProcessBill()
	
	/// <summary>
	/// Handles the oldest queued result, removes it and its ordered entry, and recurses while more
	/// remain, so one call drains the queue. ClearCode runs after the grant because the grant
	/// relies on IsOrderedCode finding the entry. The page is hidden once no requests remain.
	/// </summary>
	public virtual void Process_BillResult()
	{
		PurchaseManager purchaseManager = this;
		UipPurchase kPurchase = (UipPurchase) G.UiMgr.GetUiPage(typeof(UipPurchase));
		if(mListIAPResult.Count == 0)
		{
			if(kPurchase && kPurchase.IsVisible())
			{
				kPurchase.Hide();
			}
		}
		else
		{
			IAPPair tradeResult = mListIAPResult[0];
			if(tradeResult.IsVaild())
			{
				purchaseManager.Process_BillResult(tradeResult.mOrderId);
			}
			mListIAPResult.RemoveAt(0);
			purchaseManager.ClearCode(tradeResult.mOrderId);
			if(mListIAPResult.Count > 0)
			{
				Process_BillResult();
			}
			if(mListTargetIAPCode.Count == 0)
			if(kPurchase && kPurchase.IsVisible())
				kPurchase.Hide();
		}
	}// Process_BillResult()

	/// <summary>
	/// While cooling down, each call checks whether 15 seconds have passed since the last granted
	/// bill. On the call where they have, the first deferred request is ordered again. Upload time
	/// adds Time.fixedDeltaTime per call rather than the real frame time, and it resets whenever
	/// nothing is waiting.
	/// </summary>
	public virtual void Update()
	{
		PurchaseManager purchaseManager = this;
		// 15秒之后冷却结束
		if(!this.mCanTrade)
		{
			mCanTrade = Time.realtimeSinceStartup - mLastProcessBillTime > TRADE_BETWEEN_TIME;
		 	if(mCanTrade && purchaseManager.IsVaildCode())
			{
				IAPOrderCode res = purchaseManager.GetNotOrder();
				if(res == null)
				{
					return;
				}
				OrderItem(res.mTargetCode, res.mOrderType);
			}
		}
		
		// 发送支付结果
		if(mBillInfoList.Count > 0)
		{
			mUploadTimePass += Time.fixedDeltaTime;
			if(mUploadTimePass >= mUploadInterval)
			{
				// Each granted bill is uploaded on its own call; the list is then emptied and the
				// timer restarted.
				for(int i = 0; i < mBillInfoList.Count ; i=checked(i+1))
				{
					CheatManager.Instance().UploadIAPCode(mBillInfoList[i].iapAction,mBillInfoList[i].moneyCount);
				}
				mBillInfoList.Clear();
				mUploadTimePass = 0;
			}
		}
		else
		{
		 	mUploadTimePass = 0;
		}
	}

	/// <summary>
	/// Grants only a code that is in the table and has an ordered queue entry; otherwise any
	/// ordered entry is removed. On success the reward is chosen by action, then the bill is queued
	/// for upload and the cooldown starts. An action without a branch only logs, yet is still
	/// queued and still starts the cooldown. Example: action 38604 adds 1550000 purchase money and
	/// adds res.mVal to the total.
	/// </summary>
	private void Process_BillResult(string str)
	{
		PurchaseManager purchaseManager = this; 
		if(string.IsNullOrEmpty(str))
		{
			return;
		}
		if(!mDictIAPCode.ContainsKey(str))
		{
			purchaseManager.ClearCode(str);
		}
		else
		{
			if(!purchaseManager.IsOrderedCode(str))
            {
                UnityEngine.Debug.LogError("Error Bill");
				purchaseManager.ClearCode(str);
			}
			else
			{
				IAPCodeUnit res = this.GetIAPCode(str);
				if(res == null)
				{
                    UnityEngine.Debug.LogError("Error Bill");
					purchaseManager.ClearCode(str);
				}
				else
				{
					int val = res.mAction;
					// Adds to the total, then upgrades the currently selected car.
					if(val == 28601)
					{
						this.UpdatePurchaseMoney(res.mVal);
						GarageManager.Instance().HandleUpgradeCarLevel(GarageManager.Instance().GetSelectedCarId());
					}
					else{
							// Besides the unlocks and money, saves the flag, so GetUnlockAllMap
							// reports 1 after a restart as well.
							if(val == 28602)
							{
								CareerManager.Instance().UnLockAllCareer();
								QuickMatchManager.Instance().UnlockAllMap();
								WalletManager.Instance().MoneyAddition(500000);
								purchaseManager.RemindUnlockAllMap();
								mUnlockAllMap = 1;
								PlayerSettingsManager.Instance().SetByte(UNLOCK_ALL_MAP, (byte)1);
								PlayerSettingsManager.Instance().Save();
								this.UpdatePurchaseMoney(res.mVal);
							}
							else{
									if(val == 38603)
									{
										WalletManager.Instance().PurchaseMoneyAddition(500000);
										PlayerInfoManager.Instance().InGamePurchaseResult();
										this.UpdatePurchaseMoney(res.mVal);
									}
									else if(val == 38604)
									{
										WalletManager.Instance().PurchaseMoneyAddition(1550000);
										this.UpdatePurchaseMoney(res.mVal);
									}
									else if(val == 38605)
									{
										WalletManager.Instance().PurchaseMoneyAddition(2100000);
										this.UpdatePurchaseMoney(res.mVal);
									}
									else if(val == 38606)
									{
										WalletManager.Instance().PurchaseMoneyAddition(2750000);
										this.UpdatePurchaseMoney(res.mVal);
									}
									else if(val == 38607)
									{
										WalletManager.Instance().PurchaseMoneyAddition(5600000 );
										this.UpdatePurchaseMoney(res.mVal);
									}
									else if(val == 38608)
									{
										WalletManager.Instance().PurchaseMoneyAddition(8600000);
										this.UpdatePurchaseMoney(res.mVal);
									}
									else if(val == 38609)
									{
										PlayerInfoManager.Instance().PurchaseSpringBag();
										CheatManager.Instance().UploadChestBag(38609);
										this.UpdatePurchaseMoney(res.mVal);
									}
									else if(val == 38610)
									{
										PlayerInfoManager.Instance().PurchaseSpringBag();
										CheatManager.Instance().UploadChestBag(38610);
										this.UpdatePurchaseMoney(res.mVal);
									}
									else if(val == 38611)
									{
										PlayerInfoManager.Instance().PurchaseItemBag();
										CheatManager.Instance().UploadChestBag(38611);
										this.UpdatePurchaseMoney(res.mVal);
									}
									else if(val == 38612)
									{
										PlayerInfoManager.Instance().HighCarFreshGift();
										CheatManager.Instance().UploadChestBag(38612);
										this.UpdatePurchaseMoney(res.mVal);
									}
									else 
									{
										Debug.Log("Billing Error");
									}
							}
					}
					mBillInfoList.Add(new UploadBillInfo( (uint)res.mAction, (uint)res.mVal));
					PlayerInfoManager.Instance().UpdateTotalTime();
					// Records the time that Update compares against TRADE_BETWEEN_TIME.
					mLastProcessBillTime = Time.realtimeSinceStartup;
					mCanTrade = false;
				}
			}
		}
	}// Process_BillResult()
	
	/// <summary>
	/// Uses the alternate table for TEL_OTHER. Each row is read as code, platform code, action,
	/// value text, description and value. The first row for a code wins, later duplicates are
	/// skipped, and each kept row is also registered through SystemCaller.SetupOrderList. An
	/// unreadable file leaves the table empty, so every code lookup returns null.
	/// </summary>
	private void LoadTable()
	{
		string path = CONFIG_PATH;
		if(HotBloodRacing.Instance().mPlatformType == HotBloodRacing.EPLATFORM_TYPE.TEL_OTHER)
		{
			path = CONFIG_PATH_2;
		}
		Csv csv = new Csv(path);
		if(!csv.CanRead())
		{
			return;
		}
		string okCallBack = GameMessageManager.Instance().GetString(1039);
		while(csv.CanRead())
		{
			string code = csv.ReadString();
			string platformCode = csv.ReadString();
			int action = csv.ReadInt();
			string valueStr = csv.ReadString();
			string desc = csv.ReadString();
			int val = csv.ReadInt();
			if(!mDictIAPCode.ContainsKey(code))
			{
				IAPCodeUnit kUnit = new IAPCodeUnit();
				kUnit.mCode = code;
				kUnit.mPlatformCode = platformCode;
				kUnit.mAction = action;
				kUnit.mValue = valueStr;
				kUnit.mDesc = desc;
				kUnit.mVal = val;
				SystemCaller.Instance().SetupOrderList(action, okCallBack, "购买" + desc, code, (long)val);
				mDictIAPCode.Add(code, kUnit);
			}
			// Advances after every row, duplicates included.
			csv.NextLine();
		}
		csv.Close();
		csv = null;
	}
	
	/// <summary>
	/// Only values 38609 to 38612 reach OrderChestBag; any other value returns without a call.
	/// </summary>
	private void SPOperator(int val)
	{
		int i = val;
		if(i == 38609)
		{
		}
		else if(i == 38610)
		{
		}
		else if(i == 38611)
		{
		}
		else if(i != 38612)
		{
			return;
		}
		CheatManager.Instance().OrderChestBag(val);
	}// SPOperator()

	/// <summary>
	/// Paired with EndNotify around notifying listeners, so removals requested in between are
	/// deferred.
	/// </summary>
	private void BeginNotify()
	{
		mLockNotify = true;
	}

	/// <summary>
	/// Clears the lock first, then applies and empties the pending removals.
	/// </summary>
	private void EndNotify()
	{
		mLockNotify = false;
		if(mPendingDelList.Count <= 0)
		{
			return;
		}
		for(int i = 0; i < mPendingDelList.Count ; i=checked(i+1))
		{
			if(mNotifyList.Contains(mPendingDelList[i]))
			{
				mNotifyList.Remove(mPendingDelList[i]);
			}
		}
		mPendingDelList.Clear();
	}
		
	private void RemindUnlockAllMap()
	{
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString(1046));
	}
	
	/// <summary>
	/// Only 38613 is remapped, to 38603; every other value passes through unchanged.
	/// </summary>
	private int TranslateValue(int val)
	{
		int i = val;
		if(i == 38613)
		{
			return 38603;
		}
		return val;
	}
		
	public virtual void Main ()
	{
	
	}
	
	/// <summary>
	/// Action and mVal of a granted bill, held until Update uploads it.
	/// </summary>
	[Serializable]
	private class UploadBillInfo
	{
		public uint iapAction;
		public uint moneyCount;
		public UploadBillInfo(){}
		public UploadBillInfo(uint action,uint count)
		{
				iapAction = action ;
				moneyCount = count ;
		}
	}
}// class PurchaseManager
