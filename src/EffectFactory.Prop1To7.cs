/*
 * Registers seven effect definitions on the factory, each as a table of keyed float and string
 * values. Each CreateEffectPropN method computes its id from PROP_START_ID and adds a table keyed
 * "Effect_" plus that id. It then fills an "Actors" array and an "Effects" array of timed
 * elements. Elements name actors through numeric fields such as ActorID, AnchorActorID and
 * MoveTargetActorID, so each of those numbers has to match an ID declared in the same table's
 * Actors array. The shared fields mPropSourceStr, mEffectRootStr and mEffectRootStrDeep are path
 * prefixes joined onto resource and node strings. Each AddTable or AddArray result is null-checked
 * before use, so a null result drops only that branch and the rest is still filled.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class EffectFactory
{
	/// <summary>
	/// Defines effect PROP_START_ID + 1 with four actors: the player craft, a runtime target object
	/// and two scene effects flagged Hiden and Frozen. Of its thirteen elements, the first two move
	/// actor 3 from actor 1's emitter node to the target's center, ending at 0.76. At 0.75, actor 4
	/// is attached to the target and a group of target-side elements runs until 1.0. Because the
	/// method is protected virtual, a subclass can replace this whole definition.
	/// </summary>
	protected virtual  void  CreateEffectProp1 (){
		// checked makes an int overflow throw OverflowException instead of wrapping; with
		// PROP_START_ID at 500, id is 501.
		int id = checked(PROP_START_ID + 1);
		// Boo's op_Addition joins the string and the int, so id 501 gives the key "Effect_501".
		// The seven methods use offsets 1 to 7, so their keys differ.
		CDTable effectProp = AddTable(((RuntimeServices.op_Addition("Effect_", id))));
		// A null table skips the whole definition with no exception or log at this point.
		if (!RuntimeServices.EqualityOperator(effectProp, null))
		{
			// The int id is stored as a float, and floats hold integers exactly only up to
			// 16,777,216, so PROP_START_ID + 7 must stay within that range to read back unchanged.
			effectProp.AddFloat("ID", id);
			effectProp.AddString("Name", "飞弹");
			// Effect-level Duration of 2, while every element below ends by 1.0 (the latest is
			// 0.75 + 0.25).
			effectProp.AddFloat("Duration", 2);
			// Actor IDs 1 to 4 are the numbers the Effects array refers to. Renumbering an actor
			// means updating every ActorID, AnchorActorID, MoveTargetActorID and Listeners value
			// that names it.
			CDArray actors = effectProp.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(actors, null))
			{
				CDTable actor1 = actors.AddTable();
				actor1.AddFloat("ID", 1);
				// Enum values go through EnumToFloat because numbers enter the table only through
				// AddFloat.
				actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				// RunTimeID is stored as the string name itself, not as a numeric id.
				actor1.AddString("RunTimeID", "RTTI_EAExecutorID0");
				CDTable actor2 = actors.AddTable();
				actor2.AddFloat("ID", 2);
				// Unlike actor 1, this runtime object carries both a RunTimeType and a RunTimeID
				// string.
				actor2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
				actor2.AddString("RunTimeType", "RTTI_EATargetType0");
				actor2.AddString("RunTimeID", "RTTI_EATargetID0");
				CDTable actor3 = actors.AddTable();
				actor3.AddFloat("ID", 3);
				actor3.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				actor3.AddString("Source", RuntimeServices.op_Addition(mPropSourceStr, "FeiDan/FeiDan"));
				actor3.AddFloat("Hiden", 1);
				actor3.AddFloat("Frozen", 1);
				CDTable actor4 = actors.AddTable();
				actor4.AddFloat("ID", 4);
				actor4.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				actor4.AddString("Source", RuntimeServices.op_Addition(mPropSourceStr, "FeiDanBaoZha/FeiDanBaoZha"));
				actor4.AddFloat("Hiden", 1);
				actor4.AddFloat("Frozen", 1);
			}
			// Element IDs are labels, not array positions: the third element is 22 and the fourth
			// is 5.
			CDArray elements = effectProp.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(elements, null))
			{
				CDTable element1 = elements.AddTable();
				element1.AddFloat("ID", 1);
				// A StartTime and Duration of 0 make this a zero-length move of actor 3 to actor
				// 1's emitter node.
				element1.AddFloat("StartTime", 0);
				element1.AddFloat("Duration", 0);
				element1.AddFloat("Type", EnumToFloat(EffectElementType.ET_MoveSelf));
				element1.AddFloat("ActorID", 3);
				element1.AddFloat("MoveTargetType", EnumToFloat(EffectMoveTargetType.EMTT_ToActor));
				element1.AddFloat("MoveTargetActorID", 1);
				element1.AddString("MoveTargetActorNode", "Scene Root/emitter");
				CDTable element2 = elements.AddTable();
				element2.AddFloat("ID", 2);
				// Starts 0.01 after the first move and lasts 0.75, so it ends at 0.76, just after
				// the 0.75 group begins.
				element2.AddFloat("StartTime", 0.01f);
				element2.AddFloat("Duration", 0.75f);
				element2.AddFloat("Type", EnumToFloat(EffectElementType.ET_MoveSelf));
				element2.AddFloat("ActorID", 3);
				// This element uses EMTT_ToActor2 and a node on actor 2, while the previous
				// element used EMTT_ToActor and a node on actor 1.
				element2.AddFloat("MoveTargetType", EnumToFloat(EffectMoveTargetType.EMTT_ToActor2));
				element2.AddFloat("MoveTargetActorID", 2);
				element2.AddString("MoveTargetActorNode", "Scene Root/ROOT/center");
				CDTable element3 = elements.AddTable();
				element3.AddFloat("ID", 22);
				element3.AddFloat("StartTime", 0);
				element3.AddFloat("Duration", 0.75f);
				element3.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				element3.AddFloat("ActorID", 3);
				// The listener values 1 and 2 match the IDs of actor 1 and actor 2 declared above.
				CDArray listeners1 = element3.AddArray("Listeners");
				if (!RuntimeServices.EqualityOperator(listeners1, null))
				{
					listeners1.AddFloat(1);
					listeners1.AddFloat(2);
				}
				CDTable element4 = elements.AddTable();
				element4.AddFloat("ID", 5);
				// This element and the next eight all share the window from 0.75 to 1.0 (0.75 +
				// 0.25), so moving that moment means editing each StartTime together.
				element4.AddFloat("StartTime", 0.75f);
				element4.AddFloat("Duration", 0.25f);
				element4.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				element4.AddFloat("ActorID", 4);
				element4.AddFloat("AnchorActorID", 2);
				element4.AddFloat("AttachByOffsetZero", 1);
				element4.AddString("AnchorNode", "Scene Root/ROOT/carbone/MODE/effect/BaoZha");
				CDArray listeners2 = element4.AddArray("Listeners");
				if (!RuntimeServices.EqualityOperator(listeners2, null))
				{
					listeners2.AddFloat(1);
					listeners2.AddFloat(2);
				}
				CDTable element5 = elements.AddTable();
				element5.AddFloat("ID", 7);
				element5.AddFloat("StartTime", 0.75f);
				element5.AddFloat("Duration", 0.25f);
				// Elements 7, 71, 8, 13, 14 and 15 carry IsKeyEffect 1; elements 5, 9 and 16 in
				// the same window do not.
				element5.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsFreeze));
				element5.AddFloat("ActorID", 2);
				element5.AddFloat("FreezeType", 1);
				element5.AddFloat("IsKeyEffect", 1);
				CDTable element6 = elements.AddTable();
				element6.AddFloat("ID", 71);
				element6.AddFloat("StartTime", 0.75f);
				element6.AddFloat("Duration", 0.25f);
				element6.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsSlowDown));
				element6.AddFloat("ActorID", 2);
				// The same TargetSpeed of 70 appears in CreateEffectProp7's slow-down element.
				element6.AddFloat("TargetSpeed", 70);
				element6.AddFloat("IsKeyEffect", 1);
				CDTable element7 = elements.AddTable();
				element7.AddFloat("ID", 8);
				element7.AddFloat("StartTime", 0.75f);
				element7.AddFloat("Duration", 0.25f);
				element7.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
				element7.AddFloat("ActorID", 2);
				element7.AddFloat("IsKeyEffect", 1);
				// The animation is chosen from ECraftAnim; Rewind is set as a 1 flag.
				element7.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingZhaFei));
				element7.AddFloat("Rewind", 1);
				CDTable element8 = elements.AddTable();
				element8.AddFloat("ID", 9);
				element8.AddFloat("StartTime", 0.75f);
				element8.AddFloat("Duration", 0.25f);
				element8.AddFloat("Type", EnumToFloat(EffectElementType.ET_Trigger));
				element8.AddFloat("ActorID", 2);
				element8.AddFloat("TriggerID", 1);
				CDTable element9 = elements.AddTable();
				element9.AddFloat("ID", 13);
				element9.AddFloat("StartTime", 0.75f);
				element9.AddFloat("Duration", 0.25f);
				element9.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
				element9.AddFloat("ActorID", 2);
				// PropertyType is a bare number (4, 5 and 7 in this method), not routed through
				// EnumToFloat, so no enum constrains it.
				element9.AddFloat("PropertyType", 4);
				element9.AddFloat("PropertyValue", 2);
				element9.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
				element9.AddFloat("IsKeyEffect", 1);
				CDTable element10 = elements.AddTable();
				element10.AddFloat("ID", 14);
				element10.AddFloat("StartTime", 0.75f);
				element10.AddFloat("Duration", 0.25f);
				element10.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
				element10.AddFloat("ActorID", 2);
				element10.AddFloat("PropertyType", 5);
				// PropertyValue here comes from PropFactory.PropType, converted to float like the
				// other enums.
				element10.AddFloat("PropertyValue", EnumToFloat(PropFactory.PropType.N2O));
				element10.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
				element10.AddFloat("IsKeyEffect", 1);
				CDTable element11 = elements.AddTable();
				element11.AddFloat("ID", 15);
				element11.AddFloat("StartTime", 0.75f);
				element11.AddFloat("Duration", 0.25f);
				element11.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraAnimation));
				element11.AddFloat("ActorID", 2);
				// The same Camera path and "JingTouZhenDong" animation pair is used in
				// CreateEffectProp4.
				element11.AddString("Camera", RuntimeServices.op_Addition(mPropSourceStr, "JingTou/JingTou"));
				element11.AddString("Animation", "JingTouZhenDong");
				element11.AddFloat("IsKeyEffect", 1);
				CDTable element12 = elements.AddTable();
				element12.AddFloat("ID", 16);
				element12.AddFloat("StartTime", 0.75f);
				element12.AddFloat("Duration", 0.25f);
				element12.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
				element12.AddFloat("ActorID", 2);
				element12.AddFloat("PropertyType", 5);
				// Unlike the other PropertyType 5 element, this one has no RunTimePropertyValue1
				// and no IsKeyEffect.
				element12.AddFloat("PropertyValue", EnumToFloat(PropFactory.PropType.HuDun));
				CDTable element13 = elements.AddTable();
				element13.AddFloat("ID", 1);
				element13.AddFloat("StartTime", 0);
				// Spans the whole 0 to 1 range. NeedToRecover and RecoverValue appear together
				// here and in CreateEffectProp2.
				element13.AddFloat("Duration", 1);
				element13.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
				element13.AddFloat("ActorID", 2);
				element13.AddFloat("PropertyType", 7);
				element13.AddFloat("PropertyValue", 1);
				element13.AddFloat("NeedToRecover", 1);
				element13.AddFloat("RecoverValue", 0);
			}
		}
	}
	
	/// <summary>
	/// Defines effect PROP_START_ID + 2, the smallest here: one player-craft actor and a single
	/// property element spanning 0 to 1 under an effect Duration of 3.
	/// </summary>
	protected virtual  void  CreateEffectProp2 (){
		int id = checked(PROP_START_ID + 2);
		CDTable effectProp = AddTable(((RuntimeServices.op_Addition("Effect_", id))));
		if (!RuntimeServices.EqualityOperator(effectProp, null))
		{
			effectProp.AddFloat("ID", id);
			effectProp.AddString("Name", "盾牌");
			effectProp.AddFloat("Duration", 3);
			CDArray actors = effectProp.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(actors, null))
			{
				CDTable actor1 = actors.AddTable();
				actor1.AddFloat("ID", 1);
				actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				actor1.AddString("RunTimeID", "RTTI_EAExecutorID0");
			}
			CDArray elements = effectProp.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(elements, null))
			{
				CDTable element1 = elements.AddTable();
				element1.AddFloat("ID", 1);
				element1.AddFloat("StartTime", 0);
				element1.AddFloat("Duration", 1);
				element1.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
				element1.AddFloat("ActorID", 1);
				// PropertyType 2 with PropertyValue 1, set to return to RecoverValue 0 through the
				// NeedToRecover flag.
				element1.AddFloat("PropertyType", 2);
				element1.AddFloat("PropertyValue", 1);
				element1.AddFloat("NeedToRecover", 1);
				element1.AddFloat("RecoverValue", 0);
				element1.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
			}
		}
	}
	
	/// <summary>
	/// Defines effect PROP_START_ID + 3 with the craft and two scene effects flagged PrePlay. All
	/// seven of its elements run from 0 to 1: a multi-anchor attach, two single attaches of actor
	/// 3, a relative force, a camera effect, a condition and a skeleton animation.
	/// </summary>
	protected virtual  void  CreateEffectProp3 (){
		int id = checked(PROP_START_ID + 3);
		CDTable effectProp = AddTable(((RuntimeServices.op_Addition("Effect_", id))));
		if (!RuntimeServices.EqualityOperator(effectProp, null))
		{
			effectProp.AddFloat("ID", id);
			effectProp.AddString("Name", "氮气加速");
			effectProp.AddFloat("Duration", 2);
			CDArray actors = effectProp.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(actors, null))
			{
				CDTable actor1 = actors.AddTable();
				actor1.AddFloat("ID", 1);
				actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				// Unlike the other six methods, the craft actor here is named by
				// "RTTI_EATargetID0" rather than "RTTI_EAExecutorID0".
				actor1.AddString("RunTimeID", "RTTI_EATargetID0");
				CDTable actor2 = actors.AddTable();
				actor2.AddFloat("ID", 2);
				actor2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				actor2.AddString("Source", RuntimeServices.op_Addition(mPropSourceStr, "DanQiPenSheRed/DanQiPenSheRed"));
				// Actors 2 and 3 both get PrePlay, but only actor 2 is also flagged Hiden and
				// Frozen.
				actor2.AddFloat("PrePlay", 1);
				actor2.AddFloat("Hiden", 1);
				actor2.AddFloat("Frozen", 1);
				CDTable actor3 = actors.AddTable();
				actor3.AddFloat("ID", 3);
				actor3.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				actor3.AddString("Source", RuntimeServices.op_Addition(mPropSourceStr, "DanQiZhuangFeng/DanQiZhuangFeng"));
				actor3.AddFloat("PrePlay", 1);
			}
			CDArray elements = effectProp.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(elements, null))
			{
				CDTable element1 = elements.AddTable();
				element1.AddFloat("ID", 1);
				element1.AddFloat("StartTime", 0);
				element1.AddFloat("Duration", 1);
				// ET_AttachMultiClone takes an AnchorNodes array rather than the single AnchorNode
				// string used by ET_Attach.
				element1.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
				element1.AddFloat("ActorID", 2);
				element1.AddFloat("AnchorActorID", 1);
				CDArray anchorNodes = element1.AddArray("AnchorNodes");
				if (!RuntimeServices.EqualityOperator(anchorNodes, null))
				{
					// Sixteen anchor paths are added: four under mEffectRootStr and twelve under
					// mEffectRootStrDeep. The same leaf names recur under different parent chains;
					// tailpipe_5 through tailpipe_8 each appear twice.
					anchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_1"));
					anchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_2"));
					anchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_3"));
					anchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStr, "tailpipe_4"));
					anchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingL/effect 1/tailpipe_1"));
					anchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingR/effect 2/tailpipe_2"));
					anchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingLF/effect 3/tailpipe_3"));
					anchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingRF/effect 4/tailpipe_4"));
					anchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingL/Effect 1/tailpipe_5"));
					anchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingR/Effect 2/tailpipe_6"));
					anchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingLF/Effect 3/tailpipe_7"));
					anchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "wingRF/Effect 4/tailpipe_8"));
					anchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingL01/WingL02/wingLF/Effect 3/tailpipe_7"));
					anchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingR01/WingR02/wingRF/Effect 4/tailpipe_8"));
					anchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingL01/WingL02/wingL/Effect 1/tailpipe_5"));
					anchorNodes.AddString(RuntimeServices.op_Addition(mEffectRootStrDeep, "WingR01/WingR02/wingR/Effect 2/tailpipe_6"));
				}
				CDTable element2 = elements.AddTable();
				element2.AddFloat("ID", 2);
				element2.AddFloat("StartTime", 0);
				element2.AddFloat("Duration", 1);
				element2.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				element2.AddFloat("ActorID", 3);
				element2.AddFloat("AnchorActorID", 1);
				element2.AddString("AnchorNode", "Scene Root/ROOT/center");
				CDArray listeners = element2.AddArray("Listeners");
				// The single listener value 1 matches the craft actor's ID.
				if (!RuntimeServices.EqualityOperator(listeners, null)) listeners.AddFloat(1);
				CDTable element3 = elements.AddTable();
				element3.AddFloat("ID", 3);
				element3.AddFloat("StartTime", 0);
				element3.AddFloat("Duration", 1);
				element3.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
				element3.AddFloat("ActorID", 1);
				// The force is supplied by name through RunTimeForce rather than as numbers, with
				// ECT_Relative as its coordinate type.
				element3.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));
				element3.AddString("RunTimeForce", "RTTI_EEParamVector30");
				CDTable element4 = elements.AddTable();
				element4.AddFloat("ID", 4);
				element4.AddFloat("StartTime", 0);
				element4.AddFloat("Duration", 1);
				element4.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));
				element4.AddFloat("ActorID", 1);
				element4.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));
				CDTable element5 = elements.AddTable();
				element5.AddFloat("ID", 6);
				element5.AddFloat("StartTime", 0);
				element5.AddFloat("Duration", 1);
				// This condition element is the only element in the file without an ActorID;
				// Condition is 1 and its parameter comes from EffectConditionType.
				element5.AddFloat("Type", EnumToFloat(EffectElementType.ET_Condition));
				element5.AddFloat("Condition", 1);
				element5.AddFloat("ConditionParam", EnumToFloat(EffectConditionType.ECT_HoldUpKey));
				CDTable element6 = elements.AddTable();
				element6.AddFloat("ID", 8);
				element6.AddFloat("StartTime", 0);
				element6.AddFloat("Duration", 1);
				element6.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
				element6.AddFloat("ActorID", 1);
				element6.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
				// StopSmooth is a 1 flag and StopSmoothTime is 1, the same as this element's
				// Duration.
				element6.AddFloat("StopSmooth", 1);
				element6.AddFloat("StopSmoothTime", 1);
				CDTable element7 = elements.AddTable();
				element7.AddFloat("ID", 9);
				element7.AddFloat("StartTime", 0);
				element7.AddFloat("Duration", 1);
				// Attaches the same actor 3 to the same node as the earlier attach, but adds a
				// RunTimeSource name and has no Listeners.
				element7.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				element7.AddFloat("ActorID", 3);
				element7.AddFloat("AnchorActorID", 1);
				element7.AddString("AnchorNode", "Scene Root/ROOT/center");
				element7.AddString("RunTimeSource", "RTTI_Source0");
			}
		}
	}
	
	/// <summary>
	/// Defines effect PROP_START_ID + 4 with Duration 2.5. Actor 3 is attached to the target from 0
	/// to 0.5. From 0.35, actor 4 is attached and the freeze, camera and property elements run
	/// until 1.0.
	/// </summary>
	protected virtual  void  CreateEffectProp4 (){
		int id = checked(PROP_START_ID + 4);
		CDTable effectProp = AddTable(((RuntimeServices.op_Addition("Effect_", id))));
		if (!RuntimeServices.EqualityOperator(effectProp, null))
		{
			effectProp.AddFloat("ID", id);
			effectProp.AddString("Name", "铁南瓜");
			effectProp.AddFloat("Duration", 2.5f);
			CDArray actors = effectProp.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(actors, null))
			{
				CDTable actor1 = actors.AddTable();
				actor1.AddFloat("ID", 1);
				actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				actor1.AddString("RunTimeID", "RTTI_EAExecutorID0");
				CDTable actor2 = actors.AddTable();
				actor2.AddFloat("ID", 2);
				actor2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
				actor2.AddString("RunTimeType", "RTTI_EATargetType0");
				actor2.AddString("RunTimeID", "RTTI_EATargetID0");
				CDTable actor3 = actors.AddTable();
				actor3.AddFloat("ID", 3);
				actor3.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				actor3.AddString("Source", RuntimeServices.op_Addition(mPropSourceStr, "TieNanGua/TieNanGua"));
				CDTable actor4 = actors.AddTable();
				actor4.AddFloat("ID", 4);
				actor4.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				actor4.AddString("Source", RuntimeServices.op_Addition(mPropSourceStr, "XuanYun/XuanYun"));
				actor4.AddFloat("Hiden", 1);
				actor4.AddFloat("Frozen", 1);
			}
			CDArray elements = effectProp.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(elements, null))
			{
				CDTable element1 = elements.AddTable();
				element1.AddFloat("ID", 1);
				element1.AddFloat("StartTime", 0);
				element1.AddFloat("Duration", 0.5f);
				element1.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				element1.AddFloat("ActorID", 3);
				element1.AddFloat("AnchorActorID", 2);
				element1.AddFloat("AttachByOffsetZero", 1);
				element1.AddString("AnchorNode", "Scene Root/ROOT/center");
				CDArray listeners1 = element1.AddArray("Listeners");
				// The listener value 2 matches the target actor's ID.
				if (!RuntimeServices.EqualityOperator(listeners1, null)) listeners1.AddFloat(2);
				CDTable element2 = elements.AddTable();
				element2.AddFloat("ID", 2);
				// 0.35 + 0.65 ends at 1.0 and overlaps the first attach, which ends at 0.5, by
				// 0.15.
				element2.AddFloat("StartTime", 0.35f);
				element2.AddFloat("Duration", 0.65f);
				element2.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				element2.AddFloat("ActorID", 4);
				element2.AddFloat("AnchorActorID", 2);
				element2.AddFloat("AttachByOffsetZero", 1);
				element2.AddString("AnchorNode", "Scene Root/ROOT/center");
				element2.AddFloat("IsKeyEffect", 1);
				// mIsAcceptExtra is set on this element and the freeze element only.
				element2.AddFloat("mIsAcceptExtra", 1);
				CDArray listeners2 = element2.AddArray("Listeners");
				if (!RuntimeServices.EqualityOperator(listeners2, null)) listeners2.AddFloat(2);
				CDTable element3 = elements.AddTable();
				element3.AddFloat("ID", 3);
				element3.AddFloat("StartTime", 0.35f);
				element3.AddFloat("Duration", 0.65f);
				element3.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsFreeze));
				element3.AddFloat("ActorID", 2);
				element3.AddFloat("IsKeyEffect", 1);
				element3.AddFloat("mIsAcceptExtra", 1);
				CDTable element4 = elements.AddTable();
				element4.AddFloat("ID", 15);
				element4.AddFloat("StartTime", 0.35f);
				element4.AddFloat("Duration", 0.65f);
				element4.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraAnimation));
				element4.AddFloat("ActorID", 2);
				element4.AddString("Camera", RuntimeServices.op_Addition(mPropSourceStr, "JingTou/JingTou"));
				element4.AddString("Animation", "JingTouZhenDong");
				element4.AddFloat("IsKeyEffect", 1);
				CDTable element5 = elements.AddTable();
				element5.AddFloat("ID", 100);
				// Starts at 0.36, 0.01 after the 0.35 group, and 0.36 + 0.64 still ends at 1.0.
				// Its shape matches CreateEffectProp7's property element except for
				// PropertyValueExtra (4 here).
				element5.AddFloat("StartTime", 0.36f);
				element5.AddFloat("Duration", 0.64f);
				element5.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
				element5.AddFloat("ActorID", 2);
				element5.AddFloat("PropertyType", 2);
				element5.AddFloat("PropertyValue", 0);
				element5.AddFloat("PropertyValueExtra", 4);
				element5.AddFloat("PropExecutor", 1);
				element5.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
			}
		}
	}
	
	/// <summary>
	/// Defines effect PROP_START_ID + 5: one craft actor and a single element that creates a scene
	/// object from template SceneObjectFactory.PROPEFFECTOR_START_ID + 1, placed by EOT_Distance
	/// with an OffsetDistance of -2.
	/// </summary>
	protected virtual  void  CreateEffectProp5 (){
		int id = checked(PROP_START_ID + 5);
		CDTable effectProp = AddTable(((RuntimeServices.op_Addition("Effect_", id))));
		if (!RuntimeServices.EqualityOperator(effectProp, null))
		{
			effectProp.AddFloat("ID", id);
			effectProp.AddString("Name", "释放雾墙");
			effectProp.AddFloat("Duration", 1.2f);
			CDArray actors = effectProp.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(actors, null))
			{
				CDTable actor1 = actors.AddTable();
				actor1.AddFloat("ID", 1);
				actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				actor1.AddString("RunTimeID", "RTTI_EAExecutorID0");
			}
			CDArray elements = effectProp.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(elements, null))
			{
				CDTable element1 = elements.AddTable();
				element1.AddFloat("ID", 1);
				element1.AddFloat("StartTime", 0);
				element1.AddFloat("Duration", 1);
				element1.AddFloat("Type", EnumToFloat(EffectElementType.ET_CreateSceneObject));
				element1.AddFloat("ActorID", 1);
				// checked arithmetic on the other factory's base id throws on overflow, as for the
				// effect ids above; CreateEffectProp6 uses +2 instead.
				element1.AddFloat("SceneObjectTemplatID", checked(SceneObjectFactory.PROPEFFECTOR_START_ID + 1));
				element1.AddFloat("OffsetType", EnumToFloat(EffectOffsetType.EOT_Distance));
				element1.AddFloat("OffsetDistance", -2);
			}
		}
	}
	
	/// <summary>
	/// Defines effect PROP_START_ID + 6, built like CreateEffectProp5 but using template
	/// PROPEFFECTOR_START_ID + 2, EOT_Space placement and a DropToGround flag.
	/// </summary>
	protected virtual  void  CreateEffectProp6 (){
		int id = checked(PROP_START_ID + 6);
		CDTable effectProp = AddTable(((RuntimeServices.op_Addition("Effect_", id))));
		if (!RuntimeServices.EqualityOperator(effectProp, null))
		{
			effectProp.AddFloat("ID", id);
			effectProp.AddString("Name", "释放小精灵");
			effectProp.AddFloat("Duration", 1.2f);
			CDArray actors = effectProp.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(actors, null))
			{
				CDTable actor1 = actors.AddTable();
				actor1.AddFloat("ID", 1);
				actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				actor1.AddString("RunTimeID", "RTTI_EAExecutorID0");
			}
			CDArray elements = effectProp.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(elements, null))
			{
				CDTable element1 = elements.AddTable();
				element1.AddFloat("ID", 1);
				element1.AddFloat("StartTime", 0);
				element1.AddFloat("Duration", 1);
				element1.AddFloat("Type", EnumToFloat(EffectElementType.ET_CreateSceneObject));
				element1.AddFloat("ActorID", 1);
				element1.AddFloat("SceneObjectTemplatID", checked(SceneObjectFactory.PROPEFFECTOR_START_ID + 2));
				element1.AddFloat("OffsetType", EnumToFloat(EffectOffsetType.EOT_Space));
				element1.AddFloat("DropToGround", 1);
				// Under EOT_Space the offset is a three-float array (0, 0, -2) in place of
				// CreateEffectProp5's single OffsetDistance value.
				CDArray offsetSpace = element1.AddArray("OffsetSpace");
				if (!RuntimeServices.EqualityOperator(offsetSpace, null))
				{
					offsetSpace.AddFloat(0);
					offsetSpace.AddFloat(0);
					offsetSpace.AddFloat(-2);
				}
			}
		}
	}
	
	/// <summary>
	/// Defines effect PROP_START_ID + 7 with Duration 3.5. Actor 3 is attached to the target's
	/// center from 0 to 1 while the target is slowed to TargetSpeed 70. A property element runs
	/// from 0.01 to 1.0.
	/// </summary>
	protected virtual  void  CreateEffectProp7 (){
		int id = checked(PROP_START_ID + 7);
		CDTable effectProp = AddTable(((RuntimeServices.op_Addition("Effect_", id))));
		if (!RuntimeServices.EqualityOperator(effectProp, null))
		{
			effectProp.AddFloat("ID", id);
			effectProp.AddString("Name", "蜗牛");
			effectProp.AddFloat("Duration", 3.5f);
			CDArray actors = effectProp.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(actors, null))
			{
				CDTable actor1 = actors.AddTable();
				actor1.AddFloat("ID", 1);
				actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				actor1.AddString("RunTimeID", "RTTI_EAExecutorID0");
				CDTable actor2 = actors.AddTable();
				actor2.AddFloat("ID", 2);
				actor2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
				actor2.AddString("RunTimeType", "RTTI_EATargetType0");
				actor2.AddString("RunTimeID", "RTTI_EATargetID0");
				CDTable actor3 = actors.AddTable();
				actor3.AddFloat("ID", 3);
				actor3.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				actor3.AddString("Source", RuntimeServices.op_Addition(mPropSourceStr, "WoNiu/WoNiu"));
			}
			CDArray elements = effectProp.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(elements, null))
			{
				CDTable element1 = elements.AddTable();
				element1.AddFloat("ID", 1);
				element1.AddFloat("StartTime", 0);
				element1.AddFloat("Duration", 1);
				element1.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				element1.AddFloat("ActorID", 3);
				element1.AddFloat("AnchorActorID", 2);
				element1.AddFloat("AttachByOffsetZero", 1);
				element1.AddString("AnchorNode", "Scene Root/ROOT/center");
				CDArray listeners = element1.AddArray("Listeners");
				// The listener value 2 matches the target actor's ID.
				if (!RuntimeServices.EqualityOperator(listeners, null)) listeners.AddFloat(2);
				CDTable element2 = elements.AddTable();
				element2.AddFloat("ID", 3);
				element2.AddFloat("StartTime", 0);
				element2.AddFloat("Duration", 1);
				element2.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsSlowDown));
				element2.AddFloat("ActorID", 2);
				element2.AddFloat("TargetSpeed", 70);
				element2.AddFloat("IsKeyEffect", 1);
				CDTable element3 = elements.AddTable();
				element3.AddFloat("ID", 100);
				// 0.01 + 0.99 ends at 1.0. This element has the same keys as CreateEffectProp4's
				// property element, but PropertyValueExtra is 7 here.
				element3.AddFloat("StartTime", 0.01f);
				element3.AddFloat("Duration", 0.99f);
				element3.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
				element3.AddFloat("ActorID", 2);
				element3.AddFloat("PropertyType", 2);
				element3.AddFloat("PropertyValue", 0);
				element3.AddFloat("PropertyValueExtra", 7);
				element3.AddFloat("PropExecutor", 1);
				element3.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
			}
		}
	}
}
