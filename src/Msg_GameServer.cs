/*
 * Defines the message types for the game server. C2G_UploadScore fills its race stats from the
 * ranker, garage, scene-item and recorder singletons when it is built. SetData adds the name and
 * score, and Encode fills the 16-byte verify field from those stats plus a caller string. SetData
 * must therefore run before Encode for the score to be covered. G2C_UploadScore and C2G_TopList
 * add no fields to NetData.
 */
using System;

using UnityEngine;

using Boo.Lang.Runtime;

[System.Serializable]
public class C2G_UploadScore : NetData 
{
	public byte[] caName;
    public uint unScore;
    public uint unMapId;
    public byte uchLap;
    public uint unCarId;
    public byte uchCarLevel;
    public uint unCarScore;
    public ushort ushTotalMoney;
    public ushort ushGetMoneyCount;
    public ushort ushUseItemCount;
    public ushort ushHitHinderCount;
    public uint unRaceTime;
    public byte[] caVerify;
    
    /// <summary>
    /// Byte lengths of the fixed buffers. They match WebMsgParam.MAX_USER_NAME_LEN and MAX_MD5_LEN.
    /// </summary>
    public static readonly int caName_SIZE = 34;
    public static readonly int caVerify_SIZE = 16;
    
    public C2G_UploadScore()
    {
    	caName = new byte[caName_SIZE];
    	caVerify = new byte[caVerify_SIZE];
    	
    	PlayerActionRecorder recorder = PlayerRankerManager.Instance().GetRecorder();
    	// With no recorder, only the two buffers are set and every stat stays zero.
    	if (recorder == null)
    		return;
    	
    	unMapId = PlayerRankerManager.Instance().GetMapId();
    	// Each checked cast throws OverflowException when the value does not fit, such as a lap
    	// count of 256 or more for this byte.
    	uchLap = checked((byte)PlayerRankerManager.Instance().GetLap());
    	
    	int CurSelect = GarageManager.Instance().GetSelectedCarId();
    	unCarId = checked((uint)CurSelect);
    	uchCarLevel = System.Convert.ToByte( GarageManager.Instance().GetCurrCarLevel( CurSelect ) );
    	unCarScore = checked((uint)recorder.GetCarBaseScore());
    	// Gold per lap times the number of laps, e.g. 120 gold over 3 laps gives 360. A product
    	// above 65535 throws.
    	ushTotalMoney = checked((ushort)(RandomSceneItemManager.Instance().GetTotalGoldInLap( ) * PlayerRankerManager.Instance().GetLap()));
    	ushGetMoneyCount = checked((ushort)recorder.GetMoneyCount());
    	ushUseItemCount = checked((ushort)recorder.GetUseItemCount());
    	ushHitHinderCount = checked((ushort)recorder.GetHitHinderCount());
    	unRaceTime = PlayerRankerManager.Instance().GetRaceTime();
    }
    
    public virtual void SetData(string name, uint score)
    {
    	StringEx.ToUnicodeByte(name, this.caName);
    	unScore = score;
    }
    
    public virtual void Encode( string str )
    {
    	// Values are appended as text in field order with no separator, e.g. unScore 500 and
    	// unMapId 2 start the string as "5002". str goes last and caName is left out, then the
    	// whole string is handed to Encrypt.ToMD5_16, which writes into caVerify.
    	string tmp = string.Empty;
    	tmp = RuntimeServices.op_Addition(tmp, unScore);
    	tmp = RuntimeServices.op_Addition(tmp, unMapId);
    	tmp = RuntimeServices.op_Addition(tmp, uchLap);
    	tmp = RuntimeServices.op_Addition(tmp, unCarId);
    	tmp = RuntimeServices.op_Addition(tmp, uchCarLevel);
    	tmp = RuntimeServices.op_Addition(tmp, unCarScore);
    	tmp = RuntimeServices.op_Addition(tmp, ushTotalMoney);
    	tmp = RuntimeServices.op_Addition(tmp, ushGetMoneyCount);
    	tmp = RuntimeServices.op_Addition(tmp, ushUseItemCount);
    	tmp = RuntimeServices.op_Addition(tmp, ushHitHinderCount);
    	tmp = RuntimeServices.op_Addition(tmp, unRaceTime);
    	tmp = RuntimeServices.op_Addition(tmp, str);
    	Encrypt.ToMD5_16(tmp, caVerify);
    }
}

[System.Serializable]
public class G2C_UploadScore : NetData
{
	
}

[System.Serializable]
public class C2G_TopList : NetData
{
	public C2G_TopList()
	{
		
	}
}
