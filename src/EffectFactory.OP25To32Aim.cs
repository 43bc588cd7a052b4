/*
 * Builds a set of named effect definition tables, one per method: ops 23 and 25 to 32, then four
 * aim entries numbered from AIM_START_ID. Each method asks AddTable for a table called "Effect_"
 * plus its id and skips everything if that returns null. Otherwise it writes ID, Name and
 * Duration, an "Actors" array of actor tables, and usually an "Effects" array of timed elements.
 * Elements refer back to actors only by number, through ActorID, AnchorActorID, PropTarget or the
 * sound keys, so actor IDs and those fields must stay in step. Asset paths join a per-category
 * prefix field with a relative "Folder/File" string. The methods read those shared prefix fields
 * and do not call one another.
 */
using System;

// 特效工厂
public partial class EffectFactory
{
	// 23(测试特效)
	protected virtual void CreateEffectOP23 ()
	{
		// The id is OP_START_ID shifted by 23 and cast to int. With an OP_START_ID of 1000, the
		// table would be named "Effect_1023" and would store ID 1023 as a float.
		int id = (int)(OP_START_ID + 23);
        
		// A null result skips the whole body, so no partial entry is written for this id.
		CDTable etable = AddTable("Effect_" + id);
		if (etable != null)
		{
		    etable.AddFloat("ID", id);
			etable.AddString("Name", "测试");
            etable.AddFloat("Duration", 2.0f);

            // Both actors are screen billboards with Hiden and Frozen set to 1. They differ in ID
            // and in asset path, one under mTaskSourceStr and the other under mZoneSourceStr.
            CDArray actorlist = etable.AddArray("Actors");
            if (actorlist != null)
            {
                CDTable actor1 = actorlist.AddTable();

                // Actor IDs are local to this table. The ActorID fields below select actors by
                // these numbers, so renumbering one side means renumbering the other.
                actor1.AddFloat("ID", 1);
                actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
                actor1.AddString("Source", mTaskSourceStr + "FuWeiZhiYin/FuWeiZhiYin");
                actor1.AddFloat("Hiden", 1);
                actor1.AddFloat("Frozen", 1);

                CDTable actor2 = actorlist.AddTable();

                actor2.AddFloat("ID", 2);
                actor2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
                actor2.AddString("Source", mZoneSourceStr + "FuWeiJingGao/FuWeiJingGao");
                actor2.AddFloat("Hiden", 1);
                actor2.AddFloat("Frozen", 1);
            }

		    // The two elements run back to back. Element 1 covers 0.0 to 0.5 on actor 1 and
		    // element 2 covers 0.5 to 1.0 on actor 2, so the table's 2.0 duration extends past
		    // both.
		    CDArray effectlist = etable.AddArray("Effects");
			if (effectlist != null)
			{
                CDTable effect = effectlist.AddTable();
                
                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0.0f);
                effect.AddFloat("Duration", 0.5f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                effect.AddFloat("ActorID", 1);

                CDTable effect2 = effectlist.AddTable();

                effect2.AddFloat("ID", 2);
                effect2.AddFloat("StartTime", 0.5f);
                effect2.AddFloat("Duration", 0.5f);
                effect2.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                effect2.AddFloat("ActorID", 2);
                // Only this second element carries mIsAcceptExtra, written as the float 1 like the
                // other flags here.
                effect2.AddFloat("mIsAcceptExtra", 1);
            }
		}
	}

