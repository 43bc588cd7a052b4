/*
 * Registers effect definitions by writing each one into a new named table whose key is "Effect_"
 * followed by a numeric ID built from a base constant plus an offset. Every method follows the
 * same shape: a header (ID, Name, Duration), an "Actors" array of participants, and an "Effects"
 * array of timed elements that refer to those actors by their local ID. Actors are the player
 * craft, runtime objects bound through "RTTI_..." strings, or scene effects loaded from a path.
 * Enum values pass through EnumToFloat because every numeric field is written with AddFloat. Each
 * AddTable or AddArray result is null-checked, and a null result skips everything nested under it
 * without reporting.
 */
using UnityEngine;

// all prop effect & prop giver effect logic

public partial class EffectFactory
{
	
	/// <summary>
	/// Builds effect PROP_START_ID + 15: three actors and seven timed elements, each starting at 0
	/// with Duration 1, inside a header Duration of 3.
	/// </summary>
	protected virtual void CreateEffectProp15()
	{
		// The key is plain concatenation: if PROP_START_ID were 100, ID would be 115 and the table
		// key "Effect_115". The same ID is also stored inside the table as a float.
		int ID = PROP_START_ID + 15;
		var Table = AddTable( "Effect_"+ID);
		// When AddTable returns null, the method writes nothing at all and returns normally.
		if(Table != null)
		{
			Table.AddFloat("ID",ID);
			Table.AddString("Name","氮气加速(金)");
			Table.AddFloat("Duration",3);
			// Actor IDs 1 to 3 are local to this table. The Effects array below points at them
			// through ActorID and AnchorActorID, so renumbering an actor means updating every
			// element that names it.
			var ActorArray = Table.AddArray("Actors");
			if(ActorArray != null)
			{
				var ActorTable1 = ActorArray.AddTable();
				ActorTable1.AddFloat("ID",1);
					// Actor 1 is not fixed here: the runtime supplies the craft through the
					// "RTTI_EATargetID0" binding string.
					ActorTable1.AddFloat("Type",EnumToFloat((int)EffecctActorType.EAT_PlayerCraft));
					ActorTable1.AddString("RunTimeID","RTTI_EATargetID0");
				var ActorTable2 = ActorArray.AddTable();
				ActorTable2.AddFloat("ID",2);
					ActorTable2.AddFloat("Type",EnumToFloat((int)EffecctActorType.EAT_SceneEffect));
					// The asset path is mPropSourceStr plus a folder and a file of the same name.
					// Actor 3 below follows the same pattern.
					ActorTable2.AddString("Source",mPropSourceStr+"DanQiPenSheGold/DanQiPenSheGold");
					// Actor 2 sets PrePlay, Hiden and Frozen to 1. Actor 3 sets only PrePlay and
					// leaves the other two keys out.
					ActorTable2.AddFloat("PrePlay",1);
					ActorTable2.AddFloat("Hiden",1);
					ActorTable2.AddFloat("Frozen",1);
				var ActorTable3 = ActorArray.AddTable();
				ActorTable3.AddFloat("ID",3);
					ActorTable3.AddFloat("Type",EnumToFloat((int)EffecctActorType.EAT_SceneEffect));
					ActorTable3.AddString("Source",mPropSourceStr+"DanQiZhuangFeng/DanQiZhuangFeng");
					ActorTable3.AddFloat("PrePlay",1);
			}
			var EffectArray = Table.AddArray("Effects");
			if(EffectArray != null)
			{
				var EffectTable1 = EffectArray.AddTable();
				EffectTable1.AddFloat("ID", 1);
				EffectTable1.AddFloat("StartTime", 0);
				EffectTable1.AddFloat("Duration", 1);
				// ET_AttachMultiClone attaches actor 2 to actor 1 at every path listed under
				// "AnchorNodes", not at a single "AnchorNode" string as the ET_Attach elements do.
				EffectTable1.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_AttachMultiClone));
				EffectTable1.AddFloat("ActorID", 2);
				EffectTable1.AddFloat("AnchorActorID", 1);
					var AnchorTable1 = EffectTable1.AddArray("AnchorNodes");
					if(AnchorTable1 != null)
					{
						// The first four paths use the mEffectRootStr prefix; all later ones use
						// mEffectRootStrDeep. Paths are stored verbatim, so the letter case in
						// "effect 1" versus "Effect 1" is kept exactly as written.
						AnchorTable1.AddString(mEffectRootStr + "tailpipe_1");
						AnchorTable1.AddString(mEffectRootStr + "tailpipe_2");
						AnchorTable1.AddString(mEffectRootStr + "tailpipe_3");
						AnchorTable1.AddString(mEffectRootStr + "tailpipe_4");
					
						AnchorTable1.AddString(mEffectRootStrDeep + "wingL/effect 1/tailpipe_1");
						AnchorTable1.AddString(mEffectRootStrDeep + "wingR/effect 2/tailpipe_2");
						AnchorTable1.AddString(mEffectRootStrDeep + "wingLF/effect 3/tailpipe_3");
						AnchorTable1.AddString(mEffectRootStrDeep + "wingRF/effect 4/tailpipe_4");
					
						AnchorTable1.AddString(mEffectRootStrDeep + "wingL/Effect 1/tailpipe_5");
						AnchorTable1.AddString(mEffectRootStrDeep + "wingR/Effect 2/tailpipe_6");
						AnchorTable1.AddString(mEffectRootStrDeep + "wingLF/Effect 3/tailpipe_7");
						AnchorTable1.AddString(mEffectRootStrDeep + "wingRF/Effect 4/tailpipe_8");
						
						// These four repeat tailpipe_5 to tailpipe_8 under two extra parent
						// levels. Their order is 7, 8, 5, 6, not the 5, 6, 7, 8 order of the group
						// above.
						AnchorTable1.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingLF/Effect 3/tailpipe_7");
						AnchorTable1.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingRF/Effect 4/tailpipe_8");
						AnchorTable1.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingL/Effect 1/tailpipe_5");
						AnchorTable1.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingR/Effect 2/tailpipe_6");
					}
				
				var EffectTable2 = EffectArray.AddTable();
				EffectTable2.AddFloat("ID", 2);
				EffectTable2.AddFloat("StartTime", 0);
				EffectTable2.AddFloat("Duration", 1);
				EffectTable2.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Attach));
				EffectTable2.AddFloat("ActorID", 3);
				EffectTable2.AddFloat("AnchorActorID", 1);
				EffectTable2.AddString("AnchorNode", "Scene Root/ROOT/center");
					// The Listeners array holds the float 1. The AddFloat call sits inside the
					// null check without braces, so only that single statement is guarded.
					var AttachListeners = EffectTable2.AddArray("Listeners");
					if(AttachListeners != null)
						AttachListeners.AddFloat(1);
						
				var EffectTable3 = EffectArray.AddTable();
				EffectTable3.AddFloat("ID", 3);
				EffectTable3.AddFloat("StartTime", 0);
				EffectTable3.AddFloat("Duration", 1);
				// A physics force applied to actor 1. Coordinate is ECT_Relative, and the force
				// vector itself comes at run time from "RTTI_EEParamVector30", not from a literal
				// here.
				EffectTable3.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_PhsForce));
				EffectTable3.AddFloat("ActorID", 1);
					EffectTable3.AddFloat("Coordinate", EnumToFloat((int)EffectCoordinateType.ECT_Relative));
					EffectTable3.AddString("RunTimeForce","RTTI_EEParamVector30");
				
				var EffectTable4 = EffectArray.AddTable();
				EffectTable4.AddFloat("ID", 4);
				EffectTable4.AddFloat("StartTime", 0);
				EffectTable4.AddFloat("Duration", 1);
				EffectTable4.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_CameraEffect));
				EffectTable4.AddFloat("ActorID", 1);
					EffectTable4.AddFloat("CameraEffectType", EnumToFloat((int)EffectCameraEffectType.ECET_SpeedUp));
					
				// Element IDs jump from 4 to 6 and then to 8 and 9. The IDs are labels written
				// into each entry, not positions in the array.
				var EffectTable6 = EffectArray.AddTable();
				EffectTable6.AddFloat("ID", 6);
				EffectTable6.AddFloat("StartTime", 0);
				EffectTable6.AddFloat("Duration", 1);
				// The condition element has no ActorID. It stores Condition 1 plus the
				// ECT_HoldUpKey enum as its parameter.
				EffectTable6.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Condition));
				EffectTable6.AddFloat("Condition", 1);
				EffectTable6.AddFloat("ConditionParam", EnumToFloat((int)EffectConditionType.ECT_HoldUpKey));
					
				var EffectTable8 = EffectArray.AddTable();
				EffectTable8.AddFloat("ID", 8);
				EffectTable8.AddFloat("StartTime", 0);
				EffectTable8.AddFloat("Duration", 1);
				EffectTable8.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_SkeletonAnim));
				EffectTable8.AddFloat("ActorID", 1);
					EffectTable8.AddFloat("AnimID", EnumToFloat((int)ECraftAnim.FeiTingSpeedup));
					// StopSmooth is a flag set to 1, and StopSmoothTime is 1; both are written as
					// float literals.
					EffectTable8.AddFloat("StopSmooth",1f);
					EffectTable8.AddFloat("StopSmoothTime",1f);
					
				var EffectTable9 = EffectArray.AddTable();
				EffectTable9.AddFloat("ID", 9);
				EffectTable9.AddFloat("StartTime", 0);
				EffectTable9.AddFloat("Duration", 1);
				// Element 9 attaches actor 3 at the same anchor as element 2. Instead of a
				// Listeners array, it carries a runtime-bound "RunTimeSource" string.
				EffectTable9.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Attach));
				EffectTable9.AddFloat("ActorID", 3);
				EffectTable9.AddFloat("AnchorActorID", 1);
				EffectTable9.AddString("AnchorNode", "Scene Root/ROOT/center");
				EffectTable9.AddString("RunTimeSource", "RTTI_Source0");
			}
		}
	}
	
	/// <summary>
	/// Builds effect PROP_START_ID + 16 over a header Duration of 4. Actor 3 is moved from the
	/// executor craft toward a runtime target. At StartTime 0.875, a group of elements fires on the
	/// target together: attach, freeze, slow-down, animation, trigger, sound, property and camera.
	/// </summary>
	protected virtual void CreateEffectProp16()
	{
		int ID = PROP_START_ID + 16;
		var Table = AddTable( "Effect_"+ID);
		if(Table != null)
		{
			Table.AddFloat("ID",ID);
			Table.AddString("Name","AI飞弹");
			Table.AddFloat("Duration",4);
			var ActorArray = Table.AddArray("Actors");
			if(ActorArray != null)
			{
				var ActorTable1 = ActorArray.AddTable();
				ActorTable1.AddFloat("ID",1);
					ActorTable1.AddFloat("Type",EnumToFloat((int)EffecctActorType.EAT_PlayerCraft));
					// Actor 1 binds to the executor ("RTTI_EAExecutorID0"). Actor 2 binds to the
					// target through both a runtime type and a runtime ID.
					ActorTable1.AddString("RunTimeID","RTTI_EAExecutorID0");
				var ActorTable2 = ActorArray.AddTable();
				ActorTable2.AddFloat("ID",2);
					ActorTable2.AddFloat("Type",EnumToFloat((int)EffecctActorType.EAT_RunTimeObject));
					ActorTable2.AddString("RunTimeType","RTTI_EATargetType0");
					ActorTable2.AddString("RunTimeID","RTTI_EATargetID0");
				var ActorTable3 = ActorArray.AddTable();
				ActorTable3.AddFloat("ID",3);
					ActorTable3.AddFloat("Type",EnumToFloat((int)EffecctActorType.EAT_SceneEffect));
					ActorTable3.AddString("Source",mPropSourceStr+"FeiDan/FeiDan");
					// Actors 3 and 4 both start with Hiden 1 and Frozen 1, and neither sets
					// PrePlay.
					ActorTable3.AddFloat("Hiden",1);
					ActorTable3.AddFloat("Frozen",1);
				var ActorTable4 = ActorArray.AddTable();
				ActorTable4.AddFloat("ID",4);
					ActorTable4.AddFloat("Type",EnumToFloat((int)EffecctActorType.EAT_SceneEffect));
					ActorTable4.AddString("Source",mPropSourceStr+"FeiDanBaoZha/FeiDanBaoZha");
					ActorTable4.AddFloat("Hiden",1);
					ActorTable4.AddFloat("Frozen",1);
			}
			var EffectArray = Table.AddArray("Effects");
			if(EffectArray != null)
			{
				var EffectTable1 = EffectArray.AddTable();
				EffectTable1.AddFloat("ID", 1);
				EffectTable1.AddFloat("StartTime", 0);
				// With StartTime 0 and Duration 0, this move of actor 3 to actor 1's "Scene
				// Root/emitter" node is a zero-length step at the very start of the timeline.
				EffectTable1.AddFloat("Duration", 0);
				EffectTable1.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_MoveSelf));
				EffectTable1.AddFloat("ActorID", 3);
				EffectTable1.AddFloat("MoveTargetType", EnumToFloat((int)EffectMoveTargetType.EMTT_ToActor));
				EffectTable1.AddFloat("MoveTargetActorID", 1);
				EffectTable1.AddString("MoveTargetActorNode", "Scene Root/emitter");
				
				
				var EffectTable2 = EffectArray.AddTable();
				EffectTable2.AddFloat("ID", 2);
				// This move starts at 0.25 and runs for 0.875, so it ends at 0.25 + 0.875 = 1.125.
				// That is after the impact elements, which span 0.875 to 0.875 + 0.125 = 1.0.
				EffectTable2.AddFloat("StartTime", 0.25f);
				EffectTable2.AddFloat("Duration", 0.875f);
				EffectTable2.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_MoveSelf));
				EffectTable2.AddFloat("ActorID", 3);
				EffectTable2.AddFloat("MoveTargetType", EnumToFloat((int)EffectMoveTargetType.EMTT_ToActor));
				EffectTable2.AddFloat("MoveTargetActorID", 2);
				EffectTable2.AddString("MoveTargetActorNode", "Scene Root/ROOT/center");
				
				var EffectTable22 = EffectArray.AddTable();
				EffectTable22.AddFloat("ID", 22);
				EffectTable22.AddFloat("StartTime", 0.875f);
				EffectTable22.AddFloat("Duration", 0.125f);
				EffectTable22.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Attach));
				EffectTable22.AddFloat("ActorID", 3);
				// Element 22 attaches actor 3 but gives no AnchorActorID or AnchorNode. Its
				// Listeners array holds 1 and 2.
				var EffectTable22_Listener = EffectTable22.AddArray("Listeners");
				if(EffectTable22_Listener != null)
				{
					EffectTable22_Listener.AddFloat(1);
					EffectTable22_Listener.AddFloat(2);
				}
				
				
				var EffectTable5 = EffectArray.AddTable();
				EffectTable5.AddFloat("ID", 5);
				EffectTable5.AddFloat("StartTime", 0.875f);
				// Duration here is 0.124, so this element ends at 0.875 + 0.124 = 0.999 rather
				// than 1.0. Element 12 uses the same value.
				EffectTable5.AddFloat("Duration", 0.124f);
				EffectTable5.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Attach));
				EffectTable5.AddFloat("ActorID", 4);
				EffectTable5.AddFloat("AnchorActorID", 2);
				// AttachByOffsetZero is set to 1 for the attach of actor 4 to actor 2 at the deep
				// "BaoZha" node path.
				EffectTable5.AddFloat("AttachByOffsetZero", 1);
				EffectTable5.AddString("AnchorNode", "Scene Root/ROOT/carbone/MODE/effect/BaoZha");
				var EffectTable5_Listener = EffectTable5.AddArray("Listeners");
				if(EffectTable5_Listener != null)
				{
					EffectTable5_Listener.AddFloat(1);
					EffectTable5_Listener.AddFloat(2);
				}
				
				var EffectTable7 = EffectArray.AddTable();
				EffectTable7.AddFloat("ID", 7);
				EffectTable7.AddFloat("StartTime", 0.875f);
				EffectTable7.AddFloat("Duration", 0.125f);
				EffectTable7.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_PhsFreeze));
				EffectTable7.AddFloat("ActorID", 2);
				// Freeze, slow-down and animation all target actor 2 over the same 0.875 to 1.0
				// window, and each sets IsKeyEffect 1.
				EffectTable7.AddFloat("FreezeType", 1);
				EffectTable7.AddFloat("IsKeyEffect", 1);
				
				
				var EffectTable71 = EffectArray.AddTable();
				EffectTable71.AddFloat("ID", 71);
				EffectTable71.AddFloat("StartTime", 0.875f);
				EffectTable71.AddFloat("Duration", 0.125f);
				EffectTable71.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_PhsSlowDown));
				EffectTable71.AddFloat("ActorID", 2);
				// TargetSpeed 70 is written as a literal. The units are whatever the
				// ET_PhsSlowDown consumer expects.
				EffectTable71.AddFloat("TargetSpeed", 70);
				EffectTable71.AddFloat("IsKeyEffect", 1);
				
				
				var EffectTable8 = EffectArray.AddTable();
				EffectTable8.AddFloat("ID", 8);
				EffectTable8.AddFloat("StartTime", 0.875f);
				EffectTable8.AddFloat("Duration", 0.125f);
				EffectTable8.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_SkeletonAnim));
				EffectTable8.AddFloat("ActorID", 2);
				EffectTable8.AddFloat("IsKeyEffect", 1);
					EffectTable8.AddFloat("AnimID", EnumToFloat((int)ECraftAnim.FeiTingZhaFei));
					EffectTable8.AddFloat("Rewind",1f);
					
				var EffectTable9 = EffectArray.AddTable();
				EffectTable9.AddFloat("ID", 9);
				EffectTable9.AddFloat("StartTime", 0.875f);
				EffectTable9.AddFloat("Duration", 0.125f);
				EffectTable9.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Trigger));
				EffectTable9.AddFloat("ActorID", 2);
					// The trigger element on actor 2 carries TriggerID 1.
					EffectTable9.AddFloat("TriggerID", 1);
				
				
				
				var EffectTable12 = EffectArray.AddTable();
				EffectTable12.AddFloat("ID", 12);
				EffectTable12.AddFloat("StartTime", 0.875f);
				EffectTable12.AddFloat("Duration", 0.124f);
				// The sound element has no ActorID. It names executor 1, target 2 and the sound
				// source actor 4 separately, and gives a distance range of 5 to 30.
				EffectTable12.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_PlaySound));
				EffectTable12.AddFloat("ExecutorEffectActorID", 1);
				EffectTable12.AddFloat("TargetEffectActorID", 2);
				EffectTable12.AddFloat("SoundEffectActorID", 4);
				EffectTable12.AddFloat("MinDistance", 5);
				EffectTable12.AddFloat("MaxDistance", 30);
				EffectTable12.AddString("SoundName", "Prop_BaoZha");

				
				// 替换属性的地方
				
				var EffectTable13 = EffectArray.AddTable();
				EffectTable13.AddFloat("ID", 13);
				EffectTable13.AddFloat("StartTime", 0.875f);
				EffectTable13.AddFloat("Duration", 0.125f);
				EffectTable13.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Property));
				EffectTable13.AddFloat("ActorID", 2);
				// PropertyType and PropertyValue are bare numbers (4 and 2), not enum conversions.
				// RunTimePropertyValue1 adds a value bound at run time.
				EffectTable13.AddFloat("PropertyType", 4);
				EffectTable13.AddFloat("PropertyValue", 2);
				EffectTable13.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
				EffectTable13.AddFloat("IsKeyEffect", 1);
				
				var EffectTable14 = EffectArray.AddTable();
				EffectTable14.AddFloat("ID", 14);
				EffectTable14.AddFloat("StartTime", 0.875f);
				EffectTable14.AddFloat("Duration", 0.125f);
				EffectTable14.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Property));
				EffectTable14.AddFloat("ActorID", 2);
				EffectTable14.AddFloat("PropertyType", 5);
					// For PropertyType 5, the value is a PropFactory.PropType enum converted to
					// float. Element 16 below uses the same type with a different enum member.
					EffectTable14.AddFloat("PropertyValue", EnumToFloat((int)PropFactory.PropType.N2O));
				EffectTable14.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
				EffectTable14.AddFloat("IsKeyEffect", 1);
				
				var EffectTable15 = EffectArray.AddTable();
				EffectTable15.AddFloat("ID", 15);
				EffectTable15.AddFloat("StartTime", 0.875f);
				EffectTable15.AddFloat("Duration", 0.125f);
				EffectTable15.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_CameraAnimation));
				EffectTable15.AddFloat("ActorID", 2);
					EffectTable15.AddString("Camera",mPropSourceStr+"JingTou/JingTou");
					EffectTable15.AddString("Animation","JingTouZhenDong");
					EffectTable15.AddFloat("IsKeyEffect",1f);
				
				var EffectTable16 = EffectArray.AddTable();
				EffectTable16.AddFloat("ID", 16);
				EffectTable16.AddFloat("StartTime", 0.875f);
				EffectTable16.AddFloat("Duration", 0.125f);
				EffectTable16.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Property));
				EffectTable16.AddFloat("ActorID", 2);
				EffectTable16.AddFloat("PropertyType", 5);
					// Element 16 sets no IsKeyEffect and no RunTimePropertyValue1, unlike elements
					// 13 and 14.
					EffectTable16.AddFloat("PropertyValue", EnumToFloat((int)PropFactory.PropType.HuDun));
				
				var EffectTable1n = EffectArray.AddTable();
				EffectTable1n.AddFloat("ID", 1);
				EffectTable1n.AddFloat("StartTime", 0);
				EffectTable1n.AddFloat("Duration", 1);
				EffectTable1n.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Property));
				EffectTable1n.AddFloat("ActorID", 2);
				// This element spans 0 to 1, outside the 0.875 impact group. It sets PropertyType
				// 7 to 1 and records NeedToRecover 1 with RecoverValue 0.
				EffectTable1n.AddFloat("PropertyType", 7);
					EffectTable1n.AddFloat("PropertyValue", 1);
					EffectTable1n.AddFloat("NeedToRecover", 1);
					EffectTable1n.AddFloat("RecoverValue", 0);
			
			}
		}
	}
	
	
	
	////////////////////////////////////////////////////////////////////////
	// 场景特效
	
	
	
	////////////////////////////////////////////////////////////
	
	protected virtual void CreateEffectSO1()
	{
		// Get Prop
		int ID = SO_START_ID + SceneObjectFactory.PROPGIVER_START_ID + 0;
		// The ID is the sum of SO_START_ID, SceneObjectFactory.PROPGIVER_START_ID and offset 0.
		// The key then follows the same "Effect_" + ID rule as the prop effects.
		var Table = AddTable( "Effect_"+ID);
		if(Table != null)
		{
			Table.AddFloat("ID",ID);
			Table.AddString("Name","获取道具");
			Table.AddFloat("Duration", 1);	
			var ActorArray = Table.AddArray("Actors");
			if(ActorArray != null)
			{
				var ActorTable1 = ActorArray.AddTable();
				ActorTable1.AddFloat("ID",1);
					ActorTable1.AddFloat("Type",EnumToFloat((int)EffecctActorType.EAT_PlayerCraft));
					// Actor 1 is a player craft bound to the runtime target ID, as in prop 15,
					// rather than a generic runtime object.
					ActorTable1.AddString("RunTimeID","RTTI_EATargetID0");
				var ActorTable2 = ActorArray.AddTable();
				ActorTable2.AddFloat("ID",2);
					ActorTable2.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_SceneEffect));
					ActorTable2.AddString("Source",mPropSourceStr + "DaoJuLiHua/DaoJuLiHua");
					// Here Hiden and Frozen are written explicitly as 0 instead of being left out.
					ActorTable2.AddFloat("Hiden",0);
					ActorTable2.AddFloat("Frozen",0);
			}
			
			var EffectArray = Table.AddArray("Effects");
			if(EffectArray != null)
			{
				var EffectTable1 = EffectArray.AddTable();
				EffectTable1.AddFloat("ID", 1);
				EffectTable1.AddFloat("StartTime", 0);
				EffectTable1.AddFloat("Duration", 1);
				EffectTable1.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Attach));
				EffectTable1.AddFloat("ActorID", 2);
				EffectTable1.AddFloat("AnchorActorID", 1);
				// Actor 2 is attached to the craft's center node for the whole 1-unit span, with a
				// Listeners entry of 1.
				EffectTable1.AddString("AnchorNode", "Scene Root/ROOT/center");
					var Listeners1 = EffectTable1.AddArray("Listeners");
					if(Listeners1 != null)
						Listeners1.AddFloat(1);
				
				var EffectTable2 = EffectArray.AddTable();
				EffectTable2.AddFloat("ID", 2);
				EffectTable2.AddFloat("StartTime", 0);
				EffectTable2.AddFloat("Duration", 1);
				EffectTable2.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Property));
				EffectTable2.AddFloat("ActorID", 1);
					// Every part of this property change is runtime-bound: the type comes from
					// "RTTI_EEParamInt0", the value from "RTTI_EEParamFloat0", and the extra value
					// from "RTTI_EEParamInt1". No literal PropertyType is written.
					EffectTable2.AddString("RunTimePropertyType", "RTTI_EEParamInt0");
					EffectTable2.AddString("RunTimePropertyValue", "RTTI_EEParamFloat0");
					EffectTable2.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
			}
		}
	}
	
	////////////////////////////////////////////////////////////
	// 冰冻效果
	protected virtual void CreateEffectSO2()
	{
		// The ID uses PROPEFFECTOR_START_ID with offset 2, and CreateEffectSO3 uses offset 3 on
		// the same base.
		int ID = SO_START_ID + SceneObjectFactory.PROPEFFECTOR_START_ID + 2;
		var Table = AddTable("Effect_" + ID);
		if (Table != null)
		{
			Table.AddFloat("ID", ID);
			Table.AddString("Name", "小精灵激活");
			Table.AddFloat("Duration", 2);
			var ActorArray = Table.AddArray("Actors");
			if (ActorArray != null)
			{
				var ActorTable1 = ActorArray.AddTable();
				ActorTable1.AddFloat("ID", 1);
				// Actor 1 is the runtime target object. Actor 3 is the runtime creator, bound
				// through "RTTI_EACreatorType0" and "RTTI_EACreatorID0".
				ActorTable1.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_RunTimeObject));
				ActorTable1.AddString("RunTimeType", "RTTI_EATargetType0");
				ActorTable1.AddString("RunTimeID", "RTTI_EATargetID0");
				var ActorTable2 = ActorArray.AddTable();
				ActorTable2.AddFloat("ID", 2);
				ActorTable2.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_SceneEffect));
				// The scene effect sets only Source: no Hiden, Frozen or PrePlay keys are written.
				ActorTable2.AddString("Source", mPropSourceStr + "XiaoJingLingActive/XiaoJingLingActive");
				var ActorTable3 = ActorArray.AddTable();
				ActorTable3.AddFloat("ID", 3);
				ActorTable3.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_RunTimeObject));
				ActorTable3.AddString("RunTimeType", "RTTI_EACreatorType0");
				ActorTable3.AddString("RunTimeID", "RTTI_EACreatorID0");
			}

			var EffectArray = Table.AddArray("Effects");
			if (EffectArray != null)
			{
				var EffectTable1 = EffectArray.AddTable();
				EffectTable1.AddFloat("ID", 1);
				EffectTable1.AddFloat("StartTime", 0);
				EffectTable1.AddFloat("Duration", 1);
				EffectTable1.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Attach));
				EffectTable1.AddFloat("ActorID", 2);
				EffectTable1.AddFloat("AnchorActorID", 1);
				EffectTable1.AddString("AnchorNode", "Scene Root/ROOT/center");
				var Listeners1 = EffectTable1.AddArray("Listeners");
				if (Listeners1 != null)
					Listeners1.AddFloat(1);

				var EffectTable2 = EffectArray.AddTable();
				EffectTable2.AddFloat("ID", 2);
				EffectTable2.AddFloat("StartTime", 0);
				EffectTable2.AddFloat("Duration", 1);
				EffectTable2.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_SkeletonAnim));
				EffectTable2.AddFloat("ActorID", 1);
				EffectTable2.AddFloat("IsKeyEffect", 1);
				EffectTable2.AddFloat("AnimID", EnumToFloat((int)ECraftAnim.FeiTingZhen));
				// Rewind is a flag set to 1 for the FeiTingZhen animation on the target.
				EffectTable2.AddFloat("Rewind", 1f);

				var EffectTable4 = EffectArray.AddTable();
				EffectTable4.AddFloat("ID", 4);
				EffectTable4.AddFloat("StartTime", 0);
				EffectTable4.AddFloat("Duration", 1);
				EffectTable4.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_PhsFreeze));
				EffectTable4.AddFloat("ActorID", 1);
				// FreezeType 1 matches the value used for the freeze in prop 16.
				EffectTable4.AddFloat("FreezeType", 1);
				EffectTable4.AddFloat("IsKeyEffect", 1);


				var EffectTable100 = EffectArray.AddTable();
				EffectTable100.AddFloat("ID", 100);
				// This starts at 0.01 and runs 0.99, so it ends at 1.0, the same end as the other
				// elements. PropExecutor 3 points at the creator actor. PropertyValueExtra is 6
				// here and 10 in CreateEffectSO3.
				EffectTable100.AddFloat("StartTime", 0.01f);
				EffectTable100.AddFloat("Duration", 0.99f);
				EffectTable100.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Property));
				EffectTable100.AddFloat("ActorID", 1);
				EffectTable100.AddFloat("PropertyType", 2);
				EffectTable100.AddFloat("PropertyValue", 0);
				EffectTable100.AddFloat("PropertyValueExtra", 6);
				EffectTable100.AddFloat("PropExecutor", 3);
				EffectTable100.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
			}
		}
	}
	
	////////////////////////////////////////////////////////////
	// 大旋风效果
	protected virtual void CreateEffectSO3()
	{
		// Same actor layout as CreateEffectSO2, but with the XiaoXuanFeng source, the
		// FeiTingChuiQi animation and a different extra value.
		int ID = SO_START_ID + SceneObjectFactory.PROPEFFECTOR_START_ID + 3;
		var Table = AddTable("Effect_" + ID);
		if (Table != null)
		{
			Table.AddFloat("ID", ID);
			Table.AddString("Name", "大旋风");
			Table.AddFloat("Duration", 2);
			var ActorArray = Table.AddArray("Actors");
			if (ActorArray != null)
			{
				var ActorTable1 = ActorArray.AddTable();
				ActorTable1.AddFloat("ID", 1);
				ActorTable1.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_RunTimeObject));
				ActorTable1.AddString("RunTimeType", "RTTI_EATargetType0");
				ActorTable1.AddString("RunTimeID", "RTTI_EATargetID0");
				var ActorTable2 = ActorArray.AddTable();
				ActorTable2.AddFloat("ID", 2);
				ActorTable2.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_SceneEffect));
				ActorTable2.AddString("Source", mPropSourceStr + "XiaoXuanFeng/XiaoXuanFeng");
				var ActorTable3 = ActorArray.AddTable();
				ActorTable3.AddFloat("ID", 3);
				ActorTable3.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_RunTimeObject));
				ActorTable3.AddString("RunTimeType", "RTTI_EACreatorType0");
				ActorTable3.AddString("RunTimeID", "RTTI_EACreatorID0");
			}

			var EffectArray = Table.AddArray("Effects");
			if (EffectArray != null)
			{
				// The local variable names do not match the stored IDs (EffectTable4 holds ID 1,
				// and EffectTable1 holds ID 3). Go by the "ID" field when matching elements.
				var EffectTable4 = EffectArray.AddTable();
				EffectTable4.AddFloat("ID", 1);
				EffectTable4.AddFloat("StartTime", 0);
				EffectTable4.AddFloat("Duration", 1);
				EffectTable4.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_PhsFreeze));
				EffectTable4.AddFloat("ActorID", 1);
				// This freeze writes no FreezeType key, unlike the freezes in CreateEffectSO2 and
				// prop 16.
				EffectTable4.AddFloat("IsKeyEffect", 1);

				var EffectTable3 = EffectArray.AddTable();
				EffectTable3.AddFloat("ID", 2);
				EffectTable3.AddFloat("StartTime", 0);
				EffectTable3.AddFloat("Duration", 1);
				EffectTable3.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_SkeletonAnim));
				EffectTable3.AddFloat("ActorID", 1);
				EffectTable3.AddFloat("IsKeyEffect", 1);
				EffectTable3.AddFloat("AnimID", EnumToFloat((int)ECraftAnim.FeiTingChuiQi));
				EffectTable3.AddFloat("Rewind", 1f);

				var EffectTable1 = EffectArray.AddTable();
				EffectTable1.AddFloat("ID", 3);
				EffectTable1.AddFloat("StartTime", 0);
				EffectTable1.AddFloat("Duration", 1);
				EffectTable1.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Attach));
				EffectTable1.AddFloat("ActorID", 2);
				EffectTable1.AddFloat("AnchorActorID", 1);
				// The attach anchor is "Scene Root/ROOT/carbone" rather than the center node used
				// by the other attach elements.
				EffectTable1.AddString("AnchorNode", "Scene Root/ROOT/carbone");
				var Listeners1 = EffectTable1.AddArray("Listeners");
				if (Listeners1 != null)
					Listeners1.AddFloat(1);


				var EffectTable100 = EffectArray.AddTable();
				EffectTable100.AddFloat("ID", 100);
				EffectTable100.AddFloat("StartTime", 0.01f);
				EffectTable100.AddFloat("Duration", 0.99f);
				EffectTable100.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Property));
				EffectTable100.AddFloat("ActorID", 1);
				EffectTable100.AddFloat("PropertyType", 2);
				EffectTable100.AddFloat("PropertyValue", 0);
				// The only differences from CreateEffectSO2's property element are
				// PropertyValueExtra (10 instead of 6) and the surrounding actors; the timing of
				// 0.01 plus 0.99 is the same.
				EffectTable100.AddFloat("PropertyValueExtra", 10);
				EffectTable100.AddFloat("PropExecutor", 3);
				EffectTable100.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
			}
		}
	}
	
	
	
	
	////////////////////////////////////////////////////////////
	// zone 地面特效
	protected virtual void CreateEffectSO4()
	{
		// The ID uses ZONEEFFECTOR_START_ID with offset 1. Unlike the other effects, its element
		// paths are literal and do not use mPropSourceStr.
		int ID = SO_START_ID + SceneObjectFactory.ZONEEFFECTOR_START_ID + 1;
		var Table = AddTable("Effect_" + ID);
		if (Table != null)
		{
			Table.AddFloat("ID", ID);
			Table.AddString("Name", "水面（地形效果)");
			// Duration -1 is written for both the table and its single element, instead of a
			// positive span.
			Table.AddFloat("Duration", -1);
			var ActorArray = Table.AddArray("Actors");
			if (ActorArray != null)
			{
				var ActorTable1 = ActorArray.AddTable();
				ActorTable1.AddFloat("ID", 1);
				ActorTable1.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_RunTimeObject));
				ActorTable1.AddString("RunTimeType", "RTTI_EATargetType0");
				// The only actor is the runtime target object; no scene effect actor is declared.
				// The zone element names its own effect asset through "EffectName".
				ActorTable1.AddString("RunTimeID", "RTTI_EATargetID0");
			}

			var EffectArray = Table.AddArray("Effects");
			if (EffectArray != null)
			{
				var EffectTable1 = EffectArray.AddTable();
				EffectTable1.AddFloat("ID", 1);
				EffectTable1.AddFloat("StartTime", 0);
				EffectTable1.AddFloat("Duration", -1);
				EffectTable1.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_ZoneEffect));
				EffectTable1.AddFloat("ActorID", 1);
				// OnlyForHost is set to 1, and attachment uses the ZEAT_Terrain enum value.
				EffectTable1.AddFloat("OnlyForHost", 1);
				EffectTable1.AddFloat("EffectAttachType", EnumToFloat((int)ZoneEffectAttachType.ZEAT_Terrain));
				EffectTable1.AddString("EffectName", "Effect/Craft/JianShuiHua/JianShuiHua");
				EffectTable1.AddString("SoundName", "Zone/Zone_JianShuiHua");
				// TerrainHeightLimit is 2. Speed bounds of 30 to 350 and particle bounds of 0 to
				// 10 are stored as floor and ceiling pairs, with ControlParticle set to 1.
				EffectTable1.AddFloat("TerrainHeightLimit", 2f);
				EffectTable1.AddFloat("ControlParticle", 1f);
				EffectTable1.AddFloat("SpeedFloor", 30f);
				EffectTable1.AddFloat("SpeedCeiling", 350f);
				EffectTable1.AddFloat("ParticleFloor", 0f);
				EffectTable1.AddFloat("ParticleCeiling", 10f);
				// PrePlay is 0.2 here, a fraction, whereas the scene-effect actors elsewhere use 1
				// or 0.
				EffectTable1.AddFloat("PrePlay", 0.2f);
			}
		}
	}
}
