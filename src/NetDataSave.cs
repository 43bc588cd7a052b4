/*
 * Defines the fixed-layout message bodies exchanged with a game server: leaderboard results,
 * lottery chest info and awards, rank text, client switch tables, promotion dialogs, and client
 * uploads of user statistics, chest bags and in-app purchase actions. Each class extends NetData,
 * and its constructor allocates each byte array at the matching _SIZE constant. Text is stored as
 * byte buffers that are filled by StringEx.ToUnicodeByte and read back by
 * StringEx.FromUnicodeByte. The upload constructors read their values from the game's manager
 * singletons at construction time, so a message holds the state as it was when the message was
 * created.
 */
using UnityEngine;
using System;

//Server to client
[System.Serializable]
public class RankInfo:NetData
{
	/// <summary>
	/// Buffer length for caName in bytes, which is 17 two-byte slots when the text is written as
	/// Unicode.
	/// </summary>
	public static readonly int caName_SIZE = 34;
	public byte [] caName;
	public RankInfo ()
	{
		caName = new byte[caName_SIZE];
	}
	
	/// <summary>
	/// Writes the name into the existing fixed buffer through StringEx and stores the score, so the
	/// constructor must have allocated caName before this is called.
	/// </summary>
	public virtual void SetData(string name, uint score)
	{
		StringEx.ToUnicodeByte(name, caName);
		unScore = score;
	}
	
	public virtual string GetName()
	{
		return  StringEx.FromUnicodeByte(caName);
	}
	
	public virtual uint GetScore()
	{
		return unScore;
	}
	
	public uint unScore;
}

//Server to client
[System.Serializable]
public class G2C_TopList:NetData
{
	/// <summary>
	/// G2C_TopList carries the player's own rank, name and score, a table of 30 RankInfo entries,
	/// and map id, lap and race time fields.
	/// </summary>
	public static readonly int caName_SIZE = 34;
	public static readonly int kaRanking_SIZE = 30;
	public uint unRank;
	public byte[] caName;
	public uint unScore;
	public RankInfo[] kaRanking;
	public uint mMapId;
	public byte	mLap;
	public uint mRaceTime;
	
	public G2C_TopList ()
	{
		caName = new byte[caName_SIZE];
		kaRanking = new RankInfo[kaRanking_SIZE];
		// Each slot gets its own RankInfo, so all 30 entries start with an allocated name buffer
		// rather than null.
		for(int i=0; i<kaRanking_SIZE; ++i)
		{
			kaRanking[i] = new RankInfo();
		}
	}
	
	public virtual uint GetMapId()
	{
		return mMapId;
	}
	
	/// <summary>
	/// mLap is a single byte, so the returned int always falls in 0..255.
	/// </summary>
	public virtual int GetLap()
	{
		return	Convert.ToInt32(mLap);
	}
	
	public virtual uint GetRaceTime()
	{
		return	mRaceTime;
	}
	
	public virtual uint GetRank()
	{
		return unRank;
	}
	
	public virtual string GetName()
	{
		return  StringEx.FromUnicodeByte(caName);
	}
	
	public virtual uint GetScore()
	{
		return unScore;
	}
	
	public virtual RankInfo[] GetRanking()
	{
		return	kaRanking;
	}
}

