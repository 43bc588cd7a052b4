/*
 * Singleton store for the garage: bought car ids, the selected car, the owned-car count and
 * per-car levels. Each of these is mirrored in memory and written through PlayerSettingsManager,
 * with Save called after every change. Count changes and level upgrades are pushed to registered
 * listeners. Unregistering during a dispatch is deferred to EndNotify or EndUpCarNotify, so the
 * index loop over the list is not disturbed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GarageManager {
	/// <summary>
	/// Created on the first Instance call and kept for the process lifetime.
	/// </summary>
	private static GarageManager mInstance = null;
	private List<IUpgradeCar> mUpCarNotifyList = new List<IUpgradeCar>();
	private List<IUpgradeCar> mPendingDelUpCarList = new List<IUpgradeCar>();
	private bool mLockUpCarNotify = false;
	private List<IOwnCar> mNotifyList = new List<IOwnCar>();
	private List<IOwnCar> mPendingDelList = new List<IOwnCar>();
	/// <summary>
	/// Keys are car ids and values are levels, both stored as strings.
	/// </summary>
	private Dictionary<string,string> mCarLevelDict = new Dictionary<string,string>();
	private bool mLockNotify = false;
	private const string SELECTED_CAR_ID = "GarageManager_Selected_Car_ID";
	private const string OWN_CAR_COUNT = "GarageManager_Own_Car_Count";
	private const string CAR_CURR_LEVEL = "GarageManager_Car_Curr_Level";
	private const string BUY_CAR_LIST = "GarageManager_Buy_Car_List";
	public const int Default_Car_ID = 12001;
	public const int Default_Car_Level = 1;
	/// <summary>
	/// Bought ids as strings, mirroring the comma-joined BUY_CAR_LIST setting.
	/// </summary>
	private string[] mBuyCarList;
	private int mSelectedCarId;
	private int mOwnCarCount;
	public GarageManager () {
		string buyListStr = PlayerSettingsManager.Instance().GetString(BUY_CAR_LIST,string.Empty);
		if (string.IsNullOrEmpty(buyListStr)){
			mBuyCarList = new string[0];
		}
		else{
			// For example, "12001,12003" becomes ["12001","12003"]; RemoveEmptyEntries drops the
			// blanks left by doubled commas.
			mBuyCarList = buyListStr.Split(new string[]{","},StringSplitOptions.RemoveEmptyEntries);
		}
		mSelectedCarId = PlayerSettingsManager.Instance().GetInt(SELECTED_CAR_ID, Default_Car_ID);
		mOwnCarCount = PlayerSettingsManager.Instance().GetInt(OWN_CAR_COUNT, 0);
		CraftData[] crafts = G.CraftDataMgr.GetAllData();
		for (int i=0; i<crafts.Length; ++i){
			// Every craft is seeded at level 1 before the stored dictionary is read, with the
			// seeded one passed as the default. Duplicate craft ids would make Add throw.
			mCarLevelDict.Add(crafts[i].GetID().ToString(), Default_Car_Level.ToString());
		}
		mCarLevelDict = PlayerSettingsManager.Instance().GetDictionary(CAR_CURR_LEVEL,mCarLevelDict,true);
	}
	public static GarageManager Instance(){
		if (mInstance == null){
			mInstance = new GarageManager();
		}
		return mInstance;
	}
	/** 获取已购买的车型列表 */
	public virtual byte[] GetBuyCarList(){
		// Returns eight flags, where index j is the craft's position in GetAllData order and is
		// set to 1 if that craft is bought. This presumes bought crafts sit within the first
		// eight, and Convert.ToInt32 throws on a non-numeric entry.
		byte[] result = new byte[8];
		CraftData[] abc = G.CraftDataMgr.GetAllData();
		for (int i=0; i<mBuyCarList.Length; ++i){
			for (int j=0; j<abc.Length; ++j){
				if ( abc[j].GetID() == Convert.ToInt32(mBuyCarList[i]) ){
					result[j] = 1;
					break;
				}
			}
		}
		return result;
	}
	/** 获取各种车型的等级 */
	public virtual byte[] GetCarLvl(){
		// Levels are packed in dictionary enumeration order, and entries past the eighth are
		// skipped. The cast to byte wraps, so 300 would become 44.
		byte[] result = new byte[8];
		int ind = 0;
		foreach (string key in mCarLevelDict.Keys){
			int val = Convert.ToInt32(mCarLevelDict[key]);
			if ( ind>=0 && ind< result.Length ){
				result[ind] = (byte)val;
			}
			++ind;
		}
		return result;
	}
	public virtual void RegisterNotify(IOwnCar notify){
		if (!mNotifyList.Contains(notify))
			mNotifyList.Add(notify);
	}
	public virtual void UnRegisterNotify(IOwnCar notify){
		// While a dispatch runs, the removal is queued so the loop in ChangeCarCount keeps valid
		// indices.
		if (!mLockNotify){
			if (mNotifyList.Contains(notify))
				mNotifyList.Remove(notify);
		}
		else{
			if (!mPendingDelList.Contains(notify))
				mPendingDelList.Add(notify);
		}
	}
	public virtual void RegisterUpCarNotify(IUpgradeCar notify){
		if (!mUpCarNotifyList.Contains(notify))
			mUpCarNotifyList.Add(notify);
	}
	public virtual void UnRegisterUpCarNotify(IUpgradeCar notify){
		if (!mLockUpCarNotify){
			if (mUpCarNotifyList.Contains(notify))
				mUpCarNotifyList.Remove(notify);
		}
		else{
			if (!mPendingDelUpCarList.Contains(notify))
				mPendingDelUpCarList.Add(notify);
		}
	}
	
	public virtual bool IsBuyCar(int carId){
		if (mBuyCarList !=null && mBuyCarList.Length>0){
			// Matches by string form of the id; a null or empty list yields false.
			int ind = Array.IndexOf(mBuyCarList,carId.ToString());
			return ind != -1;
		}
		return false;
	}
	/** 成功购买车:true */
	public virtual bool AddBuyCar(int carId){
		if ( mBuyCarList != null && mBuyCarList.Length > 0 ){
			int ind = Array.IndexOf(mBuyCarList,carId.ToString());
			if (ind == -1){
				// Joining and splitting rebuilds the array with the new id. For example, ["12001"]
				// plus 12003 gives "12001,12003".
				string newStr = string.Join(",",mBuyCarList);
				newStr += "," + carId;
				mBuyCarList = newStr.Split(new string[]{","},StringSplitOptions.RemoveEmptyEntries);
				PlayerSettingsManager.Instance().SetString(BUY_CAR_LIST,newStr);
				Save();
				OwnCarCountAddition(1);
				return true;
			}
		}
		else{
			mBuyCarList = new string[]{carId.ToString()};
			PlayerSettingsManager.Instance().SetString(BUY_CAR_LIST,string.Join(",",mBuyCarList));
			Save();
			OwnCarCountAddition(1);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Persists at once and does not check that the car is bought; use IsSelectedCarBuy for that.
	/// </summary>
	public virtual void SetSelectedCarId(int carId){
		mSelectedCarId = carId;
		PlayerSettingsManager.Instance().SetInt(SELECTED_CAR_ID, carId);
		Save();
	}
	public virtual int GetSelectedCarId(){
		return mSelectedCarId;
	}
	public virtual bool IsSelectedCarBuy(){
		return IsBuyCar(mSelectedCarId);
	}
	/** 获取已拥有的车的总数 */
	public virtual int GetOwnCarCount(){
		return mOwnCarCount;
	}
	public virtual void OwnCarCountAddition(int addition){
		mOwnCarCount += addition;
		// Going through ChangeCarCount keeps persistence and notification in one place.
		ChangeCarCount(mOwnCarCount);
	}
	public virtual void ChangeCarCount(int newOwnCarCount){
		mOwnCarCount = newOwnCarCount;
		PlayerSettingsManager.Instance().SetInt(OWN_CAR_COUNT, mOwnCarCount);
		Save();
		// Listeners receive the new total after it is saved.
		BeginNotify();
		for (int i=0; i<mNotifyList.Count; ++i){
			mNotifyList[i].OnChangeCarCount(mOwnCarCount);
		}
		EndNotify();
	}
	/** 获得某种车型的当前等级 */
	public virtual int GetCurrCarLevel(int carId){
		// The indexer throws KeyNotFoundException for an id missing from the dictionary; an empty
		// stored value yields 0.
		if ( mCarLevelDict != null && !string.IsNullOrEmpty(mCarLevelDict[carId.ToString()]) ){
			return Convert.ToInt32(mCarLevelDict[carId.ToString()]);
		}
		return 0;
	}
	public virtual int GetDeltaMoney(int target){
		// Current money is truncated to int. Upper bounds are inclusive, so for example money
		// 1,000,000 and target 2,700,000 give a delta of 1,700,000 and return 38605.
		int currMoney = (int)WalletManager.Instance().GetCurrMoney();
		int delta = Mathf.Abs(currMoney - target);
		if ( delta<=500000 ){
			return 38603;
		}
		else if ( delta > 500000 && delta <= 1550000 ){
			return 38604;
		}
		else if ( delta > 1550000 && delta <= 2100000 ){
			return 38605;
		}
		else if ( delta > 2100000 && delta <= 2750000 ){
			return 38606;
		}
		else if ( delta > 2750000 && delta <= 5600000 ){
			return 38607;
		}
		else {
			return 38608;
		}
	}
	#region 车的等级
	/// <summary>
	/// Raises the level by one only when the car has a positive max level, a current level from 1
	/// to max-1, and is bought. For example, level 2 with max 5 becomes 3.
	/// </summary>
	private bool UpgradeCarLevel(int carId){
		int maxLevel = CarDataManager.Instance().GetCarMaxLevel(carId);
		if ( maxLevel > 0 ) {
			int currLevel = GetCurrCarLevel(carId);
			if ( currLevel>0 && currLevel < maxLevel && IsBuyCar(carId)) {
				if (mCarLevelDict.ContainsKey(carId.ToString())){
					mCarLevelDict[carId.ToString()] = (currLevel+1).ToString();
				}
				else{
					mCarLevelDict.Add(carId.ToString(), (currLevel+1).ToString());
				}
				PlayerSettingsManager.Instance().SetDictionary(CAR_CURR_LEVEL, mCarLevelDict);
				Save();
				return true;
			}
		}
		return false;
	}
	
	public virtual void HandleUpgradeCarLevel(int cardId){
		if (UpgradeCarLevel(cardId)){
			BeginUpCarNotify();
			for (int i=0; i<mUpCarNotifyList.Count; ++i){
				// The level is read again after the change, so listeners get the new value.
				mUpCarNotifyList[i].OnUpgradeCarLevel(GetCurrCarLevel(cardId));
			}
			EndUpCarNotify();
		}
	}
	#endregion
	
	public virtual void Save(){
		PlayerSettingsManager.Instance().Save();
	}
	
	private void BeginNotify(){ mLockNotify = true; }
	private void EndNotify(){
		// The lock is cleared before pending removals are applied, so later unregisters act
		// directly.
		mLockNotify = false;
		if (mPendingDelList.Count > 0){
			for (int i=0; i<mPendingDelList.Count; ++i){
				if (mNotifyList.Contains(mPendingDelList[i])){
					mNotifyList.Remove(mPendingDelList[i]);
				}
			}
			mPendingDelList.Clear();
		}
	}
	private void BeginUpCarNotify(){ mLockUpCarNotify = true; }
	private void EndUpCarNotify(){
		mLockUpCarNotify = false;
		if (mPendingDelUpCarList.Count > 0){
			for (int i=0; i<mPendingDelUpCarList.Count; ++i){
				if (mUpCarNotifyList.Contains(mPendingDelUpCarList[i])){
					mUpCarNotifyList.Remove(mPendingDelUpCarList[i]);
				}
			}
			mPendingDelUpCarList.Clear();
		}
	}
}
