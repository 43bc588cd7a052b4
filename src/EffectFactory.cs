/*
 * Builds a catalogue of effect definitions as nested config-data tables: sounds, scene
 * attachments, billboards, forces and property changes. The constructor creates the dictionaries,
 * sets two scene-path roots and then calls the CreateEffect builders in a fixed order. A builder
 * such as CreateEffectOP1 adds a category start value to its number to get an ID, gets or creates
 * the table keyed "Effect_<ID>" through AddTable, and fills it with a Name, a Duration, an Actors
 * array and usually an Effects array. Effect elements refer to actors by per-effect ID numbers,
 * and enum values are stored as floats through the EnumToFloat overloads.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using CGameEncode;

[Serializable()]
public partial class EffectFactory
{
	
  public Dictionary<string, CDFloat> mCDFloats;
  public Dictionary<string, CDString> mCDStrings;
  public Dictionary<string, CDArray> mCDArrays;
  /// <summary>
  /// The effect catalogue itself: AddTable writes here, keyed "Effect_" followed by the numeric ID,
  /// for example "Effect_1001".
  /// </summary>
  public Dictionary<string, CDTable> mCDTables;
  /// <summary>
  /// Static folder prefixes for the Source strings of scene-effect and billboard actors, for
  /// example mCraftSourceStr + "PuTongJiaSuPenShe/PuTongJiaSuPenShe". They are static and writable,
  /// so changing one before an EffectFactory is constructed changes every Source path that instance
  /// builds from it.
  /// </summary>
  public static string mCraftSourceStr = "Effect/Craft/";
  public static string mPropSourceStr = "Effect/Prop/";
  public static string mPetSourceStr = "Effect/PetAbility/";
  public static string mGemSourceStr = "Effect/Gem/";
  public static string mTaskSourceStr = "Effect/Task/";
  public static string mRaceSourceStr = "Effect/Race/";
  public static string mZoneSourceStr = "Effect/Zone/";
  public static string mPopupTipsSourceStr = "Effect/PopupTips/";
  /// <summary>
  /// Root of the shallow anchor paths under the scene hierarchy. It is set in the constructor
  /// before any builder runs, because builders concatenate it into AnchorNodes entries.
  /// </summary>
  public string mEffectRootStr;
  /// <summary>
  /// Root of the deeper anchor paths below the car body. Builders append wing sub-paths to it, such
  /// as "wingL/Effect 1/car_tail_5".
  /// </summary>
  public string mEffectRootStrDeep;
  /// <summary>
  /// Base ID for the OP builders: CreateEffectOPn uses OP_START_ID + n, so OP1 through OP32 fall in
  /// 1001 to 1032 and stay below AIM_START_ID. Keeping each category's numbers below the next start
  /// value keeps the "Effect_&lt;ID&gt;" keys from colliding.
  /// </summary>
  public static int OP_START_ID = 1000;
  public static int AIM_START_ID = 1100;
  public static int PROP_START_ID = 2000;
  public static int SO_START_ID = 3000;
  public static int POPUP_START_ID = 4000;
  public static int ZO_START_ID = 5000;
  public static int TASK_START_ID = 6000;
  /// <summary>
  /// Offsets from AIM_START_ID: CreateEffectAim2 (being aimed) and CreateEffectAim3 (aim failed).
  /// </summary>
  public static int AIM_TO_AIMED = 1;
  public static int AIM_TARGET_NOT_FOUND = 2;
  /// <summary>
  /// Offsets from OP_START_ID: CreateEffectOP6 (final count-down), OP9 (second lap), OP10 (last lap).
  /// </summary>
  public enum EFffectOp { PLAY_FINISH_COUNT_DOWN = 6, SHOW_LAP_2 = 9, SHOW_LAP_3 = 10 }
	
  /// <summary>
  /// Initialises state in the order the builders need it. The dictionaries must exist before
  /// AddTable runs, and both root strings must be set before any builder that concatenates them.
  /// Because AddTable reuses an existing key, building the same effect twice writes into the same
  /// table instead of creating a new one.
  /// </summary>
  public EffectFactory()
  {
    mCDFloats = new Dictionary<string, CDFloat>();
    mCDStrings = new Dictionary<string, CDString>();
    mCDArrays = new Dictionary<string, CDArray>();
    mCDTables = new Dictionary<string, CDTable>();
    // Both roots end with "/" so builders can append a relative node name directly.
    mEffectRootStr = "Scene Root/ROOT/carbone/MODE/effect/";
    mEffectRootStrDeep = "Scene Root/ROOT/carbone/MODE/carmode/carbody/";
    CreateEffectOP1();
    CreateEffectOP2();
    CreateEffectOP3();
    CreateEffectOP4();
    CreateEffectOP5();
    CreateEffectOP6();
    CreateEffectOP7();
    CreateEffectOP8();
    CreateEffectOP9();
    CreateEffectOP10();
    CreateEffectOP11();
    CreateEffectOP12();
    CreateEffectOP13();
    CreateEffectOP14();
    CreateEffectOP15();
    CreateEffectOP16();
    CreateEffectOP17();
    CreateEffectOP18();
    CreateEffectOP19();
    CreateEffectOP20();
    CreateEffectOP21();
    CreateEffectOP22();
    CreateEffectOP23();
    CreateEffectOP24();
    CreateEffectOP25();
    CreateEffectOP26();
    CreateEffectOP27();
    CreateEffectOP28();
    CreateEffectOP29();
    CreateEffectOP30();
    CreateEffectOP31();
    CreateEffectOP32();
    CreateEffectAim1();
    CreateEffectAim2();
    CreateEffectAim3();
    CreateEffectAim4();
    CreateEffectProp1();
    CreateEffectProp2();
    CreateEffectProp3();
    CreateEffectProp4();
    CreateEffectProp5();
    CreateEffectProp6();
    CreateEffectProp7();
    CreateEffectProp8();
    CreateEffectProp9();
    CreateEffectProp10();
    CreateEffectProp11();
    CreateEffectProp12();
    CreateEffectProp13();
    CreateEffectProp14();
    CreateEffectProp15();
    CreateEffectProp16();
    CreateEffectSO1();
    CreateEffectSO2();
    CreateEffectSO3();
    CreateEffectSO4();
    CreateEffectSO5();
    CreateEffectSO6();
    CreateEffectPopup1();
    CreateEffectZO1();
    CreateEffectZO2();
    CreateEffectZO3();
    CreateEffectZO4();
    CreateEffectZO5();
    CreateEffectZO6();
    CreateEffectZO7();
    CreateEffectZO8();
    CreateEffectZO9();
    CreateEffectZO10();
    CreateEffectZO11();
    CreateEffectZO12();
    CreateEffectZO13();
    CreateEffectZO14();
    CreateEffectZO15();
    CreateEffectZO16();
    CreateEffectZO17();
    CreateEffectZO18();
    CreateEffectZO19();
    CreateEffectTask1();
    CreateComboEffect();
  }

	
  /// <summary>
  /// Returns the table stored under k, creating and registering an empty CDTable if the key is
  /// absent. If an entry exists but its GetCDType is not Table, it returns null, and each builder
  /// then skips all of its field writes.
  /// </summary>
  protected virtual CDTable AddTable(string k)
  {
    CDTable value;
		if (mCDTables.ContainsKey(k))
		{
			// The entry is reused, not replaced, so repeated calls with the same key share one
			// table.
			value = (mCDTables[k]).GetCDType() == ConfigDataType.Table ? ((mCDTables[k]) as CDTable) : ((CDTable)null);
		}
		else
		{
			CDTable v = new CDTable();
			mCDTables.Add(k, v);
			value = v;
		}
    return value as CDTable;
  }

	
  /// <summary>
  /// Stores an enum's integer value as a float, because table fields such as "Type" are written
  /// with AddFloat. For example, an enum member with value 3 is stored as 3f. Integers up to 2^24
  /// in magnitude convert exactly.
  /// </summary>
  protected virtual float EnumToFloat(EffecctActorType e)
  {
    int num = (int)e;
    return (float)num;
  }

	
  protected virtual float EnumToFloat(EffectElementType e)
  {
    int num = (int)e;
    return (float)num;
  }

	
  protected virtual float EnumToFloat(EffectCameraEffectType e)
  {
    int num = (int)e;
    return (float)num;
  }

	
  protected virtual float EnumToFloat(EffectCoordinateType e)
  {
    int num = (int)e;
    return (float)num;
  }

	
  protected virtual float EnumToFloat(EffectMoveTargetType e)
  {
    int num = (int)e;
    return (float)num;
  }

	
  protected virtual float EnumToFloat(SceneRunTimeObjectType e)
  {
    int num = (int)e;
    return (float)num;
  }

	
  protected virtual float EnumToFloat(ECharAnim e)
  {
    int num = (int)e;
    return (float)num;
  }

	
  protected virtual float EnumToFloat(ECraftAnim e)
  {
    int num = (int)e;
    return (float)num;
  }

	
  protected virtual float EnumToFloat(EffectOffsetType e)
  {
    int num = (int)e;
    return (float)num;
  }

	
  protected virtual float EnumToFloat(ZoneEffectAttachType e)
  {
    int num = (int)e;
    return (float)num;
  }

	
  protected virtual float EnumToFloat(EffectConditionType e)
  {
    int num = (int)e;
    return (float)num;
  }

	
  protected virtual float EnumToFloat(PropFactory.PropType e)
  {
    int num = (int)e;
    return (float)num;
  }

	
  /// <summary>
  /// The int overload lets plain numbers go through the same float conversion as the enum
  /// overloads.
  /// </summary>
  protected virtual float EnumToFloat(int e)
  {
    return (float)e;
  }

	
  /// <summary>
  /// Builds effect 1001: a player-craft actor (ID 1) and a scene effect (ID 2), with one element
  /// that attaches clones of actor 2 to ten anchor paths on actor 1.
  /// </summary>
  protected virtual void CreateEffectOP1()
  {
    // checked makes the addition throw OverflowException instead of wrapping if OP_START_ID has
    // been set near int.MaxValue.
    int num = checked(OP_START_ID + 1);
    // op_Addition concatenates the string and the number, so with OP_START_ID = 1000 the key is
    // "Effect_1001".
    CDTable cDTable = AddTable(RuntimeServices.op_Addition("Effect_", num));
		// A null table means AddTable found the key holding a non-table entry, and the whole
		// definition is skipped.
		if (!RuntimeServices.EqualityOperator(cDTable, null))
		{
			cDTable.AddFloat("ID", (float)num);
			cDTable.AddString("Name", "普通加速喷射");
			cDTable.AddFloat("Duration", -1f);
			CDArray cDArray = cDTable.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(cDArray, null))
			{
				CDTable cDTable2 = cDArray.AddTable();
				// Actor IDs are local to this effect; the Effects entries below refer to them
				// through ActorID and AnchorActorID.
				cDTable2.AddFloat("ID", (float)1);
				cDTable2.AddFloat("Type", this.EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				// The craft actor's RunTimeID field gets the name string "RTTI_EATargetID0".
				cDTable2.AddString("RunTimeID", "RTTI_EATargetID0");
				CDTable cDTable3 = cDArray.AddTable();
				cDTable3.AddFloat("ID", (float)2);
				cDTable3.AddFloat("Type", this.EnumToFloat(EffecctActorType.EAT_SceneEffect));
				// Source is the folder prefix plus a "Name/Name" path, giving
				// "Effect/Craft/PuTongJiaSuPenShe/PuTongJiaSuPenShe".
				cDTable3.AddString("Source", RuntimeServices.op_Addition(mCraftSourceStr, "PuTongJiaSuPenShe/PuTongJiaSuPenShe"));
				cDTable3.AddFloat("Hiden", 1f);
			}
			CDArray cDArray2 = cDTable.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(cDArray2, null))
			{
				CDTable cDTable4 = cDArray2.AddTable();
				cDTable4.AddFloat("ID", (float)1);
				cDTable4.AddFloat("StartTime", (float)0);
				cDTable4.AddFloat("Duration", -1f);
				// ET_AttachMultiClone takes a list of AnchorNodes, while ET_Attach elsewhere in
				// this class takes a single AnchorNode string.
				cDTable4.AddFloat("Type", this.EnumToFloat(EffectElementType.ET_AttachMultiClone));
				// Actor 2, the scene effect, is the thing attached; actor 1, the player craft,
				// supplies the anchor nodes.
				cDTable4.AddFloat("ActorID", (float)2);
				cDTable4.AddFloat("AnchorActorID", (float)1);
				CDArray cDArray3 = cDTable4.AddArray("AnchorNodes");
				if (!RuntimeServices.EqualityOperator(cDArray3, null))
				{
					// Each anchor is a root field plus a relative path; for example this one gives
					// "Scene Root/ROOT/carbone/MODE/effect/car_tail_1". The list mixes two shallow
					// paths with eight deep ones.
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStr, "car_tail_1"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStr, "car_tail_2"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingL01/WingL02/wingLF/Effect 3/car_tail_7"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingR01/WingR02/wingRF/Effect 4/car_tail_8"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingL01/WingL02/wingL/Effect 1/car_tail_5"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingR01/WingR02/wingR/Effect 2/car_tail_6"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingL/Effect 1/car_tail_5"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingR/Effect 2/car_tail_6"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingLF/Effect 3/car_tail_7"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingRF/Effect 4/car_tail_8"));
				}
			}
		}
  }

	
  /// <summary>
  /// Builds effect 1002, the most involved definition here. It has three actors and seven elements:
  /// a multi-clone attach, a single attach, a relative physics force, a camera effect, a sound, a
  /// condition and a skeleton animation. All elements start at time 0 and last 1, inside an overall
  /// Duration of 1.1.
  /// </summary>
  protected virtual void CreateEffectOP2()
  {
    int num = checked(OP_START_ID + 2);
    CDTable cDTable = AddTable(RuntimeServices.op_Addition("Effect_", num));
		if (!RuntimeServices.EqualityOperator(cDTable, null))
		{
			cDTable.AddFloat("ID", (float)num);
			cDTable.AddString("Name", "小喷");
			cDTable.AddFloat("Duration", 1.1f);
			CDArray cDArray = cDTable.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(cDArray, null))
			{
				CDTable cDTable2 = cDArray.AddTable();
				cDTable2.AddFloat("ID", (float)1);
				cDTable2.AddFloat("Type", this.EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				cDTable2.AddString("RunTimeID", "RTTI_EATargetID0");
				CDTable cDTable3 = cDArray.AddTable();
				cDTable3.AddFloat("ID", (float)2);
				cDTable3.AddFloat("Type", this.EnumToFloat(EffecctActorType.EAT_SceneEffect));
				cDTable3.AddString("Source", RuntimeServices.op_Addition(mPropSourceStr, "DanQiPenSheRed/DanQiPenSheRed"));
				cDTable3.AddFloat("PrePlay", 1f);
				cDTable3.AddFloat("Hiden", 1f);
				cDTable3.AddFloat("Frozen", 1f);
				// Actor 3 is a second scene effect from the prop folder. Element 2 attaches it to
				// the craft at a single fixed node.
				CDTable cDTable4 = cDArray.AddTable();
				cDTable4.AddFloat("ID", (float)3);
				cDTable4.AddFloat("Type", this.EnumToFloat(EffecctActorType.EAT_SceneEffect));
				cDTable4.AddString("Source", RuntimeServices.op_Addition(mPropSourceStr, "DanQiZhuangFeng/DanQiZhuangFeng"));
				cDTable4.AddFloat("PrePlay", 1f);
			}
			CDArray cDArray2 = cDTable.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(cDArray2, null))
			{
				CDTable cDTable5 = cDArray2.AddTable();
				cDTable5.AddFloat("ID", (float)1);
				cDTable5.AddFloat("StartTime", (float)0);
				cDTable5.AddFloat("Duration", 1f);
				cDTable5.AddFloat("Type", this.EnumToFloat(EffectElementType.ET_AttachMultiClone));
				cDTable5.AddFloat("ActorID", (float)2);
				cDTable5.AddFloat("AnchorActorID", (float)1);
				CDArray cDArray3 = cDTable5.AddArray("AnchorNodes");
				if (!RuntimeServices.EqualityOperator(cDArray3, null))
				{
					// Sixteen anchors in total: four tailpipe nodes under the shallow root and
					// twelve wing paths under the deep root.
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_1"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_2"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_3"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_4"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingL/effect 1/tailpipe_1"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingR/effect 2/tailpipe_2"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingLF/effect 3/tailpipe_3"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingRF/effect 4/tailpipe_4"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingL/Effect 1/tailpipe_5"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingR/Effect 2/tailpipe_6"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingLF/Effect 3/tailpipe_7"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingRF/Effect 4/tailpipe_8"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingL01/WingL02/wingLF/Effect 3/tailpipe_7"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingR01/WingR02/wingRF/Effect 4/tailpipe_8"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingL01/WingL02/wingL/Effect 1/tailpipe_5"));
					cDArray3.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingR01/WingR02/wingR/Effect 2/tailpipe_6"));
				}
				CDTable cDTable6 = cDArray2.AddTable();
				cDTable6.AddFloat("ID", (float)2);
				cDTable6.AddFloat("StartTime", (float)0);
				cDTable6.AddFloat("Duration", 1f);
				cDTable6.AddFloat("Type", this.EnumToFloat(EffectElementType.ET_Attach));
				cDTable6.AddFloat("ActorID", (float)3);
				cDTable6.AddFloat("AnchorActorID", (float)1);
				// Unlike AnchorNodes entries, this path is absolute and is not built from
				// mEffectRootStr or mEffectRootStrDeep.
				cDTable6.AddString("AnchorNode", "Scene Root/ROOT/center");
				CDTable cDTable7 = cDArray2.AddTable();
				cDTable7.AddFloat("ID", (float)3);
				cDTable7.AddFloat("StartTime", (float)0);
				cDTable7.AddFloat("Duration", 1f);
				// The force element has no numeric vector. It gets the name string
				// "RTTI_EEParamVector30" as RunTimeForce and a Relative coordinate type for actor
				// 1.
				cDTable7.AddFloat("Type", this.EnumToFloat(EffectElementType.ET_PhsForce));
				cDTable7.AddFloat("ActorID", (float)1);
				cDTable7.AddFloat("Coordinate", this.EnumToFloat(EffectCoordinateType.ECT_Relative));
				cDTable7.AddString("RunTimeForce", "RTTI_EEParamVector30");
				CDTable cDTable8 = cDArray2.AddTable();
				cDTable8.AddFloat("ID", (float)4);
				cDTable8.AddFloat("StartTime", (float)0);
				cDTable8.AddFloat("Duration", 1f);
				cDTable8.AddFloat("Type", this.EnumToFloat(EffectElementType.ET_CameraEffect));
				cDTable8.AddFloat("ActorID", (float)1);
				cDTable8.AddFloat("CameraEffectType", this.EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));
				CDTable cDTable9 = cDArray2.AddTable();
				cDTable9.AddFloat("ID", (float)5);
				cDTable9.AddFloat("StartTime", (float)0);
				cDTable9.AddFloat("Duration", 1f);
				cDTable9.AddFloat("Type", this.EnumToFloat(EffectElementType.ET_PlaySound));
				// This element names its actor under the key TargetEffectActorID, where the other
				// elements in this builder use ActorID.
				cDTable9.AddFloat("TargetEffectActorID", (float)1);
				cDTable9.AddString("SoundName", "MiniN2o");
				CDTable cDTable10 = cDArray2.AddTable();
				cDTable10.AddFloat("ID", (float)6);
				cDTable10.AddFloat("StartTime", (float)0);
				cDTable10.AddFloat("Duration", 1f);
				// Condition is stored as the plain number 1, and ConditionParam holds
				// ECT_HoldUpKey converted through EnumToFloat.
				cDTable10.AddFloat("Type", this.EnumToFloat(EffectElementType.ET_Condition));
				cDTable10.AddFloat("Condition", (float)1);
				cDTable10.AddFloat("ConditionParam", this.EnumToFloat(EffectConditionType.ECT_HoldUpKey));
				CDTable cDTable11 = cDArray2.AddTable();
				cDTable11.AddFloat("ID", (float)8);
				cDTable11.AddFloat("StartTime", (float)0);
				cDTable11.AddFloat("Duration", 1f);
				// Plays FeiTingSpeedup on the craft's skeleton, with StopSmooth set and a
				// StopSmoothTime of 1.
				cDTable11.AddFloat("Type", this.EnumToFloat(EffectElementType.ET_SkeletonAnim));
				cDTable11.AddFloat("ActorID", (float)1);
				cDTable11.AddFloat("AnimID", this.EnumToFloat(ECraftAnim.FeiTingSpeedup));
				cDTable11.AddFloat("StopSmooth", 1f);
				cDTable11.AddFloat("StopSmoothTime", 1f);
			}
		}
  }

	
  /// <summary>
  /// Builds effect 1003: a single property-change element applied to the target craft
  /// (RTTI_EATargetID0). The property type and two values are all given as RTTI parameter names,
  /// not literal numbers.
  /// </summary>
  protected virtual void CreateEffectOP3()
  {
    int num = checked(OP_START_ID + 3);
    CDTable cDTable = AddTable(RuntimeServices.op_Addition("Effect_", num));
		if (!RuntimeServices.EqualityOperator(cDTable, null))
		{
			cDTable.AddFloat("ID", (float)num);
			cDTable.AddString("Name", "改目标属性");
			cDTable.AddFloat("Duration", 0.5f);
			CDArray cDArray = cDTable.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(cDArray, null))
			{
				CDTable cDTable2 = cDArray.AddTable();
				cDTable2.AddFloat("ID", (float)1);
				cDTable2.AddFloat("Type", this.EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				cDTable2.AddString("RunTimeID", "RTTI_EATargetID0");
			}
			CDArray cDArray2 = cDTable.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(cDArray2, null))
			{
				CDTable cDTable3 = cDArray2.AddTable();
				cDTable3.AddFloat("ID", (float)1);
				cDTable3.AddFloat("StartTime", (float)0);
				cDTable3.AddFloat("Duration", 1f);
				cDTable3.AddFloat("Type", this.EnumToFloat(EffectElementType.ET_Property));
				cDTable3.AddFloat("ActorID", (float)1);
				// Type comes from an int parameter name, the main value from a float parameter
				// name, and the second value from another int parameter name.
				cDTable3.AddString("RunTimePropertyType", "RTTI_EEParamInt0");
				cDTable3.AddString("RunTimePropertyValue", "RTTI_EEParamFloat0");
				cDTable3.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
			}
		}
  }

	
  /// <summary>
  /// Builds effect 1004: a screen billboard that starts hidden and in which three elements run
  /// together. They change a node's texture, make the billboard visible and play its particle
  /// animation.
  /// </summary>
  protected virtual void CreateEffectOP4()
  {
    int num = checked(OP_START_ID + 4);
    CDTable cDTable = AddTable(RuntimeServices.op_Addition("Effect_", num));
		if (!RuntimeServices.EqualityOperator(cDTable, null))
		{
			cDTable.AddFloat("ID", (float)num);
			cDTable.AddString("Name", "获取道具提示");
			cDTable.AddFloat("Duration", 1f);
			CDArray cDArray = cDTable.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(cDArray, null))
			{
				CDTable cDTable2 = cDArray.AddTable();
				cDTable2.AddFloat("ID", (float)1);
				cDTable2.AddFloat("Type", this.EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
				cDTable2.AddString("Source", RuntimeServices.op_Addition(mPropSourceStr, "DaoJuTiShi/DaoJuTiShi"));
				// Created with Hiden 1, so element 2 below, with MakeVisible 1, is what reveals
				// it.
				cDTable2.AddFloat("Hiden", 1f);
				cDTable2.AddFloat("Frozen", (float)0);
			}
			CDArray cDArray2 = cDTable.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(cDArray2, null))
			{
				CDTable cDTable3 = cDArray2.AddTable();
				cDTable3.AddFloat("ID", (float)1);
				cDTable3.AddFloat("StartTime", (float)0);
				cDTable3.AddFloat("Duration", 1f);
				cDTable3.AddFloat("Type", this.EnumToFloat(EffectElementType.ET_ChangeTexture));
				cDTable3.AddFloat("ActorID", (float)1);
				// The node and texture are given as the names "RTTI_Node0" and "RTTI_Texture0",
				// not fixed assets.
				cDTable3.AddString("RunTimeNode", "RTTI_Node0");
				cDTable3.AddString("RunTimeTexture", "RTTI_Texture0");
				CDTable cDTable4 = cDArray2.AddTable();
				cDTable4.AddFloat("ID", (float)2);
				cDTable4.AddFloat("StartTime", (float)0);
				cDTable4.AddFloat("Duration", 1f);
				cDTable4.AddFloat("Type", this.EnumToFloat(EffectElementType.ET_Visible));
				cDTable4.AddFloat("ActorID", (float)1);
				cDTable4.AddFloat("MakeVisible", 1f);
				CDTable cDTable5 = cDArray2.AddTable();
				cDTable5.AddFloat("ID", (float)3);
				cDTable5.AddFloat("StartTime", (float)0);
				cDTable5.AddFloat("Duration", 1f);
				cDTable5.AddFloat("Type", this.EnumToFloat(EffectElementType.ET_ParticleAnim));
				cDTable5.AddFloat("ActorID", (float)1);
			}
		}
  }

	
  /// <summary>
  /// Builds effect 1005. It is identical to CreateEffectOP3 except for RunTimeID: it names
  /// "RTTI_EAExecutorID0" where OP3 names "RTTI_EATargetID0".
  /// </summary>
  protected virtual void CreateEffectOP5()
  {
    int num = checked(OP_START_ID + 5);
    CDTable cDTable = AddTable(RuntimeServices.op_Addition("Effect_", num));
		if (!RuntimeServices.EqualityOperator(cDTable, null))
		{
			cDTable.AddFloat("ID", (float)num);
			cDTable.AddString("Name", "改自己属性");
			cDTable.AddFloat("Duration", 0.5f);
			CDArray cDArray = cDTable.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(cDArray, null))
			{
				CDTable cDTable2 = cDArray.AddTable();
				cDTable2.AddFloat("ID", (float)1);
				cDTable2.AddFloat("Type", this.EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				cDTable2.AddString("RunTimeID", "RTTI_EAExecutorID0");
			}
			CDArray cDArray2 = cDTable.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(cDArray2, null))
			{
				CDTable cDTable3 = cDArray2.AddTable();
				cDTable3.AddFloat("ID", (float)1);
				cDTable3.AddFloat("StartTime", (float)0);
				cDTable3.AddFloat("Duration", 1f);
				cDTable3.AddFloat("Type", this.EnumToFloat(EffectElementType.ET_Property));
				cDTable3.AddFloat("ActorID", (float)1);
				cDTable3.AddString("RunTimePropertyType", "RTTI_EEParamInt0");
				cDTable3.AddString("RunTimePropertyValue", "RTTI_EEParamFloat0");
				cDTable3.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
			}
		}
  }

	
  /// <summary>
  /// Builds effect 1006, the final count-down billboard. It follows the texture-change and
  /// particle-animation pattern of CreateEffectOP4, but its actor has Hiden 0, so it has no Visible
  /// element.
  /// </summary>
  protected virtual void CreateEffectOP6()
  {
    int num = checked(OP_START_ID + 6);
    CDTable cDTable = AddTable(RuntimeServices.op_Addition("Effect_", num));
		if (!RuntimeServices.EqualityOperator(cDTable, null))
		{
			cDTable.AddFloat("ID", (float)num);
			cDTable.AddString("Name", "比赛最后倒计时");
			cDTable.AddFloat("Duration", 1f);
			CDArray cDArray = cDTable.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(cDArray, null))
			{
				CDTable cDTable2 = cDArray.AddTable();
				cDTable2.AddFloat("ID", (float)1);
				cDTable2.AddFloat("Type", this.EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
				// The source is "Effect/Race/0-9/0-9". ChangeTexture then takes its node and
				// texture from the RTTI names below.
				cDTable2.AddString("Source", RuntimeServices.op_Addition(mRaceSourceStr, "0-9/0-9"));
				cDTable2.AddFloat("Hiden", (float)0);
				cDTable2.AddFloat("Frozen", (float)0);
			}
			CDArray cDArray2 = cDTable.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(cDArray2, null))
			{
				CDTable cDTable3 = cDArray2.AddTable();
				cDTable3.AddFloat("ID", (float)1);
				cDTable3.AddFloat("StartTime", (float)0);
				cDTable3.AddFloat("Duration", 1f);
				cDTable3.AddFloat("Type", this.EnumToFloat(EffectElementType.ET_ChangeTexture));
				cDTable3.AddFloat("ActorID", (float)1);
				cDTable3.AddString("RunTimeNode", "RTTI_Node0");
				cDTable3.AddString("RunTimeTexture", "RTTI_Texture0");
				CDTable cDTable4 = cDArray2.AddTable();
				cDTable4.AddFloat("ID", (float)2);
				cDTable4.AddFloat("StartTime", (float)0);
				cDTable4.AddFloat("Duration", 1f);
				cDTable4.AddFloat("Type", this.EnumToFloat(EffectElementType.ET_ParticleAnim));
				cDTable4.AddFloat("ActorID", (float)1);
			}
		}
  }

	
  protected virtual void CreateEffectOP7()
  {
  }
  
  
	
  /// <summary>
  /// Builds effect 1008: one sound element. It has no ActorID, and the Actors array is added but
  /// left empty.
  /// </summary>
  protected virtual void CreateEffectOP8()
  {
    int num = checked(OP_START_ID + 8);
    CDTable cDTable = AddTable(RuntimeServices.op_Addition("Effect_", num));
		if (!RuntimeServices.EqualityOperator(cDTable, null))
		{
			cDTable.AddFloat("ID", (float)num);
			cDTable.AddString("Name", "释放淘气精灵音效");
			cDTable.AddFloat("Duration", 1f);
			CDArray cDArray = cDTable.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(cDArray, null))
			{
			}
			CDArray cDArray2 = cDTable.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(cDArray2, null))
			{
				CDTable cDTable2 = cDArray2.AddTable();
				cDTable2.AddFloat("ID", (float)1);
				cDTable2.AddFloat("StartTime", (float)0);
				cDTable2.AddFloat("Duration", 1f);
				cDTable2.AddFloat("Type", this.EnumToFloat(EffectElementType.ET_PlaySound));
				// PlayAlways is 1 here, while the sound in CreateEffectOP2 instead ties its
				// playback to actor 1 through TargetEffectActorID.
				cDTable2.AddFloat("PlayAlways", 1f);
				cDTable2.AddString("SoundName", "Prop_DaoDanShiFang");
			}
		}
  }

	
  /// <summary>
  /// Builds effect 1009: a single screen-billboard actor from the race folder. No Effects array is
  /// added, so the definition lists no elements.
  /// </summary>
  protected virtual void CreateEffectOP9()
  {
    int num = checked(OP_START_ID + 9);
    CDTable cDTable = AddTable(RuntimeServices.op_Addition("Effect_", num));
		if (!RuntimeServices.EqualityOperator(cDTable, null))
		{
			cDTable.AddFloat("ID", (float)num);
			cDTable.AddString("Name", "第二圈");
			cDTable.AddFloat("Duration", 1f);
			CDArray cDArray = cDTable.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(cDArray, null))
			{
				CDTable cDTable2 = cDArray.AddTable();
				cDTable2.AddFloat("ID", (float)1);
				cDTable2.AddFloat("Type", this.EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
				cDTable2.AddString("Source", RuntimeServices.op_Addition(mRaceSourceStr, "DiErQuan/DiErQuan"));
			}
		}
  }

	
  /// <summary>
  /// Builds effect 1010 on the same pattern as CreateEffectOP9 with a different race billboard
  /// source: one actor and no Effects array.
  /// </summary>
  protected virtual void CreateEffectOP10()
  {
    int num = checked(OP_START_ID + 10);
    CDTable cDTable = AddTable(RuntimeServices.op_Addition("Effect_", num));
		if (!RuntimeServices.EqualityOperator(cDTable, null))
		{
			cDTable.AddFloat("ID", (float)num);
			cDTable.AddString("Name", "最后一圈");
			cDTable.AddFloat("Duration", 1f);
			CDArray cDArray = cDTable.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(cDArray, null))
			{
				CDTable cDTable2 = cDArray.AddTable();
				cDTable2.AddFloat("ID", (float)1);
				cDTable2.AddFloat("Type", this.EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
				cDTable2.AddString("Source", RuntimeServices.op_Addition(mRaceSourceStr, "ZuiHouYiQuan/ZuiHouYiQuan"));
			}
		}
  }

	
  /// <summary>
  /// Builds effect 1011 with an overall Duration of 3. A scene effect is attached at "Scene
  /// Root/ROOT/center" on a runtime object whose type and ID are both given as RTTI names.
  /// </summary>
  protected virtual void CreateEffectOP11()
  {
    int num = checked(OP_START_ID + 11);
    CDTable cDTable = AddTable(RuntimeServices.op_Addition("Effect_", num));
		if (!RuntimeServices.EqualityOperator(cDTable, null))
		{
			cDTable.AddFloat("ID", (float)num);
			cDTable.AddString("Name", "盾牌特效");
			cDTable.AddFloat("Duration", 3f);
			CDArray cDArray = cDTable.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(cDArray, null))
			{
				CDTable cDTable2 = cDArray.AddTable();
				cDTable2.AddFloat("ID", (float)1);
				// EAT_RunTimeObject needs both RunTimeType and RunTimeID, where the player-craft
				// actors in the other builders set only RunTimeID.
				cDTable2.AddFloat("Type", this.EnumToFloat(EffecctActorType.EAT_RunTimeObject));
				cDTable2.AddString("RunTimeType", "RTTI_EATargetType0");
				cDTable2.AddString("RunTimeID", "RTTI_EATargetID0");
				CDTable cDTable3 = cDArray.AddTable();
				cDTable3.AddFloat("ID", (float)2);
				cDTable3.AddFloat("Type", this.EnumToFloat(EffecctActorType.EAT_SceneEffect));
				cDTable3.AddString("Source", RuntimeServices.op_Addition(mPropSourceStr, "DunPai/DunPai"));
				cDTable3.AddFloat("Hiden", (float)0);
				cDTable3.AddFloat("Frozen", (float)0);
			}
			CDArray cDArray2 = cDTable.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(cDArray2, null))
			{
				CDTable cDTable4 = cDArray2.AddTable();
				cDTable4.AddFloat("ID", (float)1);
				cDTable4.AddFloat("StartTime", (float)0);
				cDTable4.AddFloat("Duration", 1f);
				cDTable4.AddFloat("Type", this.EnumToFloat(EffectElementType.ET_Attach));
				cDTable4.AddFloat("ActorID", (float)2);
				// AttachByOffsetZero is set to 1 here and in no other attach element in this
				// class.
				cDTable4.AddFloat("AttachByOffsetZero", 1f);
				cDTable4.AddFloat("AnchorActorID", (float)1);
				cDTable4.AddString("AnchorNode", "Scene Root/ROOT/center");
				// Listeners holds the single number 1, the same value as the anchor actor's ID in
				// this effect.
				CDArray cDArray3 = cDTable4.AddArray("Listeners");
				if (!RuntimeServices.EqualityOperator(cDArray3, null))
				{
					cDArray3.AddFloat(1);
				}
			}
		}
  }
}