    // 25(宠物技能特效)
    protected virtual void CreateEffectOP25()
    {
        // Same id scheme as op 23: OP_START_ID plus 25.
        int id = (int)(OP_START_ID + 25);

        CDTable etable = AddTable("Effect_" + id);
        if (etable != null)
        {
            etable.AddFloat("ID", id);
            etable.AddString("Name", "触发宠物技能特效");
            etable.AddFloat("Duration", 1.1f);

            CDArray actorlist = etable.AddArray("Actors");
            if (actorlist != null)
            {
                // Actor 1 holds no asset. It is described by two RTTI_ strings naming a runtime
                // type and id, which this code stores as text and does not resolve.
                CDTable actor1 = actorlist.AddTable();

                actor1.AddFloat("ID", 1);
                actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
                actor1.AddString("RunTimeType", "RTTI_EATargetType0");
                actor1.AddString("RunTimeID", "RTTI_EATargetID0");

                // Actor 2 is the scene effect asset under mPetSourceStr, with Hiden and Frozen
                // both 0, the opposite of the billboards in op 23.
                CDTable actor2 = actorlist.AddTable();

                actor2.AddFloat("ID", 2);
                actor2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor2.AddString("Source", mPetSourceStr + "PetAbility/PetAbility");
                actor2.AddFloat("Hiden", 0);
                actor2.AddFloat("Frozen", 0);

            }

            CDArray effectlist = etable.AddArray("Effects");
            if (effectlist != null)
            {
                // Element 1 attaches actor 2 onto actor 1 at the node path "root/Effect". Both
                // elements start at 0.0 and last 1.0, inside the table's 1.1 duration.
                CDTable effect = effectlist.AddTable();

                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0.0f);
                effect.AddFloat("Duration", 1.0f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                effect.AddFloat("ActorID", 2);
                effect.AddFloat("AnchorActorID", 1);
                effect.AddString("AnchorNode", "root/Effect");
                // The Listeners array gets the single number 1, but only when AddArray returns
                // non-null. Ops 27, 28 and 29 repeat this pattern.
                CDArray listener0array = effect.AddArray("Listeners");
                if (listener0array != null)
                    listener0array.AddFloat(1);

                // Element 2 runs alongside element 1 on the same actor 2. It names its node and
                // texture through RTTI_ strings rather than literal values.
                CDTable effect2 = effectlist.AddTable();

                effect2.AddFloat("ID", 2);
                effect2.AddFloat("StartTime", 0.0f);
                effect2.AddFloat("Duration", 1.0f);
                effect2.AddFloat("Type", EnumToFloat(EffectElementType.ET_ChangeTexture));
                effect2.AddFloat("ActorID", 2);
                effect2.AddString("RunTimeNode", "RTTI_Node0");
                effect2.AddString("RunTimeTexture", "RTTI_Texture0");
                
            }
        }
    }

    // 26 定向改变自身属性
    protected virtual void CreateEffectOP26()
    {
        int id = (int)(OP_START_ID + 26);

        CDTable etable = AddTable("Effect_" + id);
        if (etable != null)
        {
            etable.AddFloat("ID", id);
            etable.AddString("Name", "定向改自己属性");
            etable.AddFloat("Duration", 0.5f);

            CDArray actorlist = etable.AddArray("Actors");
            if (actorlist != null)
            {
                // Both actors are EAT_PlayerCraft entries given only a RunTimeID: actor 1 takes
                // the executor id string and actor 2 the target id string. No RunTimeType is
                // written for either.
                CDTable actor1 = actorlist.AddTable();

                actor1.AddFloat("ID", 1);
                actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                actor1.AddString("RunTimeID", "RTTI_EAExecutorID0");

                CDTable actor2 = actorlist.AddTable();

                actor2.AddFloat("ID", 2);
                actor2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                actor2.AddString("RunTimeID", "RTTI_EATargetID0");
            }

            CDArray effectlist = etable.AddArray("Effects");
            if (effectlist != null)
            {
                // The property element acts on actor 1, while PropTarget is 2, the number of the
                // target actor above. Changing either actor ID means changing this value too.
                CDTable effect = effectlist.AddTable();

                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0.0f);
                effect.AddFloat("Duration", 1.0f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
                effect.AddFloat("ActorID", 1);
                // Three RTTI_ parameter names feed the property: an int parameter for the type, a
                // float parameter for the value and a second int parameter for the second value.
                // PropertyValueType is set to the literal "Target".
                effect.AddString("RunTimePropertyType", "RTTI_EEParamInt0");
                effect.AddString("RunTimePropertyValue", "RTTI_EEParamFloat0");
                effect.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
                effect.AddFloat("PropTarget", 2);
                effect.AddString("PropertyValueType", "Target");
            }
        }
    }