//client to server
[System.Serializable]
public class C2G_UploadUserInfo:NetData
{
	/// <summary>
	/// Sizes of the upload's byte arrays; kaEmpty is 20 bytes that are allocated and never filled
	/// in this class.
	/// </summary>
	public static readonly int kaCarUnlock_SIZE = 8;
	public static readonly int kaCarUpgrade_SIZE = 8;
	public static readonly int kaEmpty_SIZE = 20;
	public static readonly int kaDeviceMode_SIZE = 66;
	public static readonly int kaItemCount_SIZE = 4;
	public static readonly int uchArrVersion_SIZE = 4;
	public static readonly int uchArrFirstGameLoseCount_SIZE = 4;
	public uint unPurchaseMoneyCount;
	public byte	 uchUnlockAllMap;
	public byte []kaCarUnLock;
	public byte []kaCarUpgrade;
	public byte []kaItemCount;
	public byte uchEnterGameTimes;
	public byte	uchFirstGameLoseTimes;
	public byte uchCareerPlayTimes;
	public byte uchQuickPlayTimes;
	public byte []kaDeviceMode;
	public uint 	unOpenChestTimes;		
	public uint		unChanllengeRankTimes;
	public uint 	unTotalPlayTime;
	public byte []uchArrVersion;
    public byte []uchArrFirstGameLoseCount;
	public byte []kaEmpty;

	
	/// <summary>
	/// Builds the whole upload at construction by pulling every statistic from the manager
	/// singletons, so those managers must exist and be ready before this object is created.
	/// </summary>
	public C2G_UploadUserInfo()
	{
		kaCarUnLock = new byte[kaCarUnlock_SIZE];
		kaCarUpgrade = new byte[kaCarUpgrade_SIZE];
		kaItemCount = new byte[kaItemCount_SIZE];
		kaDeviceMode = new byte[kaDeviceMode_SIZE];
		uchArrVersion = new byte[uchArrVersion_SIZE];
        uchArrFirstGameLoseCount = new byte[uchArrFirstGameLoseCount_SIZE];
		kaEmpty = new byte[kaEmpty_SIZE];
		
		// Writes Unity's device model name into the 66-byte buffer.
		StringEx.ToUnicodeByte(SystemInfo.deviceModel, kaDeviceMode);
		// Zeroes indices 64 and 65 (size 66 minus 2 and minus 1) after the write, so the buffer
		// always ends in a zero two-byte slot even when the model name fills it.
		kaDeviceMode[kaDeviceMode_SIZE-1-1] = 0;
		kaDeviceMode[kaDeviceMode_SIZE-1] = 0;
		
		unPurchaseMoneyCount = PurchaseManager.Instance().GetPurchaseCount();
		uchUnlockAllMap = PurchaseManager.Instance().GetUnlockAllMap();
		uchEnterGameTimes = PlayerInfoManager.Instance().GetEnterGameTimeCount();
		uchFirstGameLoseTimes = CareerManager.Instance().GetLoseFirstGame();
		uchCareerPlayTimes = CareerManager.Instance().GetTotoalPlay();
		uchQuickPlayTimes = QuickMatchManager.Instance().GetTotalPlay();
		// From here on, the car level, owned car, item count, version and lose-count arrays are
		// replaced by the arrays the managers return, so their lengths come from those getters and
		// not from the _SIZE constants above.
		kaCarUpgrade = GarageManager.Instance().GetCarLvl();
		kaCarUnLock = GarageManager.Instance().GetBuyCarList();
		kaItemCount = PlayerInfoManager.Instance().GetBuyPropCount();
		unOpenChestTimes = ChestManager.Instance().GetOpenChestTimes();
		unChanllengeRankTimes = PlayerRankerManager.Instance().GetChanllengeTimes();
		unTotalPlayTime = PlayerInfoManager.Instance().GetTotalTime();
		uchArrVersion = VersionManager.Instance().GetVersion();
        uchArrFirstGameLoseCount = CareerManager.Instance().GetLoseFirstGameLevelCount();
	}

}

//Server -> Client (回應起始 Lottery Chest 碎片)
[System.Serializable]
public class LotteryChestInfo : NetData
{
	/// <summary>
	/// caInfo is a 256-byte text buffer read by GetInfo; the From and To month, day, weekday and
	/// hour bytes form start and end fields as raw single-byte values.
	/// </summary>
	public static readonly int caInfo_SIZE = 256;
	public byte 	[]caInfo;
	public byte		ucNum;
	
	public byte ucFromMon;
	public byte ucFromDay;
	public byte ucFromWday;
	public byte ucFromHour;
	
	public byte ucToMon;
	public byte ucToDay;
	public byte ucToWday;
	public byte ucToHour;
	
	public LotteryChestInfo()
	{
		caInfo = new byte[caInfo_SIZE];	
	}
	
	public virtual string GetInfo()
	{
		return StringEx.FromUnicodeByte(caInfo);
	}
	
	/// <summary>
	/// ucNum is a byte, so GetNum returns 0..255.
	/// </summary>
	public virtual int GetNum()
	{
		return ucNum;
	}
};

/// <summary>
/// A single lottery chest award holding an id, a 32-byte description, a count and an item type,
/// returned by G2C_OpenLotteryChest.GetUnit.
/// </summary>
[System.Serializable]
public class LCAwardUnit : NetData
{
	public static readonly int caDes_SIZE = 32;
	public uint 	unId ;
	public byte 	[]caDes;
	public uint		unCnt  ;
	public uint		unItemType;
	
	public LCAwardUnit()
	{
		caDes = new byte[caDes_SIZE];	
	}
	
	public virtual uint GetId(){return unId;}
	public virtual string GetDesc(){return StringEx.FromUnicodeByte(caDes);}
	public virtual uint GetCnt(){return unCnt;}
	public virtual uint GetItemType() {return unItemType;}


};

