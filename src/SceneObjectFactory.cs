/*
 * Builds the scene-object template table. The constructor registers an empty CDArray under the
 * static mKeyStr and then appends one CDTable per object through AddTable, each holding keyed
 * float and string fields. Ids add a small offset to one of four static bases (100, 200, 300,
 * 400), and each trigger effect is an offset from EffectFactory.SO_START_ID. The array must be
 * registered before any Create call, since AddTable indexes mCDArrays by mKeyStr. Enum settings go
 * in as floats through the two EnumToFloat overloads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class SceneObjectFactory{
	public static string mPathStr = "SceneObject/";
	/// <summary>
	/// Static and mutable: changing it after construction makes the AddTable lookup throw
	/// KeyNotFoundException.
	/// </summary>
	public static string mKeyStr = "SOTemplates";
	
	/// <summary>
	/// Each Create method reads its base when it runs, so changing a base before construction
	/// shifts the ids of that group. The bases are 100 apart, so groups would overlap only once an
	/// offset reached 100.
	/// </summary>
	public static int PROPGIVER_START_ID = 100;
	public static int PROPEFFECTOR_START_ID = 200;
	public static int TASKEFFECTOR_START_ID = 300;
	public static int ZONEEFFECTOR_START_ID = 400;
	
	/// <summary>
	/// Only mCDArrays gets an entry in the constructor; the float, string and table dictionaries
	/// stay empty.
	/// </summary>
	public Dictionary<string, CDFloat> mCDFloats;
	public Dictionary<string, CDString> mCDStrings;
	public Dictionary<string, CDArray> mCDArrays;
	public Dictionary<string, CDTable> mCDTables;
	
	public SceneObjectFactory()
	{
		mCDFloats = new Dictionary<string, CDFloat>();
		mCDStrings = new Dictionary<string, CDString>();
		mCDArrays = new Dictionary<string, CDArray>();
		mCDTables = new Dictionary<string, CDTable>();
 
		// Each instance creates its own CDArray, so two factories never share tables even though
		// they use the same static key.
		CDArray array = new CDArray();
		mCDArrays.Add(mKeyStr, array);
		
		CreatePropGiver0();   //道具盒
		CreatePropGiver1();   //道具盒
		CreatePropGiver2();   //道具盒
		CreatePropGiver3();   //道具盒
		CreatePropGiver4();   //道具盒
		CreatePropGiver5();   //道具盒
		CreatePropGiver6();   //道具盒
		CreatePropGiver7();   //任务道具盒
		CreatePropEffector1();//食人花
		CreatePropEffector2();//大旋风
		CreateTaskEffector1(); //标靶
		CreateZoneEffector1(); //AFD水面
		CreateZoneEffector2(); //室内水面
		CreateZoneEffector3(); //山谷水面
		CreateZoneEffector4(); //sky加速
	}

	protected virtual CDTable AddTable()
	{
		// Returns whatever the CDArray gives back; each Create method tests this for null and
		// writes nothing when it is null.
		return mCDArrays[mKeyStr].AddTable();
	}

	/// <summary>
	/// The casts are needed because AddFloat takes floats: TriggerType goes through this overload
	/// and Type through the next.
	/// </summary>
	protected virtual float EnumToFloat(SceneRunTimeObjectType e)
	{
		return (float)e;
	}
	protected virtual float EnumToFloat(SceneObjectType e)
	{
		return (float)e;
	}

	#region function
	/// <summary>
	/// The only prop giver whose TriggerEffectID comes from its own id (SO_START_ID + 100). Givers
	/// 1 to 7 all point at this same effect, and its EffectParam of -1 sets it apart from them.
	/// </summary>
	protected virtual void CreatePropGiver0()
	{
		int id = PROPGIVER_START_ID;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropGiver));
			table.AddString("Name", "道具盒");
			table.AddString("Source", EffectFactory.mPropSourceStr + "DaoJuHe");
			// -1 * 1 evaluates to -1; the same expression gives every -1 Duration and
			// TriggerTimesPerTarget below.
			table.AddFloat("Duration", -1 * 1);
			table.AddFloat("TriggerTimes", 1);
			table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
			table.AddFloat("TriggerEffectID", (float)(EffectFactory.SO_START_ID + id));
			table.AddFloat("EffectParam", -1);
		}
	}
	/// <summary>
	/// Differs from CreatePropGiver0 in its id (101) and its EffectParam of 1. Its TriggerEffectID
	/// is built from PROPGIVER_START_ID rather than id, which gives the same SO_START_ID + 100.
	/// </summary>
	protected virtual void CreatePropGiver1()
	{
		int id = PROPGIVER_START_ID + 1;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropGiver));
			table.AddString("Name", "道具盒");
			table.AddString("Source", EffectFactory.mPropSourceStr + "DaoJuHe");
			table.AddFloat("Duration", -1 * 1);
			table.AddFloat("TriggerTimes", 1);
			table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
			table.AddFloat("TriggerEffectID", (float)(EffectFactory.SO_START_ID + PROPGIVER_START_ID));
			table.AddFloat("EffectParam", 1);
		}
	}
	/// <summary>
	/// Example: id = 100 + 2 = 102, TriggerEffectID = SO_START_ID + 100, EffectParam = 2.
	/// </summary>
	protected virtual void CreatePropGiver2()
	{
		int id = PROPGIVER_START_ID + 2;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropGiver));
			table.AddString("Name", "道具盒");
			table.AddString("Source", EffectFactory.mPropSourceStr + "DaoJuHe");
			table.AddFloat("Duration", -1 * 1);
			table.AddFloat("TriggerTimes", 1);
			table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
			table.AddFloat("TriggerEffectID", (float)(EffectFactory.SO_START_ID + PROPGIVER_START_ID));
			table.AddFloat("EffectParam", 2);
		}
	}
	/// <summary>
	/// Same pattern with id 103 and EffectParam 3.
	/// </summary>
	protected virtual void CreatePropGiver3()
	{
		int id = PROPGIVER_START_ID + 3;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropGiver));
			table.AddString("Name", "道具盒");
			table.AddString("Source", EffectFactory.mPropSourceStr + "DaoJuHe");
			table.AddFloat("Duration", -1 * 1);
			table.AddFloat("TriggerTimes", 1);
			table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
			table.AddFloat("TriggerEffectID", (float)(EffectFactory.SO_START_ID + PROPGIVER_START_ID));
			table.AddFloat("EffectParam", 3);
		}
	}
	/// <summary>
	/// Same pattern with id 104 and EffectParam 4.
	/// </summary>
	protected virtual void CreatePropGiver4()
	{
		int id = PROPGIVER_START_ID + 4;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropGiver));
			table.AddString("Name", "道具盒");
			table.AddString("Source", EffectFactory.mPropSourceStr + "DaoJuHe");
			table.AddFloat("Duration", -1 * 1);
			table.AddFloat("TriggerTimes", 1);
			table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
			table.AddFloat("TriggerEffectID", (float)(EffectFactory.SO_START_ID + PROPGIVER_START_ID));
			table.AddFloat("EffectParam", 4);
		}
	}
	/// <summary>
	/// Same pattern with id 105 and EffectParam 5.
	/// </summary>
	protected virtual void CreatePropGiver5()
	{
		int id = PROPGIVER_START_ID + 5;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropGiver));
			table.AddString("Name", "道具盒");
			table.AddString("Source", EffectFactory.mPropSourceStr + "DaoJuHe");
			table.AddFloat("Duration", -1 * 1);
			table.AddFloat("TriggerTimes", 1);
			table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
			table.AddFloat("TriggerEffectID", (float)(EffectFactory.SO_START_ID + PROPGIVER_START_ID));
			table.AddFloat("EffectParam", 5);
		}
	}
	
	/// <summary>
	/// Same pattern with id 106 and EffectParam 6.
	/// </summary>
	protected virtual void CreatePropGiver6()
	{
		int id = PROPGIVER_START_ID + 6;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropGiver));
			table.AddString("Name", "道具盒");
			table.AddString("Source", EffectFactory.mPropSourceStr + "DaoJuHe");
			table.AddFloat("Duration", -1 * 1);
			table.AddFloat("TriggerTimes", 1);
			table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
			table.AddFloat("TriggerEffectID", (float)(EffectFactory.SO_START_ID + PROPGIVER_START_ID));
			table.AddFloat("EffectParam", 6);
		}
	}
	
	/// <summary>
	/// Id 107, with its own Name and an EffectParam of -2. Its only other negative parameter is
	/// giver 0's -1, and it still uses giver 0's trigger effect.
	/// </summary>
	protected virtual void CreatePropGiver7()
	{
		int id = PROPGIVER_START_ID + 7;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropGiver));
			table.AddString("Name", "任务5道具盒");
			table.AddString("Source", EffectFactory.mPropSourceStr + "DaoJuHe");
			table.AddFloat("Duration", -1 * 1);
			table.AddFloat("TriggerTimes", 1);
			table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
			table.AddFloat("TriggerEffectID", (float)(EffectFactory.SO_START_ID + PROPGIVER_START_ID));
			table.AddFloat("EffectParam", -2);
		}
	}
	/// <summary>
	/// Prop effectors add NeedRemoteAsyn = 1. Unlike givers after the first, they take
	/// TriggerEffectID from their own id, which is SO_START_ID + 201 here.
	/// </summary>
	protected virtual void CreatePropEffector1()
	{
		int id = PROPEFFECTOR_START_ID + 1;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropEffector));
			table.AddString("Name", "食人花");
			table.AddString("Source", EffectFactory.mPropSourceStr + "Guang");
			table.AddFloat("Duration", -1 * 1);
			table.AddFloat("TriggerTimes", 1);
			table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
			table.AddFloat("TriggerEffectID", (float)(EffectFactory.SO_START_ID + id));
			table.AddFloat("NeedRemoteAsyn", 1);
		}
	}
	
	/// <summary>
	/// Differs from CreatePropEffector1 in id 202, Source, a Duration of 4 instead of -1 and
	/// TriggerTimes of 0 instead of 1; its effect is SO_START_ID + 202.
	/// </summary>
	protected virtual void CreatePropEffector2()
	{
		int id = PROPEFFECTOR_START_ID + 2;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_PropEffector));
			table.AddString("Name", "大旋风");
			table.AddString("Source", EffectFactory.mPropSourceStr + "DaXuanFeng");
			table.AddFloat("Duration", 4);
			table.AddFloat("TriggerTimes", 0);
			table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
			table.AddFloat("TriggerEffectID", (float)(EffectFactory.SO_START_ID + id));
			table.AddFloat("NeedRemoteAsyn", 1);
		}
	}
	/// <summary>
	/// The only object whose TriggerType is SRTOT_SceneObject, whose Source comes from
	/// mTaskSourceStr, and which sets IsAimable. Its id is 301 and its effect is SO_START_ID + 301.
	/// </summary>
	protected virtual void CreateTaskEffector1()
	{
		int id = TASKEFFECTOR_START_ID + 1;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_TaskEffector));
			table.AddString("Name", "标靶");
			table.AddString("Source", EffectFactory.mTaskSourceStr + "BiaoBa");
			table.AddFloat("Duration", -1 * 1);
			table.AddFloat("TriggerTimes", 0);
			table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_SceneObject));
			table.AddFloat("TriggerEffectID", (float)(EffectFactory.SO_START_ID + id));
			table.AddFloat("IsAimable", 1);
		}
	}
	/// <summary>
	/// Zone effectors add TriggerTimesPerTarget (-1) and DestroyEffectWhenUnTrigger, and take
	/// Source from mZoneSourceStr. This one, id 401, uses SO_START_ID + 401.
	/// </summary>
	protected virtual void CreateZoneEffector1()
	{
		int id = ZONEEFFECTOR_START_ID + 1;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_ZoneEffector));
			table.AddString("Name", "AFD瀑布水面");
			table.AddString("Source", EffectFactory.mZoneSourceStr + "AFD_ShuiMian1");
			table.AddFloat("Duration", -1 * 1);
			table.AddFloat("TriggerTimes", 0);
			table.AddFloat("TriggerTimesPerTarget", -1 * 1);
			table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
			table.AddFloat("TriggerEffectID", (float)(EffectFactory.SO_START_ID + id));
			table.AddFloat("DestroyEffectWhenUnTrigger", 1);
		}
	}
	protected virtual void CreateZoneEffector2()
	{
		int id = ZONEEFFECTOR_START_ID + 2;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_ZoneEffector));
			table.AddString("Name", "AFD室内水面2");
			table.AddString("Source", EffectFactory.mZoneSourceStr + "AFD_ShuiMian2");
			table.AddFloat("Duration", -1 * 1);
			table.AddFloat("TriggerTimes", 0);
			table.AddFloat("TriggerTimesPerTarget", -1 * 1);
			table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
			// id - 1 = 402 - 1 = 401, so this zone reuses CreateZoneEffector1's effect instead of
			// one of its own.
			table.AddFloat("TriggerEffectID", (float)(EffectFactory.SO_START_ID + id - 1));
			table.AddFloat("DestroyEffectWhenUnTrigger", 1);
		}
	}
	protected virtual void CreateZoneEffector3()
	{
		int id = ZONEEFFECTOR_START_ID + 3;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_ZoneEffector));
			table.AddString("Name", "山谷水面");
			table.AddString("Source", EffectFactory.mZoneSourceStr + "SG_ShuiMian");
			table.AddFloat("Duration", -1 * 1);
			table.AddFloat("TriggerTimes", 0);
			table.AddFloat("TriggerTimesPerTarget", -1 * 1);
			table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
			// id - 2 = 403 - 2 = 401, so this zone also uses SO_START_ID + 401.
			table.AddFloat("TriggerEffectID", (float)(EffectFactory.SO_START_ID + id - 2));
			table.AddFloat("DestroyEffectWhenUnTrigger", 1);
		}
	}
	/// <summary>
	/// The only zone effector with DestroyEffectWhenUnTrigger set to 0 rather than 1.
	/// </summary>
	protected virtual void CreateZoneEffector4()
	{
		int id = ZONEEFFECTOR_START_ID + 4;
		CDTable table = AddTable();
		if(table != null)
		{
			table.AddFloat("ID", (float)id);
			table.AddFloat("Type", EnumToFloat(SceneObjectType.SOT_ZoneEffector));
			table.AddString("Name", "sky加速");
			table.AddString("Source", EffectFactory.mZoneSourceStr + "SKY_JiaSu");
			table.AddFloat("Duration", -1 * 1);
			table.AddFloat("TriggerTimes", 0);
			table.AddFloat("TriggerTimesPerTarget", -1 * 1);
			table.AddFloat("TriggerType", EnumToFloat(SceneRunTimeObjectType.SRTOT_Player));
			// id - 2 = 404 - 2 = 402, giving SO_START_ID + 402, the only zone effect other than
			// SO_START_ID + 401.
			table.AddFloat("TriggerEffectID", (float)(EffectFactory.SO_START_ID + id - 2));
			table.AddFloat("DestroyEffectWhenUnTrigger", 0);
		}
	}
	#endregion

	public virtual void Main () {
	
	}
}