    // 27 宝石盾牌特效
    protected virtual void CreateEffectOP27()
    {
        // Op 27 and op 28 build the same layout. They differ in Name, in table Duration (3.0 here,
        // 1.0 there) and in the asset folder under mPropSourceStr.
        int id = (int)(OP_START_ID + 27);
        
        CDTable etable = AddTable("Effect_" + id);
        if (etable != null)
        {
            etable.AddFloat("ID", id);
            etable.AddString("Name", "盾牌特效");
            etable.AddFloat("Duration", 3.0f);

            CDArray actorlist = etable.AddArray("Actors");
            if (actorlist != null)
            {
                CDTable actor1 = actorlist.AddTable();

                actor1.AddFloat("ID", 1);
                actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
                actor1.AddString("RunTimeType", "RTTI_EATargetType0");
                actor1.AddString("RunTimeID", "RTTI_EATargetID0");

                CDTable actor2 = actorlist.AddTable();

                actor2.AddFloat("ID", 2);
                actor2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor2.AddString("Source", mPropSourceStr + "BaoShiDunPai/BaoShiDunPai");
                actor2.AddFloat("Hiden", 0);
                actor2.AddFloat("Frozen", 0);
            }

            CDArray effectlist = etable.AddArray("Effects");
            if (effectlist != null)
            {
                // A single attach element places actor 2 at "Scene Root/ROOT/center" on actor 1
                // for 1.0. Its Listeners array then holds 1, as in op 25.
                CDTable effect = effectlist.AddTable();

                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0.0f);
                effect.AddFloat("Duration", 1.0f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                effect.AddFloat("ActorID", 2);
                effect.AddFloat("AnchorActorID", 1);
                effect.AddString("AnchorNode", "Scene Root/ROOT/center");
                CDArray listener0array = effect.AddArray("Listeners");
                if (listener0array != null)
                    listener0array.AddFloat(1);

            }
        }
    }

    // 28 宝石盾牌特效抗击
    protected virtual void CreateEffectOP28()
    {
        // Same structure as op 27, using the defence variant of the shield asset and a table
        // Duration equal to the element's 1.0.
        int id = (int)(OP_START_ID + 28);

        CDTable etable = AddTable("Effect_" + id);
        if (etable != null)
        {
            etable.AddFloat("ID", id);
            etable.AddString("Name", "宝石盾牌特效抗击");
            etable.AddFloat("Duration", 1.0f);

            CDArray actorlist = etable.AddArray("Actors");
            if (actorlist != null)
            {
                CDTable actor1 = actorlist.AddTable();

                actor1.AddFloat("ID", 1);
                actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
                actor1.AddString("RunTimeType", "RTTI_EATargetType0");
                actor1.AddString("RunTimeID", "RTTI_EATargetID0");

                CDTable actor2 = actorlist.AddTable();

                actor2.AddFloat("ID", 2);
                actor2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor2.AddString("Source", mPropSourceStr + "BaoShiDunPaiFangYu/BaoShiDunPaiFangYu");
                actor2.AddFloat("Hiden", 0);
                actor2.AddFloat("Frozen", 0);
            }

            CDArray effectlist = etable.AddArray("Effects");
            if (effectlist != null)
            {
                CDTable effect = effectlist.AddTable();

                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0.0f);
                effect.AddFloat("Duration", 1.0f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                effect.AddFloat("ActorID", 2);
                effect.AddFloat("AnchorActorID", 1);
                effect.AddString("AnchorNode", "Scene Root/ROOT/center");
                CDArray listener0array = effect.AddArray("Listeners");
                if (listener0array != null)
                    listener0array.AddFloat(1);

            }
        }
    }