//Client -> Server (要求起始 Lottery Chest 信息)
[System.Serializable]
public class C2G_GetLotteryChestInfo : NetData
{

}

//Server -> Client (回應起始 Lottery Chest 結果)
[System.Serializable]
public class G2C_GetLotteryChestInfo : NetData
{
	public LotteryChestInfo kInfo;
	public G2C_GetLotteryChestInfo()
	{
		// Allocated up front, so a freshly created response has a non-null kInfo with its own
		// caInfo buffer.
		kInfo = new LotteryChestInfo();	
	}
};

//Client -> Server (確定使用者要開啟起始 Lottery Chest)
[System.Serializable]
public class C2G_OpenLotteryChest : NetData
{
	/// <summary>
	/// Coin amount sent with the open request; the parameterless constructor leaves it at 0.
	/// </summary>
	public uint unCoin; 
	public C2G_OpenLotteryChest()
	{
		
	}
	
	public C2G_OpenLotteryChest( uint coin)
	{
		unCoin =coin;
	}
	
};

//Server -> Client (回應起始 Lottery Chest 結果)
[System.Serializable]
public class G2C_OpenLotteryChest : NetData
{
	/// <summary>
	/// Coin value returned together with the award unit.
	/// </summary>
	public uint unCoin;	
	public LCAwardUnit kAward;
	public G2C_OpenLotteryChest()
	{
		kAward = new LCAwardUnit();
	}
	
	public virtual uint GetCoin()
	{
		return unCoin;
	}	
		
	public virtual LCAwardUnit GetUnit()
	{
		return kAward;
	}
	
};

//Client -> Server (要求NewChanllegenRank 信息)
[System.Serializable]
public class C2G_RequestRankInfo : NetData
{
	
};

/// <summary>
/// Server reply holding two 256-byte text buffers, a rank title and rank info, each with its own
/// one-byte font size.
/// </summary>
[System.Serializable]
public class G2C_RequestRankInfo : NetData
{
	public static readonly int caRankInfo_SIZE = 256;
	public static readonly int caRankTitle_SIZE = 256;
	
	public byte mInfoFontSize;
	public byte []caRankInfo;
	public byte mTitleFontSize;
	public byte []caRankTitle;
	
	public G2C_RequestRankInfo ()
	{
		caRankInfo = new byte[caRankInfo_SIZE];
		caRankTitle = new byte[caRankTitle_SIZE];
	}
	
	public virtual int  GetTitleFontSize()
	{
		return	Convert.ToInt32(mTitleFontSize);
	}
	public virtual string  GetTitle()
	{
		return StringEx.FromUnicodeByte(caRankTitle);		
	}
	
	public virtual int  GetInfoFontSize()
	{
		return	Convert.ToInt32(mInfoFontSize);
	}
	public virtual string  GetRankInfo()
	{
		return StringEx.FromUnicodeByte(caRankInfo);
	}
};

//Client -> Server (要求Client Switch 信息)
[System.Serializable]
public class C2G_GetClientSwitch : NetData
{
	public C2G_GetClientSwitch(){}
};
/// <summary>
/// Switch data holding an id, 50-byte switch list and attribute arrays, and 52-byte chest key and
/// chest number arrays, all allocated zeroed here.
/// </summary>
[System.Serializable]
public class ClientSwitchInfo : NetData
{
	public static readonly int ucaSwitchList_SIZE = 50;
	public static readonly int ucaSwitchAttr_SIZE = 50;
	public static readonly int ucaChestKey_SIZE = 52;
	public static readonly int ucaChestNumber_SIZE = 52;

	public uint unSPId;
	
	public byte []ucaSwitchList;
	public byte []ucaSwitchAttr;
	public byte []ucaChestKey;
	public byte []ucaChestNumber;
	
	public ClientSwitchInfo () 
	{
		ucaSwitchList = new byte[ucaSwitchList_SIZE];
		ucaSwitchAttr = new byte[ucaSwitchList_SIZE];
		ucaChestKey	  = new byte[ucaChestKey_SIZE];
		ucaChestNumber = new byte[ucaChestNumber_SIZE];
	}
};

//Server -> Client (回覆 Client Switch 信息)
[System.Serializable]
public class G2C_GetClientSwitch : NetData
{
	public ClientSwitchInfo kClientSwitch;
	
	public G2C_GetClientSwitch ()
	{
		kClientSwitch = new ClientSwitchInfo();;
	}
};

