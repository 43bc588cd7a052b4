/*
 * Builds five effect definitions, each stored as a nested table registered through AddTable under
 * the key "Effect_" plus an ID equal to ZO_START_ID offset by 5 through 9. Every method follows
 * the same shape: it writes the header fields ID, Name and Duration, then an Actors array of actor
 * tables, then an Effects array of element tables. The element tables point back at actors through
 * ActorID, AnchorActorID or TargetEffectActorID, so those numbers must match the ID values written
 * under Actors in the same method. Numbers, including enum values passed through EnumToFloat, go
 * in with AddFloat, and asset and node paths are built by joining class-level prefix strings to
 * fixed suffixes. Each method is virtual, so a subclass can replace one definition and leave the
 * others untouched.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

public partial class EffectFactory
{
	/// <summary>
	/// Builds the effect at offset 5. Four actors are defined: the player craft, two prop scene
	/// effects and one craft scene effect. Eight elements all start at time 0 and act on or around
	/// the craft.
	/// </summary>
	protected virtual void CreateEffectZO5()
	{
		// In a checked context, an overflowing sum throws OverflowException instead of wrapping.
		// For example, a ZO_START_ID of 100 gives 105 and the key "Effect_105".
		int num = checked(ZO_START_ID + 5);
		CDTable cDTable = AddTable(RuntimeServices.op_Addition("Effect_", num));
		// When AddTable returns null, the method writes nothing at all and returns without error.
		if (!RuntimeServices.EqualityOperator(cDTable, null))
		{
			// The int ID is converted implicitly to float. Every integer up to 16,777,216 converts
			// exactly, so IDs in that range survive unchanged.
			cDTable.AddFloat("ID", num);
			cDTable.AddString("Name", "地形触发氮气");
			// The whole effect lasts 3, while each element below is given a Duration of 1 except
			// effect 9.
			cDTable.AddFloat("Duration", 3f);
			// The actor IDs 1 to 4 set here are the numbers that the Effects entries use in
			// ActorID and AnchorActorID.
			CDArray cDArray = cDTable.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(cDArray, null))
			{
				// Actor 1 is the player craft, named through the RunTimeID key string rather than
				// a fixed number. Every element below either acts on it or anchors to it.
				CDTable cDTable2 = cDArray.AddTable();
				cDTable2.AddFloat("ID", 1f);
				cDTable2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				cDTable2.AddString("RunTimeID", "RTTI_EATargetID0");
				// Actor 2 has the PrePlay, Hiden and Frozen fields, each stored as the float 1.
				// Effect 1 clones it onto the nodes listed under AnchorNodes.
				CDTable cDTable3 = cDArray.AddTable();
				cDTable3.AddFloat("ID", 2f);
				cDTable3.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				cDTable3.AddString("Source", RuntimeServices.op_Addition(mPropSourceStr, "DanQiPenSheRed/DanQiPenSheRed"));
				cDTable3.AddFloat("PrePlay", 1f);
				cDTable3.AddFloat("Hiden", 1f);
				cDTable3.AddFloat("Frozen", 1f);
				// Actor 3 sets only PrePlay. Effects 2 and 9 both attach it to the same center
				// node.
				CDTable cDTable4 = cDArray.AddTable();
				cDTable4.AddFloat("ID", 3f);
				cDTable4.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				cDTable4.AddString("Source", RuntimeServices.op_Addition(mPropSourceStr, "DanQiZhuangFeng/DanQiZhuangFeng"));
				cDTable4.AddFloat("PrePlay", 1f);
				// Actor 4 is the only actor whose Source uses the mCraftSourceStr prefix instead
				// of mPropSourceStr. It is placed by effect 6.
				CDTable cDTable5 = cDArray.AddTable();
				cDTable5.AddFloat("ID", 4f);
				cDTable5.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				cDTable5.AddString("Source", RuntimeServices.op_Addition(mCraftSourceStr, "XuanFeng/XuanFeng"));
				cDTable5.AddFloat("PrePlay", 1f);
			}
			// Element IDs are 1 to 6, then 8 and 9. They are written explicitly rather than taken
			// from array position, so the numbers do not have to be consecutive.
			CDArray cDArray2 = cDTable.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(cDArray2, null))
			{
				// Effect 1 places copies of actor 2 at each node named in AnchorNodes on actor 1,
				// which is the only element here with a list of nodes rather than a single
				// AnchorNode.
				CDTable cDTable6 = cDArray2.AddTable();
				cDTable6.AddFloat("ID", 1f);
				cDTable6.AddFloat("StartTime", 0f);
				cDTable6.AddFloat("Duration", 1f);
				cDTable6.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
				cDTable6.AddFloat("ActorID", 2f);
				cDTable6.AddFloat("AnchorActorID", 1f);
				// The sixteen paths are appended in call order. Four sit directly under
				// mEffectRootStr and twelve under mEffectRootStrDeep. The deep paths spell the
				// folder both as "effect N" and "Effect N", and tailpipe_5 to tailpipe_8 each
				// appear under two different parent chains.
				CDArray cDArray3 = cDTable6.AddArray("AnchorNodes");
				if (!RuntimeServices.EqualityOperator(cDArray3, null))
				{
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
				// Effect 2 attaches actor 3 to actor 1 at the literal node path "Scene
				// Root/ROOT/center". This path has no class prefix added, unlike the AnchorNodes
				// entries.
				CDTable cDTable7 = cDArray2.AddTable();
				cDTable7.AddFloat("ID", 2f);
				cDTable7.AddFloat("StartTime", 0f);
				cDTable7.AddFloat("Duration", 1f);
				cDTable7.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				cDTable7.AddFloat("ActorID", 3f);
				cDTable7.AddFloat("AnchorActorID", 1f);
				cDTable7.AddString("AnchorNode", "Scene Root/ROOT/center");
				// Listeners holds the single number 1. Here that value matches both actor ID 1 and
				// effect ID 1, so renumbering either one means checking this entry.
				CDArray cDArray4 = cDTable7.AddArray("Listeners");
				if (!RuntimeServices.EqualityOperator(cDArray4, null))
				{
					cDArray4.AddFloat(1f);
				}
				// Effect 3 is a physics force on actor 1 in relative coordinates. It carries both
				// a RunTimeForce key string and a literal Force array.
				CDTable cDTable8 = cDArray2.AddTable();
				cDTable8.AddFloat("ID", 3f);
				cDTable8.AddFloat("StartTime", 0f);
				cDTable8.AddFloat("Duration", 1f);
				cDTable8.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
				cDTable8.AddFloat("ActorID", 1f);
				cDTable8.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));
				cDTable8.AddString("RunTimeForce", "RTTI_EEParamVector30");
				// The force is written as three floats in order, here 0, 0 and 10, so only the
				// third component is nonzero.
				CDArray cDArray5 = cDTable8.AddArray("Force");
				if (!RuntimeServices.EqualityOperator(cDArray5, null))
				{
					cDArray5.AddFloat(0f);
					cDArray5.AddFloat(0f);
					cDArray5.AddFloat(10f);
				}
				// Effect 4 applies the SpeedUp camera effect on actor 1 over the same 0 to 1
				// window as the other elements.
				CDTable cDTable9 = cDArray2.AddTable();
				cDTable9.AddFloat("ID", 4f);
				cDTable9.AddFloat("StartTime", 0f);
				cDTable9.AddFloat("Duration", 1f);
				cDTable9.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));
				cDTable9.AddFloat("ActorID", 1f);
				cDTable9.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));
				// Effect 5 plays the FeiTingXuanZhuan animation on actor 1. Effect 8 plays a
				// second animation on the same actor over the same window.
				CDTable cDTable10 = cDArray2.AddTable();
				cDTable10.AddFloat("ID", 5f);
				cDTable10.AddFloat("StartTime", 0f);
				cDTable10.AddFloat("Duration", 1f);
				cDTable10.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
				cDTable10.AddFloat("ActorID", 1f);
				cDTable10.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingXuanZhuan));
				// Effect 6 attaches actor 4 at the same center node that effect 2 uses for actor
				// 3.
				CDTable cDTable11 = cDArray2.AddTable();
				cDTable11.AddFloat("ID", 6f);
				cDTable11.AddFloat("StartTime", 0f);
				cDTable11.AddFloat("Duration", 1f);
				cDTable11.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				cDTable11.AddFloat("ActorID", 4f);
				cDTable11.AddFloat("AnchorActorID", 1f);
				cDTable11.AddString("AnchorNode", "Scene Root/ROOT/center");
				// Effect 8 is the only animation element that sets StopSmooth, as the float 1, and
				// StopSmoothTime, also 1.
				CDTable cDTable12 = cDArray2.AddTable();
				cDTable12.AddFloat("ID", 8f);
				cDTable12.AddFloat("StartTime", 0f);
				cDTable12.AddFloat("Duration", 1f);
				cDTable12.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
				cDTable12.AddFloat("ActorID", 1f);
				cDTable12.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
				cDTable12.AddFloat("StopSmooth", 1f);
				cDTable12.AddFloat("StopSmoothTime", 1f);
				// Effect 9 attaches actor 3 again at the center node, this time with a
				// RunTimeSource key and a Duration of -1. Apart from ID and Name, this -1 is the
				// only value that differs from the definition built at offset 7, where it is 1.
				CDTable cDTable13 = cDArray2.AddTable();
				cDTable13.AddFloat("ID", 9f);
				cDTable13.AddFloat("StartTime", 0f);
				cDTable13.AddFloat("Duration", -1f);
				cDTable13.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				cDTable13.AddFloat("ActorID", 3f);
				cDTable13.AddFloat("AnchorActorID", 1f);
				cDTable13.AddString("AnchorNode", "Scene Root/ROOT/center");
				cDTable13.AddString("RunTimeSource", "RTTI_Source0");
			}
		}
	}

	/// <summary>
	/// Builds the effect at offset 6 from one runtime object actor and one zone element. Both the
	/// effect and the element are given a Duration of -1.
	/// </summary>
	protected virtual void CreateEffectZO6()
	{
		// This offset is 6, so a ZO_START_ID of 100 gives the key "Effect_106"; overflow throws,
		// as in the other methods.
		int num = checked(ZO_START_ID + 6);
		CDTable cDTable = AddTable(RuntimeServices.op_Addition("Effect_", num));
		if (!RuntimeServices.EqualityOperator(cDTable, null))
		{
			cDTable.AddFloat("ID", num);
			cDTable.AddString("Name", "尘土（地形效果)");
			cDTable.AddFloat("Duration", -1f);
			CDArray cDArray = cDTable.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(cDArray, null))
			{
				// Unlike the player craft actors elsewhere, this actor is given both a RunTimeType
				// and a RunTimeID key string.
				CDTable cDTable2 = cDArray.AddTable();
				cDTable2.AddFloat("ID", 1f);
				cDTable2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
				cDTable2.AddString("RunTimeType", "RTTI_EATargetType0");
				cDTable2.AddString("RunTimeID", "RTTI_EATargetID0");
			}
			CDArray cDArray2 = cDTable.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(cDArray2, null))
			{
				// The zone element is flagged OnlyForHost and uses the Terrain attach type. Its
				// EffectName and SoundName are literal paths with no class prefix.
				CDTable cDTable3 = cDArray2.AddTable();
				cDTable3.AddFloat("ID", 1f);
				cDTable3.AddFloat("StartTime", 0f);
				cDTable3.AddFloat("Duration", -1f);
				cDTable3.AddFloat("Type", EnumToFloat(EffectElementType.ET_ZoneEffect));
				cDTable3.AddFloat("ActorID", 1f);
				cDTable3.AddFloat("OnlyForHost", 1f);
				cDTable3.AddFloat("EffectAttachType", EnumToFloat(ZoneEffectAttachType.ZEAT_Terrain));
				cDTable3.AddString("EffectName", "Effect/Craft/ShaDi/ShaDi");
				cDTable3.AddString("SoundName", "Zone/Zone_JianShuiHua");
				// TerrainHeightLimit is 2, and ControlParticle is set to the float 1.
				cDTable3.AddFloat("TerrainHeightLimit", 2f);
				cDTable3.AddFloat("ControlParticle", 1f);
				// The tuning values come as floor and ceiling pairs: speed from 30 to 350, and
				// particles from 0 to 20.
				cDTable3.AddFloat("SpeedFloor", 30f);
				cDTable3.AddFloat("SpeedCeiling", 350f);
				cDTable3.AddFloat("ParticleFloor", 0f);
				cDTable3.AddFloat("ParticleCeiling", 20f);
			}
		}
	}

	/// <summary>
	/// Builds the effect at offset 7. Actors and elements are identical to offset 5 except that
	/// effect 9 here has a Duration of 1 instead of -1, so a change meant for both definitions must
	/// be made in both methods.
	/// </summary>
	protected virtual void CreateEffectZO7()
	{
		// A ZO_START_ID of 100 gives 107 here; the checked sum throws on overflow.
		int num = checked(ZO_START_ID + 7);
		CDTable cDTable = AddTable(RuntimeServices.op_Addition("Effect_", num));
		if (!RuntimeServices.EqualityOperator(cDTable, null))
		{
			cDTable.AddFloat("ID", num);
			cDTable.AddString("Name", "加速圈触发氮气");
			cDTable.AddFloat("Duration", 3f);
			CDArray cDArray = cDTable.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(cDArray, null))
			{
				CDTable cDTable2 = cDArray.AddTable();
				cDTable2.AddFloat("ID", 1f);
				cDTable2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				cDTable2.AddString("RunTimeID", "RTTI_EATargetID0");
				CDTable cDTable3 = cDArray.AddTable();
				cDTable3.AddFloat("ID", 2f);
				cDTable3.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				cDTable3.AddString("Source", RuntimeServices.op_Addition(mPropSourceStr, "DanQiPenSheRed/DanQiPenSheRed"));
				cDTable3.AddFloat("PrePlay", 1f);
				cDTable3.AddFloat("Hiden", 1f);
				cDTable3.AddFloat("Frozen", 1f);
				CDTable cDTable4 = cDArray.AddTable();
				cDTable4.AddFloat("ID", 3f);
				cDTable4.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				cDTable4.AddString("Source", RuntimeServices.op_Addition(mPropSourceStr, "DanQiZhuangFeng/DanQiZhuangFeng"));
				cDTable4.AddFloat("PrePlay", 1f);
				CDTable cDTable5 = cDArray.AddTable();
				cDTable5.AddFloat("ID", 4f);
				cDTable5.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				cDTable5.AddString("Source", RuntimeServices.op_Addition(mCraftSourceStr, "XuanFeng/XuanFeng"));
				cDTable5.AddFloat("PrePlay", 1f);
			}
			CDArray cDArray2 = cDTable.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(cDArray2, null))
			{
				CDTable cDTable6 = cDArray2.AddTable();
				cDTable6.AddFloat("ID", 1f);
				cDTable6.AddFloat("StartTime", 0f);
				cDTable6.AddFloat("Duration", 1f);
				cDTable6.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
				cDTable6.AddFloat("ActorID", 2f);
				cDTable6.AddFloat("AnchorActorID", 1f);
				// This is the same sixteen-entry node list, in the same order, as in the other
				// nitro-style definitions.
				CDArray cDArray3 = cDTable6.AddArray("AnchorNodes");
				if (!RuntimeServices.EqualityOperator(cDArray3, null))
				{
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
				CDTable cDTable7 = cDArray2.AddTable();
				cDTable7.AddFloat("ID", 2f);
				cDTable7.AddFloat("StartTime", 0f);
				cDTable7.AddFloat("Duration", 1f);
				cDTable7.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				cDTable7.AddFloat("ActorID", 3f);
				cDTable7.AddFloat("AnchorActorID", 1f);
				cDTable7.AddString("AnchorNode", "Scene Root/ROOT/center");
				// Listeners again holds only the number 1, matching both actor 1 and effect 1.
				CDArray cDArray4 = cDTable7.AddArray("Listeners");
				if (!RuntimeServices.EqualityOperator(cDArray4, null))
				{
					cDArray4.AddFloat(1f);
				}
				CDTable cDTable8 = cDArray2.AddTable();
				cDTable8.AddFloat("ID", 3f);
				cDTable8.AddFloat("StartTime", 0f);
				cDTable8.AddFloat("Duration", 1f);
				cDTable8.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
				cDTable8.AddFloat("ActorID", 1f);
				cDTable8.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));
				cDTable8.AddString("RunTimeForce", "RTTI_EEParamVector30");
				// The force components here are 0, 0 and 10, matching offset 5.
				CDArray cDArray5 = cDTable8.AddArray("Force");
				if (!RuntimeServices.EqualityOperator(cDArray5, null))
				{
					cDArray5.AddFloat(0f);
					cDArray5.AddFloat(0f);
					cDArray5.AddFloat(10f);
				}
				CDTable cDTable9 = cDArray2.AddTable();
				cDTable9.AddFloat("ID", 4f);
				cDTable9.AddFloat("StartTime", 0f);
				cDTable9.AddFloat("Duration", 1f);
				cDTable9.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));
				cDTable9.AddFloat("ActorID", 1f);
				cDTable9.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));
				CDTable cDTable10 = cDArray2.AddTable();
				cDTable10.AddFloat("ID", 5f);
				cDTable10.AddFloat("StartTime", 0f);
				cDTable10.AddFloat("Duration", 1f);
				cDTable10.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
				cDTable10.AddFloat("ActorID", 1f);
				cDTable10.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingXuanZhuan));
				CDTable cDTable11 = cDArray2.AddTable();
				cDTable11.AddFloat("ID", 6f);
				cDTable11.AddFloat("StartTime", 0f);
				cDTable11.AddFloat("Duration", 1f);
				cDTable11.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				cDTable11.AddFloat("ActorID", 4f);
				cDTable11.AddFloat("AnchorActorID", 1f);
				cDTable11.AddString("AnchorNode", "Scene Root/ROOT/center");
				CDTable cDTable12 = cDArray2.AddTable();
				cDTable12.AddFloat("ID", 8f);
				cDTable12.AddFloat("StartTime", 0f);
				cDTable12.AddFloat("Duration", 1f);
				cDTable12.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
				cDTable12.AddFloat("ActorID", 1f);
				cDTable12.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
				cDTable12.AddFloat("StopSmooth", 1f);
				cDTable12.AddFloat("StopSmoothTime", 1f);
				// Effect 9 runs for 1, unlike the -1 given to the same element at offset 5.
				CDTable cDTable13 = cDArray2.AddTable();
				cDTable13.AddFloat("ID", 9f);
				cDTable13.AddFloat("StartTime", 0f);
				cDTable13.AddFloat("Duration", 1f);
				cDTable13.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				cDTable13.AddFloat("ActorID", 3f);
				cDTable13.AddFloat("AnchorActorID", 1f);
				cDTable13.AddString("AnchorNode", "Scene Root/ROOT/center");
				cDTable13.AddString("RunTimeSource", "RTTI_Source0");
			}
		}
	}

	/// <summary>
	/// Builds the effect at offset 8. It is a shorter variant: the top-level Duration is 1.1
	/// against elements of 1, there are only actors 1 to 3, and it adds a sound element and a
	/// condition element.
	/// </summary>
	protected virtual void CreateEffectZO8()
	{
		// A ZO_START_ID of 100 gives 108 here; the checked sum throws on overflow.
		int num = checked(ZO_START_ID + 8);
		CDTable cDTable = AddTable(RuntimeServices.op_Addition("Effect_", num));
		if (!RuntimeServices.EqualityOperator(cDTable, null))
		{
			cDTable.AddFloat("ID", num);
			cDTable.AddString("Name", "地形小喷");
			cDTable.AddFloat("Duration", 1.1f);
			CDArray cDArray = cDTable.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(cDArray, null))
			{
				CDTable cDTable2 = cDArray.AddTable();
				cDTable2.AddFloat("ID", 1f);
				cDTable2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				cDTable2.AddString("RunTimeID", "RTTI_EATargetID0");
				CDTable cDTable3 = cDArray.AddTable();
				cDTable3.AddFloat("ID", 2f);
				cDTable3.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				cDTable3.AddString("Source", RuntimeServices.op_Addition(mPropSourceStr, "DanQiPenSheRed/DanQiPenSheRed"));
				cDTable3.AddFloat("PrePlay", 1f);
				cDTable3.AddFloat("Hiden", 1f);
				cDTable3.AddFloat("Frozen", 1f);
				// There is no actor 4 here, so no element places the craft-prefixed XuanFeng
				// effect.
				CDTable cDTable4 = cDArray.AddTable();
				cDTable4.AddFloat("ID", 3f);
				cDTable4.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				cDTable4.AddString("Source", RuntimeServices.op_Addition(mPropSourceStr, "DanQiZhuangFeng/DanQiZhuangFeng"));
				cDTable4.AddFloat("PrePlay", 1f);
			}
			CDArray cDArray2 = cDTable.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(cDArray2, null))
			{
				CDTable cDTable5 = cDArray2.AddTable();
				cDTable5.AddFloat("ID", 1f);
				cDTable5.AddFloat("StartTime", 0f);
				cDTable5.AddFloat("Duration", 1f);
				cDTable5.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
				cDTable5.AddFloat("ActorID", 2f);
				cDTable5.AddFloat("AnchorActorID", 1f);
				// These are the same sixteen tailpipe node paths as at offsets 5 and 7.
				CDArray cDArray3 = cDTable5.AddArray("AnchorNodes");
				if (!RuntimeServices.EqualityOperator(cDArray3, null))
				{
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
				// Effect 2 attaches actor 3 at the center node but, unlike offsets 5 and 7, adds
				// no Listeners array.
				CDTable cDTable6 = cDArray2.AddTable();
				cDTable6.AddFloat("ID", 2f);
				cDTable6.AddFloat("StartTime", 0f);
				cDTable6.AddFloat("Duration", 1f);
				cDTable6.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				cDTable6.AddFloat("ActorID", 3f);
				cDTable6.AddFloat("AnchorActorID", 1f);
				cDTable6.AddString("AnchorNode", "Scene Root/ROOT/center");
				// This force element gives only the RunTimeForce key string and no literal Force
				// array.
				CDTable cDTable7 = cDArray2.AddTable();
				cDTable7.AddFloat("ID", 3f);
				cDTable7.AddFloat("StartTime", 0f);
				cDTable7.AddFloat("Duration", 1f);
				cDTable7.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
				cDTable7.AddFloat("ActorID", 1f);
				cDTable7.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));
				cDTable7.AddString("RunTimeForce", "RTTI_EEParamVector30");
				CDTable cDTable8 = cDArray2.AddTable();
				cDTable8.AddFloat("ID", 4f);
				cDTable8.AddFloat("StartTime", 0f);
				cDTable8.AddFloat("Duration", 1f);
				cDTable8.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));
				cDTable8.AddFloat("ActorID", 1f);
				cDTable8.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));
				// The sound element names its actor through TargetEffectActorID rather than
				// ActorID. Its value of 1 still refers to the player craft.
				CDTable cDTable9 = cDArray2.AddTable();
				cDTable9.AddFloat("ID", 5f);
				cDTable9.AddFloat("StartTime", 0f);
				cDTable9.AddFloat("Duration", 1f);
				cDTable9.AddFloat("Type", EnumToFloat(EffectElementType.ET_PlaySound));
				cDTable9.AddFloat("TargetEffectActorID", 1f);
				cDTable9.AddString("SoundName", "MiniN2o");
				// Effect 6 is a condition element with Condition set to 1 and ConditionParam set
				// to the HoldUpKey value. It names no actor.
				CDTable cDTable10 = cDArray2.AddTable();
				cDTable10.AddFloat("ID", 6f);
				cDTable10.AddFloat("StartTime", 0f);
				cDTable10.AddFloat("Duration", 1f);
				cDTable10.AddFloat("Type", EnumToFloat(EffectElementType.ET_Condition));
				cDTable10.AddFloat("Condition", 1f);
				cDTable10.AddFloat("ConditionParam", EnumToFloat(EffectConditionType.ECT_HoldUpKey));
				// Effect 8 plays the speedup animation with the same smooth-stop settings as at
				// offsets 5 and 7. There is no effect 5 animation or effect 7 in this definition.
				CDTable cDTable11 = cDArray2.AddTable();
				cDTable11.AddFloat("ID", 8f);
				cDTable11.AddFloat("StartTime", 0f);
				cDTable11.AddFloat("Duration", 1f);
				cDTable11.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
				cDTable11.AddFloat("ActorID", 1f);
				cDTable11.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
				cDTable11.AddFloat("StopSmooth", 1f);
				cDTable11.AddFloat("StopSmoothTime", 1f);
			}
		}
	}

	/// <summary>
	/// Builds the effect at offset 9. A single player craft actor receives one force element, and
	/// both the effect and the element are given a Duration of -1.
	/// </summary>
	protected virtual void CreateEffectZO9()
	{
		// A ZO_START_ID of 100 gives 109 here; the checked sum throws on overflow.
		int num = checked(ZO_START_ID + 9);
		CDTable cDTable = AddTable(RuntimeServices.op_Addition("Effect_", num));
		if (!RuntimeServices.EqualityOperator(cDTable, null))
		{
			cDTable.AddFloat("ID", num);
			cDTable.AddString("Name", "地形重力");
			cDTable.AddFloat("Duration", -1f);
			CDArray cDArray = cDTable.AddArray("Actors");
			if (!RuntimeServices.EqualityOperator(cDArray, null))
			{
				CDTable cDTable2 = cDArray.AddTable();
				cDTable2.AddFloat("ID", 1f);
				cDTable2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				cDTable2.AddString("RunTimeID", "RTTI_EATargetID0");
			}
			CDArray cDArray2 = cDTable.AddArray("Effects");
			if (!RuntimeServices.EqualityOperator(cDArray2, null))
			{
				// The one element keeps ID 3 even though it is the only entry, since IDs are
				// written explicitly.
				CDTable cDTable3 = cDArray2.AddTable();
				cDTable3.AddFloat("ID", 3f);
				cDTable3.AddFloat("StartTime", 0f);
				cDTable3.AddFloat("Duration", -1f);
				cDTable3.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
				cDTable3.AddFloat("ActorID", 1f);
				// This is the only force element in this code that uses absolute rather than
				// relative coordinates, and it has no RunTimeForce key.
				cDTable3.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Absoluted));
				// The three components are 0, -20 and 0, so only the second component is nonzero
				// and it is negative, unlike the relative force of 0, 0, 10 used elsewhere.
				CDArray cDArray3 = cDTable3.AddArray("Force");
				if (!RuntimeServices.EqualityOperator(cDArray3, null))
				{
					cDArray3.AddFloat(0f);
					cDArray3.AddFloat(-20f);
					cDArray3.AddFloat(0f);
				}
			}
		}
	}
}