    // 29 宝石触发特效
    protected virtual void CreateEffectOP29()
    {
        int id = (int)(OP_START_ID + 29);

        CDTable etable = AddTable("Effect_" + id);
        if (etable != null)
        {
            etable.AddFloat("ID", id);
            etable.AddString("Name", "宝石触发特效");
            etable.AddFloat("Duration", 1.1f);

            CDArray actorlist = etable.AddArray("Actors");
            if (actorlist != null)
            {
                // There are three actors: actor 1 is the runtime target, actor 2 a scene effect
                // and actor 3 a screen billboard. Actors 2 and 3 both load from mGemSourceStr; the
                // billboard gets Hiden and Frozen of 1, the scene effect 0.
                CDTable actor1 = actorlist.AddTable();

                actor1.AddFloat("ID", 1);
                actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
                actor1.AddString("RunTimeType", "RTTI_EATargetType0");
                actor1.AddString("RunTimeID", "RTTI_EATargetID0");

                CDTable actor2 = actorlist.AddTable();

                actor2.AddFloat("ID", 2);
                actor2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor2.AddString("Source", mGemSourceStr + "CraftEffect/CraftEffect");
                actor2.AddFloat("Hiden", 0);
                actor2.AddFloat("Frozen", 0);

                CDTable actor3 = actorlist.AddTable();

                actor3.AddFloat("ID", 3);
                actor3.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
                actor3.AddString("Source", mGemSourceStr + "ScreenEffect/ScreenEffect");
                actor3.AddFloat("Hiden", 1);
                actor3.AddFloat("Frozen", 1);

            }

            CDArray effectlist = etable.AddArray("Effects");
            if (effectlist != null)
            {
                // All three elements start at 0.0 and last 1.0. Element 1 attaches actor 2 to
                // actor 1 at the center node, element 2 changes a texture on actor 3, and element
                // 3 attaches actor 3 to actor 1.
                CDTable effect = effectlist.AddTable();

                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0.0f);
                effect.AddFloat("Duration", 1.0f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                effect.AddFloat("ActorID", 2);
                effect.AddFloat("AnchorActorID", 1);
                effect.AddString("AnchorNode", "Scene Root/ROOT/center");
                CDArray listener0array = effect.AddArray("Listeners");
                if (listener0array != null)
                    listener0array.AddFloat(1);

                CDTable effect2 = effectlist.AddTable();

                effect2.AddFloat("ID", 2);
                effect2.AddFloat("StartTime", 0.0f);
                effect2.AddFloat("Duration", 1.0f);
                effect2.AddFloat("Type", EnumToFloat(EffectElementType.ET_ChangeTexture));
                effect2.AddFloat("ActorID", 3);
                effect2.AddString("RunTimeNode", "RTTI_Node0");
                effect2.AddString("RunTimeTexture", "RTTI_Texture0");

                // Unlike element 1, this attach writes no AnchorNode and no Listeners, so only the
                // anchor actor is given.
                CDTable effect3 = effectlist.AddTable();

                effect3.AddFloat("ID", 3);
                effect3.AddFloat("StartTime", 0.0f);
                effect3.AddFloat("Duration", 1.0f);
                effect3.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                effect3.AddFloat("ActorID", 3);
                effect3.AddFloat("AnchorActorID", 1);
            }
        }
    }

