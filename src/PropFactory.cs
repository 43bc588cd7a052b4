/*
 * Builds the prop template table and maps random rolls to prop ids. The constructor fills the
 * shared static PROP_SPAWN_MAP with four roll ranges, registers an empty CDArray under mKeyStr,
 * and then appends one CDTable per prop through AddTable. Enum settings are stored as floats
 * through the EnumToFloat overloads. GetPropID reads only PROP_SPAWN_MAP: before any PropFactory
 * exists the map holds zero vectors, and every non-negative roll gives 0.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class PropFactory{
	/// <summary>
	/// Only mCDArrays gets an entry in the constructor; the other three dictionaries stay empty
	/// here.
	/// </summary>
	public Dictionary<string, CDFloat> mCDFloats;
	public Dictionary<string, CDString> mCDStrings;
	public Dictionary<string, CDArray> mCDArrays;
	public Dictionary<string, CDTable> mCDTables;
	public string mTextureRootStr;
	
	/// <summary>
	/// Static and mutable: AddTable finds the array by this key, so changing it after construction
	/// makes that lookup throw KeyNotFoundException.
	/// </summary>
	public static string mKeyStr = "PropTemplates";
	public PropFactory()
	{
		mCDFloats = new Dictionary<string, CDFloat>();
		mCDStrings = new Dictionary<string, CDString>();
		mCDArrays = new Dictionary<string, CDArray>();
		mCDTables = new Dictionary<string, CDTable>();
 
		mTextureRootStr = "UiTexture/Prop/";
		
		#region Spawn Map
		// Array.SetValue stores each range at [0,0,i], with x as the inclusive and y as the
		// exclusive bound of a roll. Because the array is static, every new PropFactory rewrites
		// the same four entries.
		PROP_SPAWN_MAP.SetValue(new UnityEngine.Vector2(0.0f, 0.25f), new int[]{0, 0 , 0});
		PROP_SPAWN_MAP.SetValue(new UnityEngine.Vector2(0.25f, 0.47f), new int[]{0, 0, 1});
		PROP_SPAWN_MAP.SetValue(new UnityEngine.Vector2(0.47f, 0.72f), new int[]{0, 0 ,2});
		PROP_SPAWN_MAP.SetValue(new UnityEngine.Vector2(0.72f, 1.0f), new int[]{0, 0 ,3});
		
		#endregion
		
		CDArray array = new CDArray();
		mCDArrays.Add(mKeyStr, array);
		CreateProp1();
		CreateProp2();
		CreateProp3();
		CreateProp4();
		CreateProp5();
	}

	#region Interface
	/// <summary>
	/// GetPropID returns at most 4, so rolls can yield N2O through YingZi but never AIDaoDan (5).
	/// </summary>
	[System.Serializable]
	public enum PropType
	{
		N2O = 1,
		DaoDan = 2,
		HuDun = 3,
		YingZi = 4,
		AIDaoDan = 5
	}
	
	/// <summary>
	/// These counts are declared before PROP_SPAWN_MAP because static initializers run in text
	/// order; moved below it, they would still be 0 when the array is sized.
	/// </summary>
	public static int PROP_NUM = 4;
	public static int RANK_NUM = 1;
	public static int TYPE_NUM = 1;
	/// <summary>
	/// Indexed [type, rank, prop], so it is 1 x 1 x 4 with the counts above; GetPropID reads only
	/// type 0, rank 0.
	/// </summary>
	public static UnityEngine.Vector2 [,,] PROP_SPAWN_MAP = new UnityEngine.Vector2[TYPE_NUM, RANK_NUM, PROP_NUM];

	public static int [,] PROP_RANK_MAP = new int[RANK_NUM, RANK_NUM];
	#endregion

	#region Tool
	protected virtual CDTable AddTable()
	{
		// Each CreateProp method checks the result for null and writes no fields when it is null.
		return mCDArrays[mKeyStr].AddTable();
	}
	/// <summary>
	/// The casts let enum settings go into tables through AddFloat, alongside plain numeric fields.
	/// </summary>
	protected virtual float EnumToFloat(PropMutexType e)
	{
		return (float)e;
	}
	protected virtual float EnumToFloat(PropMutexPriority e)
	{
		return (float)e;
	}
	protected virtual float EnumToFloat(PropForbidTriggerCondition e)
	{
		return (float)e;
	}
	protected virtual float EnumToFloat(PropForceStopCondition e)
	{
		return (float)e;
	}
	protected virtual float EnumToFloat(PropPipelineType e)
	{
		return (float)e;
	}
	protected virtual float EnumToFloat(PlayerPropertyType e)
	{
		return (float)e;
	}
	#endregion

	#region Util
	/// <summary>
	/// A null player gives -1, which is distinct from 0 (no range matched). Otherwise only the roll
	/// matters, and a float Random.Range can return exactly 1.0, which maps to 0.
	/// </summary>
	public static int GetPropID(Player player)
	{
		if(player == null) return -1;
		float randomValue = Random.Range(0.0f, 1.0f);
		return GetPropID(randomValue);
	}
	/// <summary>
	/// Scans the ranges in index order and returns i + 1 for the first one where x &lt;= percent
	/// &lt; y, or 0 if none matches. Example: 0.5 fails [0,0.25) and [0.25,0.47), then matches
	/// [0.47,0.72) at i = 2 and returns 3.
	/// </summary>
	public static int GetPropID(float percent)
	{
		int prop = 0;

		int propNum = PROP_NUM;
		
		for(int i = 0; i < propNum; i ++)
		{
			if(percent < PROP_SPAWN_MAP[0,0,i].x || percent >= PROP_SPAWN_MAP[0,0,i].y)
				continue;
			
			prop = i + 1;
			break;
		}
		return prop;
	}
	#endregion
	
	#region function
	/// <summary>
	/// Every prop table sets ID, Name, Icon, the four mutex and condition fields, PipelineType and
	/// ProcessEffectID. The effect is an offset from EffectFactory.PROP_START_ID, +3 here.
	/// </summary>
	protected virtual void CreateProp1()
	{
		int id = (int)PropType.N2O;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddString("Name", "氮气");
			table.AddString("Icon", mTextureRootStr + "NO2");
			table.AddFloat("MutexType", EnumToFloat(PropMutexType.PMT_CompatibleSelfType));
			table.AddFloat("MutexPriority", EnumToFloat(PropMutexPriority.PMP_Compatible));
			table.AddFloat("ForbidTriggerCondition", EnumToFloat(PropForbidTriggerCondition.PFTC_None));
			table.AddFloat("ForceStopCondition", EnumToFloat(PropForceStopCondition.PFSC_None));
			table.AddFloat("PipelineType", EnumToFloat(PropPipelineType.PPT_Process));
			table.AddFloat("ProcessEffectID", (float)(EffectFactory.PROP_START_ID + 3));
		}
	}
	/// <summary>
	/// Same fields as CreateProp1, but with MutexType PMT_None instead of PMT_CompatibleSelfType
	/// and an effect offset of +1.
	/// </summary>
	protected virtual void CreateProp2()
	{
		int id = (int)PropType.DaoDan;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddString("Name", "飞弹");
			table.AddString("Icon", mTextureRootStr + "FeiDan");
			table.AddFloat("MutexType", EnumToFloat(PropMutexType.PMT_None));
			table.AddFloat("MutexPriority", EnumToFloat(PropMutexPriority.PMP_Compatible));
			table.AddFloat("ForbidTriggerCondition", EnumToFloat(PropForbidTriggerCondition.PFTC_None));
			table.AddFloat("ForceStopCondition", EnumToFloat(PropForceStopCondition.PFSC_None));
			table.AddFloat("PipelineType", EnumToFloat(PropPipelineType.PPT_Process));
			table.AddFloat("ProcessEffectID", (float)(EffectFactory.PROP_START_ID + 1));
		}
	}
	/// <summary>
	/// Shares Name and Icon with CreateProp2, so the two tables differ only by ID and by
	/// ProcessEffectID (+16 here, against +1 there).
	/// </summary>
	protected virtual void CreateProp5()
	{
		int id = (int)PropType.AIDaoDan;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddString("Name", "飞弹");
			table.AddString("Icon", mTextureRootStr + "FeiDan");
			table.AddFloat("MutexType", EnumToFloat(PropMutexType.PMT_None));
			table.AddFloat("MutexPriority", EnumToFloat(PropMutexPriority.PMP_Compatible));
			table.AddFloat("ForbidTriggerCondition", EnumToFloat(PropForbidTriggerCondition.PFTC_None));
			table.AddFloat("ForceStopCondition", EnumToFloat(PropForceStopCondition.PFSC_None));
			table.AddFloat("PipelineType", EnumToFloat(PropPipelineType.PPT_Process));
			table.AddFloat("ProcessEffectID", (float)(EffectFactory.PROP_START_ID + 16));
		}
	}

	/// <summary>
	/// Adds EffectParamInt0 and EffectParamFloat0 to the common fields: PPT_MakeInvincible cast to
	/// float, with a float parameter of 1.0.
	/// </summary>
	protected virtual void CreateProp3()
	{
		int id = (int)PropType.HuDun;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddString("Name", "盾牌");
			table.AddString("Icon", mTextureRootStr + "DunPai");
			table.AddFloat("MutexType", EnumToFloat(PropMutexType.PMT_CompatibleSelfType));
			table.AddFloat("MutexPriority", EnumToFloat(PropMutexPriority.PMP_Compatible));
			table.AddFloat("ForbidTriggerCondition", EnumToFloat(PropForbidTriggerCondition.PFTC_None));
			table.AddFloat("ForceStopCondition", EnumToFloat(PropForceStopCondition.PFSC_None));
			table.AddFloat("PipelineType", EnumToFloat(PropPipelineType.PPT_Process));
			table.AddFloat("ProcessEffectID", (float)(EffectFactory.PROP_START_ID + 2));
			table.AddFloat("EffectParamInt0", EnumToFloat(PlayerPropertyType.PPT_MakeInvincible));
			table.AddFloat("EffectParamFloat0", 1.0f);
		}
	}
	/// <summary>
	/// Matches CreateProp3 except for id, Name, Icon and an effect offset of +4; it keeps the same
	/// PPT_MakeInvincible parameters.
	/// </summary>
	protected virtual void CreateProp4()
	{
		int id = (int)PropType.YingZi;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddString("Name", "影子");
			table.AddString("Icon", mTextureRootStr + "YingZi");
			table.AddFloat("MutexType", EnumToFloat(PropMutexType.PMT_CompatibleSelfType));
			table.AddFloat("MutexPriority", EnumToFloat(PropMutexPriority.PMP_Compatible));
			table.AddFloat("ForbidTriggerCondition", EnumToFloat(PropForbidTriggerCondition.PFTC_None));
			table.AddFloat("ForceStopCondition", EnumToFloat(PropForceStopCondition.PFSC_None));
			table.AddFloat("PipelineType", EnumToFloat(PropPipelineType.PPT_Process));
			table.AddFloat("ProcessEffectID", (float)(EffectFactory.PROP_START_ID + 4));
			table.AddFloat("EffectParamInt0", EnumToFloat(PlayerPropertyType.PPT_MakeInvincible));
			table.AddFloat("EffectParamFloat0", 1.0f);
		}
	}
	#endregion

	public virtual void Main () {}
}