//Client -> Server (上傳 Client ChestBag 信息)
[System.Serializable]
public class C2G_UploadChestBag : NetData
{
	public static readonly int ucaIMSI_SIZE = 32;
	public static readonly int ucaChestKey_SIZE = 52;
	public static readonly int ucaChestNumber_SIZE = 52;
	public static readonly int uchArrVersion_SIZE = 4;
	/// <summary>
	/// Reserve area of 260 + 4 + 32 = 296 bytes, left zero.
	/// </summary>
	public static readonly int ucaReserve_SIZE = 260+4+32;
	public byte []ucaIMSI;
	public byte []ucaChestKey;
	public byte []ucaChestNumber;	
	public byte []uchArrVersion;
	public byte []ucaReserve;
	
	/// <summary>
	/// The parameterless form leaves every buffer zeroed, including the 4-byte version.
	/// </summary>
	public C2G_UploadChestBag ()
	{
		ucaIMSI =(byte[])  new byte[ucaIMSI_SIZE];
		ucaChestKey = (byte[]) new byte[ucaChestKey_SIZE];
		ucaChestNumber = (byte[]) new byte[ucaChestNumber_SIZE]; 
		uchArrVersion = (byte[]) new byte[uchArrVersion_SIZE];
		ucaReserve = (byte[]) new byte[ucaReserve_SIZE];
	}
	
	/// <summary>
	/// Writes the three strings into their fixed buffers through StringEx, then replaces the zeroed
	/// 4-byte version array allocated just above with the one VersionManager returns.
	/// </summary>
	public C2G_UploadChestBag (string imsi, string chestKey, string chestNumber)
	{
		ucaIMSI =(byte[])  new byte[ucaIMSI_SIZE];
		ucaChestKey = (byte[]) new byte[ucaChestKey_SIZE];
		ucaChestNumber = (byte[]) new byte[ucaChestNumber_SIZE]; 
		uchArrVersion = (byte[]) new byte[uchArrVersion_SIZE];
		ucaReserve = (byte[]) new byte[ucaReserve_SIZE];
		
		StringEx.ToUnicodeByte(imsi, ucaIMSI);
		StringEx.ToUnicodeByte(chestKey, ucaChestKey);
		StringEx.ToUnicodeByte(chestNumber, ucaChestNumber);
		uchArrVersion = VersionManager.Instance().GetVersion();
	}
};

/// <summary>
/// Promotion dialog from the server: ucSwitch and ucDialogType are raw bytes, and the title,
/// content and link are 50-, 256- and 512-byte text buffers that the getters decode.
/// </summary>
[System.Serializable]
public class G2C_PromoteMsg : NetData
{
	public static readonly int caTitle_SIZE = 50;	
	public static readonly int caContent_SIZE = 256;
	public static readonly int caLink_SIZE = 512;
	
	public byte ucSwitch;
	public byte ucDialogType; 
	public byte []caTitle;
	public byte []caContent;
	public byte []caLink;
	
	public G2C_PromoteMsg()
	{
		caTitle = new byte[caTitle_SIZE];
		caContent = new byte[caContent_SIZE];
		caLink = new byte[caLink_SIZE];
	}

	public virtual string GetTitle()
	{
		return StringEx.FromUnicodeByte(caTitle);
	}
	
	public virtual string GetContent()
	{
		return StringEx.FromUnicodeByte(caContent);
	}
	
	public virtual string GetLink()
	{
		return StringEx.FromUnicodeByte(caLink);
	}	
};

//Client -> Server (上傳IAP 動作)
[System.Serializable]
public class C2G_UploadIAPAction : NetData
{
	/// <summary>
	/// The 59 reserve bytes are allocated and left zero.
	/// </summary>
	public static readonly int ucaReserve_SIZE = 59;
	public static readonly int uchArrVersion_SIZE = 4;
	public uint unIAPCode;
	public uint unMoneyCount;
	public byte []uchArrVersion;
	public byte uchIsConfirm;
	public byte []ucaReserve;
	
	public C2G_UploadIAPAction ()
	{
		uchArrVersion = (byte[]) new byte[uchArrVersion_SIZE];
		ucaReserve = (byte[]) new byte[ucaReserve_SIZE];
	}
	
	/// <summary>
	/// Stores the purchase code and money count and takes the version from VersionManager;
	/// uchIsConfirm is not set here and stays 0.
	/// </summary>
	public C2G_UploadIAPAction ( uint iapCode, uint moneyCount )
	{
		uchArrVersion = (byte[]) new byte[uchArrVersion_SIZE];
		ucaReserve = (byte[]) new byte[ucaReserve_SIZE];
		
		unIAPCode = iapCode;
		unMoneyCount = moneyCount;
		uchArrVersion = VersionManager.Instance().GetVersion();
	}
};