    // 30 镜头小震
    protected virtual void CreateEffectOP30()
    {
        // A single actor, the target craft, is declared. The element below plays a named animation
        // clip from a camera asset with that actor as its ActorID.
        int id = (int)(OP_START_ID + 30);

        CDTable etable = AddTable("Effect_" + id);
        if (etable != null)
        {
            etable.AddFloat("ID", id);
            etable.AddString("Name", "镜头小震");
            etable.AddFloat("Duration", 0.5f);

            CDArray actorlist = etable.AddArray("Actors");
            if (actorlist != null)
            {
                CDTable actor1 = actorlist.AddTable();

                actor1.AddFloat("ID", 1);
                actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                actor1.AddString("RunTimeID", "RTTI_EATargetID0");
            }

            CDArray effectlist = etable.AddArray("Effects");
            if (effectlist != null)
            {
                CDTable effect = effectlist.AddTable();

                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0.0f);
                effect.AddFloat("Duration", 1.0f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraAnimation));
                effect.AddFloat("ActorID", 1);
                // The camera asset path reuses mPropSourceStr. Animation holds a bare clip name,
                // not a path.
                effect.AddString("Camera", mPropSourceStr + "JingTou/JingTou");
                effect.AddString("Animation", "JingTouXiaoZhen");

            }
        }
    }

    // 31 竞技场爬升指引
    protected virtual void CreateEffectOP31()
    {
        int id = (int)(OP_START_ID + 31);

        CDTable etable = AddTable("Effect_" + id);
        if (etable != null)
        {
            etable.AddFloat("ID", id);
            etable.AddString("Name", "爬升指引");
            etable.AddFloat("Duration", 3.0f);

            CDArray actorlist = etable.AddArray("Actors");
            if (actorlist != null)
            {
                // The lone billboard writes no Hiden or Frozen keys, unlike the billboards in ops
                // 23 and 29; those keys are simply absent from this actor's table.
                CDTable actor1 = actorlist.AddTable();

                actor1.AddFloat("ID", 1);
                actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
                actor1.AddString("Source", mRaceSourceStr + "PaShengZhiYin/PaShengZhiYin");

            }

            CDArray effectlist = etable.AddArray("Effects");
            if (effectlist != null)
            {
                // One attach element of 1.0 runs on actor 1, well inside the table's 3.0 duration.
                CDTable effect = effectlist.AddTable();

                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0.0f);
                effect.AddFloat("Duration", 1.0f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                effect.AddFloat("ActorID", 1);
            }
        }
    }

    // 32 完成
    protected virtual void CreateEffectOP32()
    {
        int id = (int)(OP_START_ID + 32);

        CDTable etable = AddTable("Effect_" + id);
        if (etable != null)
        {
            etable.AddFloat("ID", id);
            etable.AddString("Name", "完成");
            etable.AddFloat("Duration", 1.0f);

            // The table has a single billboard actor and no Effects array, so no element here
            // refers to actor 1 by its ID.
            CDArray actorlist = etable.AddArray("Actors");
            if (actorlist != null)
            {
                CDTable actor1 = actorlist.AddTable();

                actor1.AddFloat("ID", 1);
                actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
                actor1.AddString("Source", mRaceSourceStr + "WanChenBiSai_web/WanChenBiSai_web");

            }
        }
    }

    // 瞄准
    protected virtual void CreateEffectAim1()
    {
        // The first aim entry uses AIM_START_ID itself; the next three use offsets 1, 2 and 3.
        int id = (int)(AIM_START_ID);

        CDTable etable = AddTable("Effect_" + id);
        if (etable != null)
        {
            etable.AddFloat("ID", id);
            etable.AddString("Name", "瞄准");
            // Duration is -1 both here and on element 1, unlike the positive durations used by
            // every op entry above.
            etable.AddFloat("Duration", -1);

            CDArray actorlist = etable.AddArray("Actors");
            if (actorlist != null)
            {
                CDTable actor1 = actorlist.AddTable();

                actor1.AddFloat("ID", 1);
                actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor1.AddString("Source", mPropSourceStr + "MiaoZhun/MiaoZhun");
            }

            CDArray effectlist = etable.AddArray("Effects");
            if (effectlist != null)
            {
                // Element 1 is the ET_AimSingle element on actor 1. Its fields give a search
                // distance, near and far distances with matching angles, and two RTTI_O_ names for
                // an output type and id.
                CDTable effect = effectlist.AddTable();

                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0.0f);
                effect.AddFloat("Duration", -1.0f);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_AimSingle));
                effect.AddFloat("ActorID", 1);
                // AimTargetType is built as 1 plus 2, so the stored value is 3. Adding another
                // term here changes that number.
                int AimFlag = (int)(1);
                AimFlag += 2;
                effect.AddFloat("AimTargetType", AimFlag);
                // The values pair up as near distance 10 with angle 0.35 and far distance 20 with
                // angle 0.8, both distances below the AimDistance of 70.
                effect.AddFloat("AimDistance", 70);
                effect.AddFloat("NearDistance", 10);
                effect.AddFloat("FarDistance", 20);
                effect.AddFloat("NearAngle", 0.35f);
                effect.AddFloat("FarAngle", 0.8f);
                effect.AddString("RunTimeOutPutType", "RTTI_O_EASTargetType");
                effect.AddString("RunTimeOutPutID", "RTTI_O_EASTargetID");

                // Offset is written as three floats in order: 0, 0.8, 0. If AddArray returns null,
                // the element simply has no Offset entry.
                CDArray AimOffset = effect.AddArray("Offset");
                if (AimOffset != null)
                {
                    AimOffset.AddFloat(0);
                    AimOffset.AddFloat(0.8f);
                    AimOffset.AddFloat(0);
                }

                // This sound element names no actor at all, unlike the sound elements in the next
                // two entries. It sets PlayAlways to 1 with a duration of 1.0.
                CDTable effect2 = effectlist.AddTable();

                effect2.AddFloat("ID", 2);
                effect2.AddFloat("StartTime", 0.0f);
                effect2.AddFloat("Duration", 1.0f);
                effect2.AddFloat("Type", EnumToFloat(EffectElementType.ET_PlaySound));
                effect2.AddFloat("PlayAlways", 1.0f);
                effect2.AddString("SoundName", "Prop/Prop_MiaoZhun");
            }
        }
    }

    // 被瞄准
    protected virtual void CreateEffectAim2()
    {
        // Actor 1 is the runtime target and actor 2 the scene effect attached to it at
        // mEffectRootStr plus "aim". The table and both elements use -1 durations.
        int id = (int)(AIM_START_ID + 1);

        CDTable etable = AddTable("Effect_" + id);
        if (etable != null)
        {
            etable.AddFloat("ID", id);
            etable.AddString("Name", "被瞄准");
            etable.AddFloat("Duration", -1);

            CDArray actorlist = etable.AddArray("Actors");
            if (actorlist != null)
            {
                CDTable actor1 = actorlist.AddTable();

                actor1.AddFloat("ID", 1);
                actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
                actor1.AddString("RunTimeType", "RTTI_EATargetType0");
                actor1.AddString("RunTimeID", "RTTI_EATargetID0");

                CDTable actor2 = actorlist.AddTable();

                actor2.AddFloat("ID", 2);
                actor2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor2.AddString("Source", mPropSourceStr + "BeiMiaoZhun/BeiMiaoZhun");
            }

            CDArray effectlist = etable.AddArray("Effects");
            if (effectlist != null)
            {
                CDTable effect = effectlist.AddTable();

                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0.0f);
                effect.AddFloat("Duration", -1);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                effect.AddFloat("ActorID", 2);
                effect.AddFloat("AnchorActorID", 1);
                effect.AddString("AnchorNode", mEffectRootStr + "aim");

                CDTable effect2 = effectlist.AddTable();

                effect2.AddFloat("ID", 2);
                effect2.AddFloat("StartTime", 0.0f);
                effect2.AddFloat("Duration", -1);
                effect2.AddFloat("Type", EnumToFloat(EffectElementType.ET_PlaySound));
                // The sound is tied to actor 1 through TargetEffectActorID instead of ActorID.
                effect2.AddFloat("TargetEffectActorID", 1);
                effect2.AddString("SoundName", "Prop/Prop_BeiMiaoZhun");
            }
        }
    }

    // 瞄准失败
    protected virtual void CreateEffectAim3()
    {
        // Unlike the other aim entries, this one has a positive duration of 1. It resolves its
        // only actor from the executor strings rather than the target strings.
        int id = (int)(AIM_START_ID + 2);

        CDTable etable = AddTable("Effect_" + id);
        if (etable != null)
        {
            etable.AddFloat("ID", id);
            etable.AddString("Name", "瞄准失败");
            etable.AddFloat("Duration", 1);

            CDArray actorlist = etable.AddArray("Actors");
            if (actorlist != null)
            {
                CDTable actor1 = actorlist.AddTable();

                actor1.AddFloat("ID", 1);
                actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
                actor1.AddString("RunTimeType", "RTTI_EAExecutorType0");
                actor1.AddString("RunTimeID", "RTTI_EAExecutorID0");

            }

            CDArray effectlist = etable.AddArray("Effects");
            if (effectlist != null)
            {
                CDTable effect = effectlist.AddTable();

                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0.0f);
                effect.AddFloat("Duration", 1);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_PlaySound));
                // The sound points at actor 1 through ExecutorEffectActorID, matching the
                // executor-based actor above.
                effect.AddFloat("ExecutorEffectActorID", 1);
                effect.AddString("SoundName", "Prop/Prop_DiuShi");
            }
        }
    }

    // 导弹跟随
    protected virtual void CreateEffectAim4()
    {
        // Same actors, asset and attach element as the second aim entry, including the
        // mEffectRootStr plus "aim" anchor, but with no sound element.
        int id = (int)(AIM_START_ID + 3);

        CDTable etable = AddTable("Effect_" + id);
        if (etable != null)
        {
            etable.AddFloat("ID", id);
            etable.AddString("Name", "导弹跟随");
            etable.AddFloat("Duration", -1);

            CDArray actorlist = etable.AddArray("Actors");
            if (actorlist != null)
            {
                CDTable actor1 = actorlist.AddTable();

                actor1.AddFloat("ID", 1);
                actor1.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
                actor1.AddString("RunTimeType", "RTTI_EATargetType0");
                actor1.AddString("RunTimeID", "RTTI_EATargetID0");

                CDTable actor2 = actorlist.AddTable();

                actor2.AddFloat("ID", 2);
                actor2.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor2.AddString("Source", mPropSourceStr + "BeiMiaoZhun/BeiMiaoZhun");
            }

            CDArray effectlist = etable.AddArray("Effects");
            if (effectlist != null)
            {
                CDTable effect = effectlist.AddTable();

                effect.AddFloat("ID", 1);
                effect.AddFloat("StartTime", 0.0f);
                effect.AddFloat("Duration", -1);
                effect.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                effect.AddFloat("ActorID", 2);
                effect.AddFloat("AnchorActorID", 1);
                effect.AddString("AnchorNode", mEffectRootStr + "aim");

            }
        }
    }
}
