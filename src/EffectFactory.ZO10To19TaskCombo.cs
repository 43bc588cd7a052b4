/*
 * Builds built-in effect templates ZO_START_ID+10 through +19 and one combo template at
 * TASK_START_ID+2, each as a table named "Effect_" plus its id, obtained from AddTable. Every
 * template stores ID, Name and Duration, then an Actors array and an Effects array. Each element
 * in the Effects array points back at actors by ActorID and, for attachments, AnchorActorID. Some
 * templates chain others through ET_CreateEffect elements that carry a template id: 12 launches 14
 * and 15, and 18 launches 19 and 15, so those ids must stay in step. No method here calls another,
 * and each one writes nothing when AddTable returns null.
 */
using System;
//存放所有程序内建粒子效果模板的地方
public partial class EffectFactory
{
	/// <summary>
	/// Builds template ZO_START_ID+10 with four actors and nine effect elements. The actors are the
	/// player craft, found through a runtime key, and three scene effects loaded from prefixed
	/// paths. The elements attach, push, animate and sample around actor 1. Most elements use
	/// Duration -1, the same value as the template, while the two animations and the whirl
	/// attachment use 1.
	/// </summary>
	protected virtual void CreateEffectZO10()
	{
		// The id is the start value plus a fixed offset; with a start of 1000 it would be 1010 and
		// the key "Effect_1010", so another method using the same offset would produce the same
		// key.
		int id = ((int)ZO_START_ID) + 10;
		CDTable idTable = AddTable("Effect_" + id);
		// If AddTable gives null, the method ends without writing anything for this id.
		if (idTable != null)
		{
			idTable.AddFloat("ID", id);
			idTable.AddString("Name", "地形持续氮气极限");
			idTable.AddFloat("Duration", -1);
			//目标列表
			CDArray tableArray = idTable.AddArray("Actors");
			if (tableArray != null)
			{
				
				//使用我方战机作为施加目标
				CDTable ss = tableArray.AddTable();
				ss.AddFloat("ID", 1);
				ss.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				ss.AddString("RunTimeID", "RTTI_EATargetID0");

				//底部光片
				CDTable effect1 = tableArray.AddTable();
				effect1.AddFloat("ID", 2);
				effect1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				effect1.AddString("Source", mPropSourceStr + "DanQiPenShe/DanQiPenShe");
				effect1.AddFloat("PrePlay", 1);
				effect1.AddFloat("Hiden", 1);
				effect1.AddFloat("Frozen", 1);

				//氮气喷射
				CDTable effect2 = tableArray.AddTable();
				effect2.AddFloat("ID", 3);
				effect2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				effect2.AddString("Source", mPropSourceStr + "DanQiZhuangFeng/DanQiZhuangFeng");
				effect2.AddFloat("PrePlay", 1);

				//漩涡
				CDTable effect3 = tableArray.AddTable();
				effect3.AddFloat("ID", 4);
				effect3.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				effect3.AddString("Source", mCraftSourceStr + "XuanFeng/XuanFeng");
				effect3.AddFloat("PrePlay", 1);
			}

			//效果列表
			CDArray effectArray = idTable.AddArray("Effects");
			if (effectArray != null)
			{
				//尾焰
				CDTable effect1 = effectArray.AddTable();
				effect1.AddFloat("ID", 1);
				effect1.AddFloat("StartTime", 0);
				effect1.AddFloat("Duration", -1);
				effect1.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
				effect1.AddFloat("ActorID", 2);
				effect1.AddFloat("AnchorActorID", 1);
				CDArray param = effect1.AddArray("AnchorNodes");
				if (param != null)
				{
					param.AddString(mEffectRootStr + "tailpipe_1");
					param.AddString(mEffectRootStr + "tailpipe_2");
					param.AddString(mEffectRootStr + "tailpipe_3");
					param.AddString(mEffectRootStr + "tailpipe_4");
					// These strings differ only by letter case ("effect 1" against "Effect 1") or
					// by the extra WingL01/WingL02 or WingR01/WingR02 levels, so each one is a
					// separate entry in the list.
					param.AddString(mEffectRootStrDeep + "wingL/effect 1/tailpipe_1");
					param.AddString(mEffectRootStrDeep + "wingR/effect 2/tailpipe_2");
					param.AddString(mEffectRootStrDeep + "wingLF/effect 3/tailpipe_3");
					param.AddString(mEffectRootStrDeep + "wingRF/effect 4/tailpipe_4");
					param.AddString(mEffectRootStrDeep + "wingL/Effect 1/tailpipe_5");
					param.AddString(mEffectRootStrDeep + "wingR/Effect 2/tailpipe_6");
					param.AddString(mEffectRootStrDeep + "wingLF/Effect 3/tailpipe_7");
					param.AddString(mEffectRootStrDeep + "wingRF/Effect 4/tailpipe_8");
					param.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingLF/Effect 3/tailpipe_7");
					param.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingRF/Effect 4/tailpipe_8");
					param.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingL/Effect 1/tailpipe_5");
					param.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingR/Effect 2/tailpipe_6");
				}
				//底部光片
				CDTable effect2 = effectArray.AddTable();
				effect2.AddFloat("ID", 2);
				effect2.AddFloat("StartTime", 0);
				effect2.AddFloat("Duration", -1);
				effect2.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				effect2.AddFloat("ActorID", 3);
				effect2.AddFloat("AnchorActorID", 1);
				effect2.AddString("AnchorNode", "Scene Root/ROOT/center");
				CDArray listeners = effect2.AddArray("Listeners");
				if (listeners != null) listeners.AddFloat(1);

				//燃烧力
				CDTable effect3 = effectArray.AddTable();
				effect3.AddFloat("ID", 3);
				effect3.AddFloat("StartTime", 0);
				effect3.AddFloat("Duration", -1);
				effect3.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
				effect3.AddFloat("ActorID", 1);
				effect3.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));
				CDArray param3 = effect3.AddArray("Force");
				if (param3 != null)
				{
					param3.AddFloat(0);
					param3.AddFloat(0);
					param3.AddFloat(60);
				}

				//镜头拉伸
				CDTable effect4 = effectArray.AddTable();
				effect4.AddFloat("ID", 4);
				effect4.AddFloat("StartTime", 0);
				effect4.AddFloat("Duration", -1);
				effect4.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));
				effect4.AddFloat("ActorID", 1);
				effect4.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));

				//飞起状态保持
				CDTable effect5 = effectArray.AddTable();
				effect5.AddFloat("ID", 5);
				effect5.AddFloat("StartTime", 0);
				effect5.AddFloat("Duration", 1);
				effect5.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
				effect5.AddFloat("ActorID", 1);
				effect5.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingXuanZhuan));

				//漩涡
				CDTable effect6 = effectArray.AddTable();
				effect6.AddFloat("ID", 6);
				effect6.AddFloat("StartTime", 0);
				effect6.AddFloat("Duration", 1);
				effect6.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				effect6.AddFloat("ActorID", 4);
				effect6.AddFloat("AnchorActorID", 1);
				effect6.AddString("AnchorNode", "Scene Root/ROOT/center");

				//飞机加速状态
				CDTable effect7 = effectArray.AddTable();
				effect7.AddFloat("ID", 8);
				effect7.AddFloat("StartTime", 0);
				effect7.AddFloat("Duration", 1);
				effect7.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
				effect7.AddFloat("ActorID", 1);
				effect7.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
				// StopSmooth and StopSmoothTime appear only on this animation element in the file;
				// the other SkeletonAnim elements leave them out.
				effect7.AddFloat("StopSmooth", 1);
				effect7.AddFloat("StopSmoothTime", 1);

				//景深模糊
				CDTable effect8 = effectArray.AddTable();
				effect8.AddFloat("ID", 9);
				effect8.AddFloat("StartTime", 0);
				effect8.AddFloat("Duration", -1);
				effect8.AddFloat("Type", EnumToFloat(EffectElementType.ET_ShiftPickTexture));
				effect8.AddFloat("ActorID", 1);
				effect8.AddString("LayerName", "Shadow");
				CDArray tParam = effect8.AddArray("PickRay");
				if (tParam != null)
				{
					//起始点
					tParam.AddFloat(0);
					tParam.AddFloat(-1);
					tParam.AddFloat(0);
				}
				tParam = effect8.AddArray("TexX1");
				if (tParam != null)
				{
					//右侧U坐标（左）
					tParam.AddFloat((float)0.5);
					tParam.AddFloat(0);

				}
				tParam = effect8.AddArray("TexX2");
				if (tParam != null)
				{
					//左侧U坐标（右）
					tParam.AddFloat((float)0.5);
					tParam.AddFloat((float)0.5);
				}

				//摇杆力
				CDTable effect9 = effectArray.AddTable();
				// Element 10 attaches actor 3 to the same center node as element 2 but adds
				// RunTimeSource "RTTI_Source0", so actor 3 is the target of two attach elements in
				// this template.
				effect9.AddFloat("ID", 10);
				effect9.AddFloat("StartTime", 0);
				effect9.AddFloat("Duration", -1);
				effect9.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				effect9.AddFloat("ActorID", 3);
				effect9.AddFloat("AnchorActorID", 1);
				effect9.AddString("AnchorNode", "Scene Root/ROOT/center");
				effect9.AddString("RunTimeSource", "RTTI_Source0");
			}
		}
	}

	/// <summary>
	/// Template ZO_START_ID+11 runs for half a second on the player craft with two elements. One is
	/// a camera animation, named by a prop-prefixed camera path and a clip name. The other is a
	/// slow-down with AcordTime 1 and TargetTime 0.5. The template's 0.5 and the elements' Duration
	/// 1 are stored exactly as given.
	/// </summary>
	protected virtual void CreateEffectZO11()
	{

		int id = ((int)ZO_START_ID) + 11;
		CDTable idTable = AddTable("Effect_" + id);
		if (idTable != null)
		{
			idTable.AddFloat("ID", id);
			idTable.AddString("Name", "撞箱");
			idTable.AddFloat("Duration", 0.5f);
			//目标列表
			CDArray tableArray = idTable.AddArray("Actors");
			if (tableArray != null)
			{
				//使用我方战机作为施加目标
				CDTable ss = tableArray.AddTable();
				ss.AddFloat("ID", 1);
				ss.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				ss.AddString("RunTimeID", "RTTI_EATargetID0");
			}
			//效果列表
			CDArray effectArray = idTable.AddArray("Effects");
			if (effectArray != null)
			{
				//镜头撞击
				CDTable effect3 = effectArray.AddTable();
				effect3.AddFloat("ID", 1);
				effect3.AddFloat("StartTime", 0);
				effect3.AddFloat("Duration", 1);
				effect3.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraAnimation));
				effect3.AddFloat("ActorID", 1);
				// The camera is given as a path here rather than as an entry in Actors, even
				// though ActorID still names actor 1.
				effect3.AddString("Camera", mPropSourceStr + "JingTou/JingTou");
				effect3.AddString("Animation", "JingTouXiaoZhen");

				//大力减速系统
				CDTable effect9 = effectArray.AddTable();
				effect9.AddFloat("ID", 9);
				effect9.AddFloat("StartTime", 0);
				effect9.AddFloat("Duration", 1);
				effect9.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsSlowDown));
				effect9.AddFloat("ActorID", 1);
				effect9.AddFloat("AcordTime", 1);
				effect9.AddFloat("TargetTime", (float)0.5);
			}
		}
	}

	/// <summary>
	/// Template ZO_START_ID+12 pairs an absolute-coordinate force, whose vector is given by the key
	/// "RTTI_EEParamVector30", with two ET_CreateEffect elements. Both have Duration 0 and TargetID
	/// 1, and they launch templates ZO_START_ID+14 and +15. Template 18 has the same shape but
	/// launches +19 instead of +14, so renumbering 14, 15 or 19 means updating both callers.
	/// </summary>
	protected virtual void CreateEffectZO12()
	{

		int id = ((int)ZO_START_ID) + 12;
		CDTable idTable = AddTable("Effect_" + id);
		if (idTable != null)
		{
			idTable.AddFloat("ID", id);
			idTable.AddString("Name", "水柱场景力");
			idTable.AddFloat("Duration", (float)0.5);
			//目标列表
			CDArray tableArray = idTable.AddArray("Actors");
			if (tableArray != null)
			{
				//使用我方战机作为施加目标
				CDTable ss = tableArray.AddTable();
				ss.AddFloat("ID", 1);
				ss.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				ss.AddString("RunTimeID", "RTTI_EATargetID0");
			}
			//效果列表
			CDArray effectArray = idTable.AddArray("Effects");
			if (effectArray != null)
			{
				//飞机震动效果（强）角度
				CDTable effect1 = effectArray.AddTable();
				effect1.AddFloat("ID", 1);
				effect1.AddFloat("StartTime", 0);
				effect1.AddFloat("Duration", 1);
				effect1.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
				effect1.AddFloat("ActorID", 1);
				effect1.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Absoluted));
				effect1.AddString("RunTimeForce", "RTTI_EEParamVector30");
				//飞机震动效果（强）距离
				CDTable effect2 = effectArray.AddTable();
				effect2.AddFloat("ID", 2);
				effect2.AddFloat("StartTime", 0);
				effect2.AddFloat("Duration", 0);
				effect2.AddFloat("Type", EnumToFloat(EffectElementType.ET_CreateEffect));
				effect2.AddFloat("EffectTemplateID", ZO_START_ID + 14);
				effect2.AddFloat("TargetID", 1);
				// 水柱撞击光片创建
				CDTable effect3 = effectArray.AddTable();
				effect3.AddFloat("ID", 3);
				effect3.AddFloat("StartTime", 0);
				effect3.AddFloat("Duration", 0);
				effect3.AddFloat("Type", EnumToFloat(EffectElementType.ET_CreateEffect));
				effect3.AddFloat("EffectTemplateID", ZO_START_ID + 15);
				effect3.AddFloat("TargetID", 1);
			}
		}
	}
	/// <summary>
	/// Template ZO_START_ID+14 runs for 2 on the player craft. The splash scene effect sits at the
	/// bottom pipe node from 0 to 0.75, and the screen billboard runs from 0.1 to 1.0 (start 0.1
	/// plus duration 0.9). A lift animation runs from 0 to 1.
	/// </summary>
	protected virtual void CreateEffectZO14()
	{

		int id = ((int)ZO_START_ID) + 14;
		CDTable idTable = AddTable("Effect_" + id);
		if (idTable != null)
		{
			idTable.AddFloat("ID", id);
			idTable.AddString("Name", "水柱撞击1");
			idTable.AddFloat("Duration", 2);
			//目标列表
			CDArray tableArray = idTable.AddArray("Actors");
			if (tableArray != null)
			{
				//使用我方战机作为施加目标
				CDTable ss = tableArray.AddTable();
				ss.AddFloat("ID", 1);
				ss.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				ss.AddString("RunTimeID", "RTTI_EATargetID0");

				//底部光片
				CDTable effect1 = tableArray.AddTable();
				effect1.AddFloat("ID", 2);
				effect1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				// Both extra actors load from the zone prefix and start with Hiden and Frozen set,
				// and neither sets PrePlay.
				effect1.AddString("Source", mZoneSourceStr + "ZhuangShuiHua/ZhuangShuiHua");
				effect1.AddFloat("Hiden", 1);
				effect1.AddFloat("Frozen", 1);

				//撞击屏幕水流2d图
				CDTable effect2 = tableArray.AddTable();
				effect2.AddFloat("ID", 3);
				effect2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
				effect2.AddString("Source", mZoneSourceStr + "ZhuangShuiHuaScr/ZhuangShuiHuaScr");
				effect2.AddFloat("Hiden", 1);
				effect2.AddFloat("Frozen", 1);
			}
			//效果列表
			CDArray effectArray = idTable.AddArray("Effects");
			if (effectArray != null)
			{
				//氮气喷射
				CDTable effect1 = effectArray.AddTable();
				effect1.AddFloat("ID", 1);
				effect1.AddFloat("StartTime", 0);
				effect1.AddFloat("Duration", (float)0.75);
				effect1.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				effect1.AddFloat("ActorID", 2);
				effect1.AddFloat("AnchorActorID", 1);
				effect1.AddString("AnchorNode", "Scene Root/ROOT/carbone/MODE/effect/bottompipe_1");
				CDArray listeners = effect1.AddArray("Listeners");
				if (listeners != null) listeners.AddFloat(1);
				//撞击屏幕水流2d图
				CDTable effect2 = effectArray.AddTable();
				effect2.AddFloat("ID", 2);
				effect2.AddFloat("StartTime", (float)0.1);
				effect2.AddFloat("Duration", (float)0.9);
				effect2.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				effect2.AddFloat("ActorID", 3);
				effect2.AddFloat("AnchorActorID", 1);
				//飞机飞起状态保持
				CDTable effect3 = effectArray.AddTable();
				// Element ids jump from 2 to 4 here, and 4 is the value that identifies this
				// animation element.
				effect3.AddFloat("ID", 4);
				effect3.AddFloat("StartTime", 0);
				effect3.AddFloat("Duration", 1);
				effect3.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
				effect3.AddFloat("ActorID", 1);
				effect3.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingShangYao));
			}
		}
	}

	/// <summary>
	/// Template ZO_START_ID+15 is the only one here whose actor is the player character rather than
	/// the craft. It plays the character "finish" animation for 1 with Rewind 1. Templates 12 and
	/// 18 both create it, so edits here affect both chains.
	/// </summary>
	protected virtual void CreateEffectZO15()
	{

		int id = ((int)ZO_START_ID) + 15;
		CDTable idTable = AddTable("Effect_" + id);
		if (idTable != null)
		{
			idTable.AddFloat("ID", id);
			idTable.AddString("Name", "水柱撞击2");
			idTable.AddFloat("Duration", 2);
			//目标列表
			CDArray tableArray = idTable.AddArray("Actors");
			if (tableArray != null)
			{
				//使用我方角色作为施加目标
				CDTable ss = tableArray.AddTable();
				ss.AddFloat("ID", 1);
				ss.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCharacter));
				ss.AddString("RunTimeID", "RTTI_EATargetID0");
			}
			//效果列表
			CDArray effectArray = idTable.AddArray("Effects");
			if (effectArray != null)
			{
				//飞机飞起状态保持
				CDTable effect1 = effectArray.AddTable();
				effect1.AddFloat("ID", 1);
				effect1.AddFloat("StartTime", 0);
				effect1.AddFloat("Duration", 1);
				effect1.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
				effect1.AddFloat("ActorID", 1);
				effect1.AddFloat("AnimID", EnumToFloat(ECharAnim.finish));
				effect1.AddFloat("Rewind", 1);
			}
		}
	}

	/// <summary>
	/// Template ZO_START_ID+13 holds one ET_PhsHighSky element on the player craft, whose Duration
	/// of 1 equals the template's.
	/// </summary>
	protected virtual void CreateEffectZO13()
	{
		int id = ((int)ZO_START_ID) + 13;
		CDTable idTable = AddTable("Effect_" + id);
		if (idTable != null)
		{
			idTable.AddFloat("ID", id);
			idTable.AddString("Name", "高空镜头");
			idTable.AddFloat("Duration", 1);
			//目标列表
			CDArray tableArray = idTable.AddArray("Actors");
			if (tableArray != null)
			{
				//使用我方战机作为施加目标
				CDTable ss = tableArray.AddTable();
				ss.AddFloat("ID", 1);
				ss.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				ss.AddString("RunTimeID", "RTTI_EATargetID0");
			}
			//效果列表
			CDArray effectArray = idTable.AddArray("Effects");
			if (effectArray != null)
			{
				//1号镜头高空动画
				CDTable effect1 = effectArray.AddTable();
				effect1.AddFloat("ID", 1);
				effect1.AddFloat("StartTime", 0);
				effect1.AddFloat("Duration", 1);
				effect1.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsHighSky));
				effect1.AddFloat("ActorID", 1);
			}
		}
	}

	/// <summary>
	/// Template ZO_START_ID+16 targets a runtime object whose type and id both come from runtime
	/// keys, not the player craft. Its one zone element loads a fixed effect path and sound name
	/// and sets OnlyForHost and ControlParticle. It stores TerrainHeightLimit 2 and two
	/// floor-to-ceiling ranges: speed 30 to 350 and particle 0 to 20.
	/// </summary>
	protected virtual void CreateEffectZO16()
	{
		int id = ((int)ZO_START_ID) + 16;
		CDTable idTable = AddTable("Effect_" + id);
		if (idTable != null)
		{
			idTable.AddFloat("ID", id);
			idTable.AddString("Name", "雪地（地形效果)");
			idTable.AddFloat("Duration", -1);
			//目标列表
			CDArray tableArray = idTable.AddArray("Actors");
			if (tableArray != null)
			{
				//整体地形
				CDTable ss = tableArray.AddTable();
				ss.AddFloat("ID", 1);
				ss.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
				ss.AddString("RunTimeType", "RTTI_EATargetType0");
				ss.AddString("RunTimeID", "RTTI_EATargetID0");
			}
			//效果列表
			CDArray effectArray = idTable.AddArray("Effects");
			if (effectArray != null)
			{
				//地形效果
				CDTable effect1 = effectArray.AddTable();
				effect1.AddFloat("ID", 1);
				effect1.AddFloat("StartTime", 0);
				effect1.AddFloat("Duration", -1);
				effect1.AddFloat("Type", EnumToFloat(EffectElementType.ET_ZoneEffect));
				effect1.AddFloat("ActorID", 1);
				effect1.AddFloat("OnlyForHost", (float)1);
				effect1.AddFloat("EffectAttachType", EnumToFloat(ZoneEffectAttachType.ZEAT_Terrain));
				// These two paths are full literals, not joined to a prefix field as the Source
				// paths elsewhere in this file are.
				effect1.AddString("EffectName", "Effect/Zone/JianXueHua/JianXueHua");
				effect1.AddString("SoundName", "Zone/Zone_JianShuiHua");
				effect1.AddFloat("TerrainHeightLimit", (float)2);
				effect1.AddFloat("ControlParticle", (float)1);
				effect1.AddFloat("SpeedFloor", 30);
				effect1.AddFloat("SpeedCeiling", 350);
				effect1.AddFloat("ParticleFloor", 0);
				effect1.AddFloat("ParticleCeiling", 20);
			}
		}
	}


	/// <summary>
	/// Template ZO_START_ID+17 repeats the force element of template 12, with the same runtime
	/// vector key and absolute coordinates. Here both the template and the element have Duration
	/// -1, and no other templates are launched.
	/// </summary>
	protected virtual void CreateEffectZO17()
	{
		int id = ((int)ZO_START_ID) + 17;
		CDTable idTable = AddTable("Effect_" + id);
		if (idTable != null)
		{
			idTable.AddFloat("ID", id);
			idTable.AddString("Name", "大风吹场景力");
			idTable.AddFloat("Duration", -1);
			//目标列表
			CDArray tableArray = idTable.AddArray("Actors");
			if (tableArray != null)
			{
				//使用我方战机作为施加目标
				CDTable ss = tableArray.AddTable();
				ss.AddFloat("ID", 1);
				ss.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				ss.AddString("RunTimeID", "RTTI_EATargetID0");
			}
			//效果列表
			CDArray effectArray = idTable.AddArray("Effects");
			if (effectArray != null)
			{
				//飞机震动效果（强）角度
				CDTable effect1 = effectArray.AddTable();
				effect1.AddFloat("ID", 1);
				effect1.AddFloat("StartTime", 0);
				effect1.AddFloat("Duration", -1);
				effect1.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
				effect1.AddFloat("ActorID", 1);
				effect1.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Absoluted));
				effect1.AddString("RunTimeForce", "RTTI_EEParamVector30");
			}
		}

	}
	/// <summary>
	/// Template ZO_START_ID+18 mirrors template 12 step for step. It differs only in its Name and
	/// in its first chained template, +19 instead of +14. Its second chain still points at +15, the
	/// character template.
	/// </summary>
	protected virtual void CreateEffectZO18()
	{
		int id = ((int)ZO_START_ID) + 18;
		CDTable idTable = AddTable("Effect_" + id);
		if (idTable != null)
		{
			idTable.AddFloat("ID", id);
			idTable.AddString("Name", "气柱场景力");
			idTable.AddFloat("Duration", (float)0.5);
			//目标列表
			CDArray tableArray = idTable.AddArray("Actors");
			if (tableArray != null)
			{
				//使用我方战机作为施加目标
				CDTable ss = tableArray.AddTable();
				ss.AddFloat("ID", 1);
				ss.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				ss.AddString("RunTimeID", "RTTI_EATargetID0");
			}
			//效果列表
			CDArray effectArray = idTable.AddArray("Effects");
			if (effectArray != null)
			{
				//飞机震动效果（强）角度
				CDTable effect1 = effectArray.AddTable();
				effect1.AddFloat("ID", 1);
				effect1.AddFloat("StartTime", 0);
				effect1.AddFloat("Duration", 1);
				effect1.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
				effect1.AddFloat("ActorID", 1);
				effect1.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Absoluted));
				effect1.AddString("RunTimeForce", "RTTI_EEParamVector30");
				//飞机震动效果（强）距离
				CDTable effect2 = effectArray.AddTable();
				effect2.AddFloat("ID", 2);
				effect2.AddFloat("StartTime", 0);
				effect2.AddFloat("Duration", 0);
				effect2.AddFloat("Type", EnumToFloat(EffectElementType.ET_CreateEffect));
				effect2.AddFloat("EffectTemplateID", ZO_START_ID + 19);
				effect2.AddFloat("TargetID", 1);
				// 水柱撞击光片创建
				CDTable effect3 = effectArray.AddTable();
				effect3.AddFloat("ID", 3);
				effect3.AddFloat("StartTime", 0);
				effect3.AddFloat("Duration", 0);
				effect3.AddFloat("Type", EnumToFloat(EffectElementType.ET_CreateEffect));
				effect3.AddFloat("EffectTemplateID", ZO_START_ID + 15);
				effect3.AddFloat("TargetID", 1);
			}
		}
	}

	/// <summary>
	/// Template ZO_START_ID+19 is template 14 without the screen billboard. The TanTiao scene
	/// effect is attached at the bottom pipe node for 0.75 with Listeners 1, and the same lift
	/// animation appears under element id 4.
	/// </summary>
	protected virtual void CreateEffectZO19()
	{
		int id = ((int)ZO_START_ID) + 19;
		CDTable idTable = AddTable("Effect_" + id);
		if (idTable != null)
		{
			idTable.AddFloat("ID", id);
			idTable.AddString("Name", "气柱撞击1");
			idTable.AddFloat("Duration", 2);
			//目标列表
			CDArray tableArray = idTable.AddArray("Actors");
			if (tableArray != null)
			{
				//使用我方战机作为施加目标
				CDTable ss = tableArray.AddTable();
				ss.AddFloat("ID", 1);
				ss.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				ss.AddString("RunTimeID", "RTTI_EATargetID0");
				//底部光片
				CDTable effect1 = tableArray.AddTable();
				effect1.AddFloat("ID", 2);
				effect1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				effect1.AddString("Source", mZoneSourceStr + "TanTiao/TanTiao");
				effect1.AddFloat("Hiden", 1);
				effect1.AddFloat("Frozen", 1);
			}
			//效果列表
			CDArray effectArray = idTable.AddArray("Effects");
			if (effectArray != null)
			{
				//氮气喷射
				CDTable effect1 = effectArray.AddTable();
				effect1.AddFloat("ID", 1);
				effect1.AddFloat("StartTime", 0);
				effect1.AddFloat("Duration", (float)0.75);
				effect1.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				effect1.AddFloat("ActorID", 2);
				effect1.AddFloat("AnchorActorID", 1);
				effect1.AddString("AnchorNode", "Scene Root/ROOT/carbone/MODE/effect/bottompipe_1");
				CDArray listeners = effect1.AddArray("Listeners");
				if (listeners != null) listeners.AddFloat(1);
				//飞机飞起状态保持
				CDTable effect3 = effectArray.AddTable();
				effect3.AddFloat("ID", 4);
				effect3.AddFloat("StartTime", 0);
				effect3.AddFloat("Duration", 1);
				effect3.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
				effect3.AddFloat("ActorID", 1);
				effect3.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingShangYao));
			}
		}
	}

	//任务1
	protected virtual void CreateEffectTask1()
	{
	}

	//COMBO常驻效果
	protected virtual void CreateComboEffect()
	{
		// This id comes from TASK_START_ID rather than ZO_START_ID, as start plus 2. Its one
		// billboard actor loads from the race prefix, and its single particle animation lasts 2,
		// equal to the template Duration.
		int id = ((int)TASK_START_ID) + 2;
		CDTable idTable = AddTable("Effect_" + id);
		if (idTable != null)
		{
			idTable.AddFloat("ID", id);
			idTable.AddString("Name", "Combo");
			idTable.AddFloat("Duration", (float)2);
			//目标列表
			CDArray tableArray = idTable.AddArray("Actors");
			if (tableArray != null)
			{
				//竞速图标
				CDTable ss = tableArray.AddTable();
				ss.AddFloat("ID", 1);
				ss.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
				ss.AddString("Source", mRaceSourceStr + "Combo/Combo");
			}
			//效果列表
			CDArray effectArray = idTable.AddArray("Effects");
			if (effectArray != null)
			{
				//闪光
				CDTable effect1 = effectArray.AddTable();
				effect1.AddFloat("ID", 1);
				effect1.AddFloat("StartTime", 0);
				effect1.AddFloat("Duration", (float)2);
				effect1.AddFloat("Type", EnumToFloat(EffectElementType.ET_ParticleAnim));
				effect1.AddFloat("ActorID", 1);
			}
		}
	}

	//虚拟的main函数，本身什么也不干，子类可以override完成特殊特效的生成
	public virtual void Main()
	{

	}
}
