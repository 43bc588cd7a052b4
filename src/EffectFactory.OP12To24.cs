/*
 * Builds the effect definitions numbered 12 through 22, plus 24, above OP_START_ID. Each one is
 * written as a table named "Effect_" followed by that sum, through AddTable. Every method follows
 * one pattern: it writes the table's ID, Name and Duration, then an Actors array of numbered actor
 * tables, then an Effects array of numbered element tables. Those elements point back at actor IDs
 * of the same table through ActorID, AnchorActorID and Listeners. Enum values go through
 * EnumToFloat because every numeric field is stored with AddFloat. Apart from AddTable and the
 * inherited source-path prefixes, the methods touch no shared fields, and each virtual method can
 * be overridden alone by a subclass.
 */
using System;

public partial class EffectFactory
{
    protected virtual void CreateEffectOP12()
    {
        // The same sum is used twice: as the suffix of the table key and as its ID field. Changing
        // the offset here moves both together.
        int num = OP_START_ID + 12;
        CDTable table = AddTable("Effect_" + num);
        // When AddTable returns null the method writes nothing and returns. When a later AddArray
        // returns null, only that array is skipped, and ID, Name and Duration are still written.
        if (table != null)
        {
            table.AddFloat("ID", num);
            table.AddString("Name", "盾牌特效抗击");
            table.AddFloat("Duration", 1f);

            CDArray act_array = table.AddArray("Actors");
            if (act_array != null)
            {
                // Actor 1 gives its type and its ID as the strings RTTI_EATargetType0 and
                // RTTI_EATargetID0, under RunTimeType and RunTimeID, rather than as numbers.
                CDTable temp_act = act_array.AddTable();
                temp_act.AddFloat("ID", 1);
                temp_act.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
                temp_act.AddString("RunTimeType", "RTTI_EATargetType0");
                temp_act.AddString("RunTimeID", "RTTI_EATargetID0");

                temp_act = act_array.AddTable();
                temp_act.AddFloat("ID", 2);
                temp_act.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                // The asset path is the prop source prefix joined to a relative path. Nothing is
                // inserted between them, so mPropSourceStr must already end where this relative
                // part begins.
                temp_act.AddString("Source", mPropSourceStr + "DunPaiFangYu/DunPaiFangYu");
                // Hiden and Frozen are stored as 0 or 1. Both are 0 here, while the billboard
                // actors later in this file set Hiden to 1.
                temp_act.AddFloat("Hiden", 0);
                temp_act.AddFloat("Frozen", 0);
            }

            CDArray eff_array = table.AddArray("Effects");
            if (eff_array != null)
            {
                // The only element starts at 0 and lasts 1 second, so it covers the whole table
                // Duration of 1.
                CDTable temp_eff = eff_array.AddTable();
                temp_eff.AddFloat("ID", 1);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", 1f);
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                // ActorID names the actor being attached, and AnchorActorID names the actor it is
                // attached to. Both are IDs from the Actors array above, so renumbering an actor
                // means changing these values too.
                temp_eff.AddFloat("ActorID", 2);
                temp_eff.AddFloat("AnchorActorID", 1);
                // AnchorNode is a literal node path inside the anchor actor. Here it is the center
                // node under Scene Root/ROOT.
                temp_eff.AddString("AnchorNode", "Scene Root/ROOT/center");
                // Listeners holds actor IDs rather than element IDs. Here it is the one-entry list
                // [1], the anchoring runtime object.
                CDArray listener_array = temp_eff.AddArray("Listeners");
                if(listener_array != null)
                    listener_array.AddFloat(1);
            }
        }
    }
    /// <summary>
    /// Uses one player-craft actor and four elements on it, with this timing: elements 1, 2 and 4
    /// run from 0 to 1 second; element 3 fires at 1 second with zero length; the table Duration of
    /// 2 leaves one more second after that.
    /// </summary>
    protected virtual void CreateEffectOP13()
    {
        int num = OP_START_ID + 13;
        CDTable table = AddTable("Effect_" + num);
        if (table != null)
        {
            table.AddFloat("ID", num);
            table.AddString("Name", "复位过程");
            table.AddFloat("Duration", 2f);

            CDArray act_array = table.AddArray("Actors");
            if (act_array != null)
            {
                CDTable temp_act = act_array.AddTable();
                temp_act.AddFloat("ID", 1);
                temp_act.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                temp_act.AddString("RunTimeID", "RTTI_EATargetID0");
            }

            CDArray eff_array = table.AddArray("Effects");
            if (eff_array != null)
            {
                CDTable temp_eff = eff_array.AddTable();
                temp_eff.AddFloat("ID", 1);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", 1f);
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsFreeze));
                temp_eff.AddFloat("ActorID", 1);
                // FreezeType 0 here, and element 4 below repeats this freeze with FreezeType 1
                // over the same 0 to 1 second window. The actor therefore carries two PhsFreeze
                // elements at once that differ only in that value.
                temp_eff.AddFloat("FreezeType", 0);

                temp_eff = eff_array.AddTable();
                temp_eff.AddFloat("ID", 2);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", 1f);
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_Flash));
                temp_eff.AddFloat("ActorID", 1);

                temp_eff = eff_array.AddTable();
                temp_eff.AddFloat("ID", 3);
                // The start of 1 second equals 0 plus the 1-second Duration of the freeze and
                // flash elements. The reset therefore lines up with their end; moving either value
                // breaks that alignment.
                temp_eff.AddFloat("StartTime", 1f);
                // A Duration of 0 makes this element a single instant rather than a span.
                temp_eff.AddFloat("Duration", 0);
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_Reset));
                temp_eff.AddFloat("ActorID", 1);

                temp_eff = eff_array.AddTable();
                temp_eff.AddFloat("ID", 4);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", 1f);
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsFreeze));
                temp_eff.AddFloat("ActorID", 1);
                temp_eff.AddFloat("FreezeType", 1);
            }
        }
    }
    protected virtual void CreateEffectOP14()
    {
        int num = OP_START_ID + 14;
        CDTable table = AddTable("Effect_" + num);
        if (table != null)
        {
            table.AddFloat("ID", num);
            table.AddString("Name", "使用道具提示");
            table.AddFloat("Duration", 1f);

            CDArray act_array = table.AddArray("Actors");
            if (act_array != null)
            {
                CDTable temp_act = act_array.AddTable();
                temp_act.AddFloat("ID", 1);
                // Actor 1 is the player craft, identified only by the RunTimeID string, with no
                // Source asset.
                temp_act.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                temp_act.AddString("RunTimeID", "RTTI_EATargetID0");

                temp_act = act_array.AddTable();
                temp_act.AddFloat("ID", 2);
                temp_act.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
                temp_act.AddString("Source", mPropSourceStr + "DaoJuShiYong/DaoJuShiYong");
                // This billboard starts with Hiden set to 1, unlike the scene effect in OP12,
                // which uses 0.
                temp_act.AddFloat("Hiden", 1);
                temp_act.AddFloat("Frozen", 0);
            }

            CDArray eff_array = table.AddArray("Effects");
            if (eff_array != null)
            {
                CDTable temp_eff = eff_array.AddTable();
                temp_eff.AddFloat("ID", 1);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", 1f);
                // ChangeTexture acts on billboard actor 2. The node and the texture are given as
                // the strings RTTI_Node0 and RTTI_Texture0 under RunTimeNode and RunTimeTexture,
                // not as literal names.
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_ChangeTexture));
                temp_eff.AddFloat("ActorID", 2);
                temp_eff.AddString("RunTimeNode", "RTTI_Node0");
                temp_eff.AddString("RunTimeTexture", "RTTI_Texture0");

                temp_eff = eff_array.AddTable();
                // Element IDs are written explicitly, here 1 and then 5, rather than taken from
                // each table's position in the array.
                temp_eff.AddFloat("ID", 5);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", 1f);
                // This attaches billboard actor 2 to craft actor 1 without an AnchorNode, unlike
                // OP12, which names a center node.
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                temp_eff.AddFloat("ActorID", 2);
                temp_eff.AddFloat("AnchorActorID", 1);
                CDArray listener_array = temp_eff.AddArray("Listeners");
                if (listener_array != null)
                    listener_array.AddFloat(1);
            }
        }
    }
    protected virtual void CreateEffectOP15()
    {
        int num = OP_START_ID + 15;
        CDTable table = AddTable("Effect_" + num);
        if (table != null)
        {
            table.AddFloat("ID", num);
            table.AddString("Name", "小喷提示(漂移)");
            // The table lasts 0.5 seconds while its clone element below is given 1 second. This
            // code stores both values as written and does not reconcile them.
            table.AddFloat("Duration", 0.5f);

            CDArray act_array = table.AddArray("Actors");
            if (act_array != null)
            {
                CDTable temp_act = act_array.AddTable();
                temp_act.AddFloat("ID", 1);
                temp_act.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                temp_act.AddString("RunTimeID", "RTTI_EATargetID0");
            }

            CDArray eff_array = table.AddArray("Effects");
            if (eff_array != null)
            {
                CDTable temp_eff = eff_array.AddTable();
                temp_eff.AddFloat("ID", 1);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", 1f);
                // CloneEffect on the craft is the single element shared by OP15 through OP19.
                // Those five methods differ only in scale, target node, the Exception key and the
                // EffectMove values.
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_CloneEffect));
                temp_eff.AddFloat("ActorID", 1);
                // Scale 3 is used only here; OP16 to OP19 use 2.
                temp_eff.AddFloat("EffectScale", 3);
                // This is the only one of the five clone methods whose target is a deep model
                // path; the others use plain "Scene Root".
                temp_eff.AddString("TargetNodeName", "Scene Root/ROOT/carbone/MODE");
                // The Exception key appears only in this method, with the string "effect".
                temp_eff.AddString("Exception", "effect");
                CDArray carray;
                // EffectMove always holds three floats. Here all three are 0, whereas OP16 to OP18
                // use (0, 0.5, 0) and OP19 uses (0, -0.7, 0).
                carray = temp_eff.AddArray("EffectMove");
                if (carray != null)
                {
                    carray.AddFloat(0);
                    carray.AddFloat(0);
                    carray.AddFloat(0);
                }
                // ExtraRotation holds four floats, written as 1, 0, 0, 270 in every one of OP15 to
                // OP19.
                carray = temp_eff.AddArray("ExtraRotation");
                if (carray != null)
                {
                    carray.AddFloat(1);
                    carray.AddFloat(0);
                    carray.AddFloat(0);
                    carray.AddFloat(270);
                }
            }
        }
    }
    /// <summary>
    /// The content matches OP17 and OP18 except for the ID, the table key and the Name. Each of
    /// these three keeps its own copy, so a change to one does not reach the others.
    /// </summary>
    protected virtual void CreateEffectOP16()
    {
        int num = OP_START_ID + 16;
        CDTable table = AddTable("Effect_" + num);
        if (table != null)
        {
            table.AddFloat("ID", num);
            table.AddString("Name", "小喷提示(异地落)");
            table.AddFloat("Duration", 0.5f);

            CDArray act_array = table.AddArray("Actors");
            if (act_array != null)
            {
                CDTable temp_act = act_array.AddTable();
                temp_act.AddFloat("ID", 1);
                temp_act.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                temp_act.AddString("RunTimeID", "RTTI_EATargetID0");
            }

            CDArray eff_array = table.AddArray("Effects");
            if (eff_array != null)
            {
                CDTable temp_eff = eff_array.AddTable();
                temp_eff.AddFloat("ID", 1);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", 1f);
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_CloneEffect));
                temp_eff.AddFloat("ActorID", 1);
                temp_eff.AddFloat("EffectScale", 2);
                temp_eff.AddString("TargetNodeName", "Scene Root");

                CDArray carray;
                carray = temp_eff.AddArray("EffectMove");
                if (carray != null)
                {
                    carray.AddFloat(0);
                    // The second component is 0.5 here, in OP17 and in OP18, compared with 0 in
                    // OP15 and -0.7 in OP19.
                    carray.AddFloat(0.5f);
                    carray.AddFloat(0);
                }
                carray = temp_eff.AddArray("ExtraRotation");
                if (carray != null)
                {
                    carray.AddFloat(1);
                    carray.AddFloat(0);
                    carray.AddFloat(0);
                    carray.AddFloat(270);
                }
            }
        }
    }
    /// <summary>
    /// Apart from Name, ID and table key, this is the same definition as OP16 and OP18: scale 2,
    /// target "Scene Root", move (0, 0.5, 0).
    /// </summary>
    protected virtual void CreateEffectOP17()
    {
        int num = OP_START_ID + 17;
        CDTable table = AddTable("Effect_" + num);
        if (table != null)
        {
            table.AddFloat("ID", num);
            table.AddString("Name", "小喷提示(障碍落)");
            table.AddFloat("Duration", 0.5f);

            CDArray act_array = table.AddArray("Actors");
            if (act_array != null)
            {
                CDTable temp_act = act_array.AddTable();
                temp_act.AddFloat("ID", 1);
                temp_act.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                temp_act.AddString("RunTimeID", "RTTI_EATargetID0");
            }

            CDArray eff_array = table.AddArray("Effects");
            if (eff_array != null)
            {
                CDTable temp_eff = eff_array.AddTable();
                temp_eff.AddFloat("ID", 1);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", 1f);
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_CloneEffect));
                temp_eff.AddFloat("ActorID", 1);
                temp_eff.AddFloat("EffectScale", 2);
                temp_eff.AddString("TargetNodeName", "Scene Root");
                CDArray carray;
                carray = temp_eff.AddArray("EffectMove");
                if (carray != null)
                {
                    carray.AddFloat(0);
                    carray.AddFloat(0.5f);
                    carray.AddFloat(0);
                }
                carray = temp_eff.AddArray("ExtraRotation");
                if (carray != null)
                {
                    carray.AddFloat(1);
                    carray.AddFloat(0);
                    carray.AddFloat(0);
                    carray.AddFloat(270);
                }
            }
        }
    }
    /// <summary>
    /// Apart from Name, ID and table key, this is the same definition as OP16 and OP17.
    /// </summary>
    protected virtual void CreateEffectOP18()
    {
        int num = OP_START_ID + 18;
        CDTable table = AddTable("Effect_" + num);
        if (table != null)
        {
            table.AddFloat("ID", num);
            table.AddString("Name", "小喷提示(凹角)");
            table.AddFloat("Duration", 0.5f);

            CDArray act_array = table.AddArray("Actors");
            if (act_array != null)
            {
                CDTable temp_act = act_array.AddTable();
                temp_act.AddFloat("ID", 1);
                temp_act.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                temp_act.AddString("RunTimeID", "RTTI_EATargetID0");
            }

            CDArray eff_array = table.AddArray("Effects");
            if (eff_array != null)
            {
                CDTable temp_eff = eff_array.AddTable();
                temp_eff.AddFloat("ID", 1);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", 1f);
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_CloneEffect));
                temp_eff.AddFloat("ActorID", 1);
                temp_eff.AddFloat("EffectScale", 2);
                temp_eff.AddString("TargetNodeName", "Scene Root");
                CDArray carray;
                carray = temp_eff.AddArray("EffectMove");
                if (carray != null)
                {
                    carray.AddFloat(0);
                    carray.AddFloat(0.5f);
                    carray.AddFloat(0);
                }
                carray = temp_eff.AddArray("ExtraRotation");
                if (carray != null)
                {
                    carray.AddFloat(1);
                    carray.AddFloat(0);
                    carray.AddFloat(0);
                    carray.AddFloat(270);
                }
            }
        }
    }
    /// <summary>
    /// Differs from OP16 to OP18 only in the second EffectMove component, as shown below.
    /// </summary>
    protected virtual void CreateEffectOP19()
    {
        int num = OP_START_ID + 19;
        CDTable table = AddTable("Effect_" + num);
        if (table != null)
        {
            table.AddFloat("ID", num);
            table.AddString("Name", "小喷提示(凸角)");
            table.AddFloat("Duration", 0.5f);

            CDArray act_array = table.AddArray("Actors");
            if (act_array != null)
            {
                CDTable temp_act = act_array.AddTable();
                temp_act.AddFloat("ID", 1);
                temp_act.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                temp_act.AddString("RunTimeID", "RTTI_EATargetID0");
            }

            CDArray eff_array = table.AddArray("Effects");
            if (eff_array != null)
            {
                CDTable temp_eff = eff_array.AddTable();
                temp_eff.AddFloat("ID", 1);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", 1f);
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_CloneEffect));
                temp_eff.AddFloat("ActorID", 1);
                temp_eff.AddFloat("EffectScale", 2);
                temp_eff.AddString("TargetNodeName", "Scene Root");
                CDArray carray;
                carray = temp_eff.AddArray("EffectMove");
                if (carray != null)
                {
                    carray.AddFloat(0);
                    // The second component is -0.7, the only negative offset among the five clone
                    // methods.
                    carray.AddFloat(-0.7f);
                    carray.AddFloat(0);
                }
                carray = temp_eff.AddArray("ExtraRotation");
                if (carray != null)
                {
                    carray.AddFloat(1);
                    carray.AddFloat(0);
                    carray.AddFloat(0);
                    carray.AddFloat(270);
                }
            }
        }
    }
    protected virtual void CreateEffectOP20()
    {
        int num = OP_START_ID + 20;
        CDTable table = AddTable("Effect_" + num);
        if (table != null)
        {
            table.AddFloat("ID", num);
            table.AddString("Name", "胜利礼花");
            // The table lasts 6 seconds while its single attach element is given 1 second.
            table.AddFloat("Duration", 6f);

            CDArray act_array = table.AddArray("Actors");
            if (act_array != null)
            {
                CDTable temp_act = act_array.AddTable();
                temp_act.AddFloat("ID", 1);
                temp_act.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
                // The asset comes from the mCraftSourceStr prefix, not the prop prefix used by
                // OP12 and OP14.
                temp_act.AddString("Source", mCraftSourceStr + "ShengLiLiHua/ShengLiLiHua");
                temp_act.AddFloat("Hiden", 1);
                // This billboard sets both Hiden and Frozen to 1.
                temp_act.AddFloat("Frozen", 1);

                temp_act = act_array.AddTable();
                temp_act.AddFloat("ID", 2);
                temp_act.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                temp_act.AddString("RunTimeID", "RTTI_EATargetID0");
            }

            CDArray eff_array = table.AddArray("Effects");
            if (eff_array != null)
            {
                CDTable temp_eff = eff_array.AddTable();
                temp_eff.AddFloat("ID", 1);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", 1f);
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                // The actor numbering is the reverse of OP14: the billboard is actor 1 and the
                // craft is actor 2. So ActorID is 1, AnchorActorID is 2, and the listener below is
                // 2, which is the craft in both methods.
                temp_eff.AddFloat("ActorID", 1);
                temp_eff.AddFloat("AnchorActorID", 2);
                CDArray listener_array = temp_eff.AddArray("Listeners");
                if (listener_array != null)
                    listener_array.AddFloat(2);
            }
        }
    }

    protected virtual void CreateEffectOP21()
    {
        int num = OP_START_ID + 21;
        CDTable table = AddTable("Effect_" + num);
        if (table != null)
        {
            table.AddFloat("ID", num);
            table.AddString("Name", "复位指引");
            table.AddFloat("Duration", 3f);

            //act
            CDArray act_array = table.AddArray("Actors");
            if (act_array != null)
            {
                CDTable temp_act = act_array.AddTable();
                temp_act.AddFloat("ID", 1);
                temp_act.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_ScreenBillBoard));
                // The asset comes from mRaceSourceStr, the third source prefix used in this file.
                temp_act.AddString("Source", mRaceSourceStr + "FuWeiZhiYin/FuWeiZhiYin");
            }

            //eff
            CDArray eff_array = table.AddArray("Effects");
            if (eff_array != null)
            {
                CDTable temp_eff = eff_array.AddTable();
                temp_eff.AddFloat("ID", 1);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", 1f);
                // This Attach element sets only ActorID. AnchorActorID, AnchorNode and Listeners
                // are not written at all, so a reader of this table finds those keys absent.
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                temp_eff.AddFloat("ActorID", 1);
            }
        }
    }

    protected virtual void CreateEffectOP22()
    {
        int num = OP_START_ID + 22;
        CDTable table = AddTable("Effect_" + num);
        if (table != null)
        {
            table.AddFloat("ID", num);
            table.AddString("Name", "镜头落地");
            // Table Duration is 0.6 seconds while its camera element is given 1 second.
            table.AddFloat("Duration", 0.6f);

            //act
            CDArray act_array = table.AddArray("Actors");
            if (act_array != null)
            {
                CDTable temp_act = act_array.AddTable();
                temp_act.AddFloat("ID", 1);
                temp_act.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                temp_act.AddString("RunTimeID", "RTTI_EATargetID0");
            }

            //eff
            CDArray eff_array = table.AddArray("Effects");
            if (eff_array != null)
            {
                CDTable temp_eff = eff_array.AddTable();
                temp_eff.AddFloat("ID", 1);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", 1f);
                // CameraAnimation runs on craft actor 1. It names a camera asset path under the
                // prop prefix and an animation name, both stored as plain strings.
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraAnimation));
                temp_eff.AddFloat("ActorID", 1);
                temp_eff.AddString("Camera", mPropSourceStr + "JingTou/JingTou");
                temp_eff.AddString("Animation", "JingTouLuoDi");
            }
        }
    }

    protected virtual void CreateEffectOP24()
    {
        int num = OP_START_ID + 24;
        CDTable table = AddTable("Effect_" + num);
        if (table != null)
        {
            table.AddFloat("ID", num);
            table.AddString("Name", "冲刺氮气加速");
            // -1 is written for the table Duration and for all six elements below, in contrast
            // with the positive seconds used everywhere else in this file.
            table.AddFloat("Duration", -1);

            //act
            CDArray act_array = table.AddArray("Actors");
            if (act_array != null)
            {
                CDTable temp_act = act_array.AddTable();
                temp_act.AddFloat("ID", 1);
                temp_act.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                temp_act.AddString("RunTimeID", "RTTI_EATargetID0");

                temp_act = act_array.AddTable();
                temp_act.AddFloat("ID", 2);
                temp_act.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                temp_act.AddString("Source", mPropSourceStr + "DanQiPenSheRed/DanQiPenSheRed");
                // PrePlay is set on both scene-effect actors, but Hiden and Frozen are set only on
                // actor 2. Actor 3 therefore carries no Hiden or Frozen keys at all.
                temp_act.AddFloat("PrePlay", 1);
                temp_act.AddFloat("Hiden", 1);
                temp_act.AddFloat("Frozen", 1);

                temp_act = act_array.AddTable();
                temp_act.AddFloat("ID", 3);
                temp_act.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                temp_act.AddString("Source", mPropSourceStr + "DanQiZhuangFeng/DanQiZhuangFeng");
                temp_act.AddFloat("PrePlay", 1);
            }

            //eff
            CDArray eff_array = table.AddArray("Effects");
            if (eff_array != null)
            {
                // One array variable is reused for AnchorNodes, Listeners and Force. Each AddArray
                // call replaces the reference, so every null check applies only to the array just
                // created.
                CDArray carray;
                CDTable temp_eff = eff_array.AddTable();
                temp_eff.AddFloat("ID", 1);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", -1);
                // AttachMultiClone attaches scene effect 2 to craft actor 1 and takes a list of
                // anchor node paths instead of the single AnchorNode used by plain Attach.
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
                temp_eff.AddFloat("ActorID", 2);
                temp_eff.AddFloat("AnchorActorID", 1);
                // The list has 16 entries: four tailpipe nodes under mEffectRootStr, then twelve
                // under mEffectRootStrDeep. Those twelve spell the folder as both "effect" and
                // "Effect", and repeat tailpipe_5 to tailpipe_8 under the WingL01/WingL02 and
                // WingR01/WingR02 chains.
                carray = temp_eff.AddArray("AnchorNodes");
                if(carray != null)
                {
                    carray.AddString(mEffectRootStr + "tailpipe_1");
                    carray.AddString(mEffectRootStr + "tailpipe_2");
                    carray.AddString(mEffectRootStr + "tailpipe_3");
                    carray.AddString(mEffectRootStr + "tailpipe_4");
                    carray.AddString(mEffectRootStrDeep + "wingL/effect 1/tailpipe_1");
                    carray.AddString(mEffectRootStrDeep + "wingR/effect 2/tailpipe_2");
                    carray.AddString(mEffectRootStrDeep + "wingLF/effect 3/tailpipe_3");
                    carray.AddString(mEffectRootStrDeep + "wingRF/effect 4/tailpipe_4");
                    carray.AddString(mEffectRootStrDeep + "wingL/Effect 1/tailpipe_5");
                    carray.AddString(mEffectRootStrDeep + "wingR/Effect 2/tailpipe_6");
                    carray.AddString(mEffectRootStrDeep + "wingLF/Effect 3/tailpipe_7");
                    carray.AddString(mEffectRootStrDeep + "wingRF/Effect 4/tailpipe_8");
                    carray.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingLF/Effect 3/tailpipe_7");
                    carray.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingRF/Effect 4/tailpipe_8");
                    carray.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingL/Effect 1/tailpipe_5");
                    carray.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingR/Effect 2/tailpipe_6");
                }

                temp_eff = eff_array.AddTable();
                temp_eff.AddFloat("ID", 2);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", -1);
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                // Scene effect 3 is attached to the craft's center node with the craft as its
                // listener, the same pattern as the single element in OP12.
                temp_eff.AddFloat("ActorID", 3);
                temp_eff.AddFloat("AnchorActorID", 1);
                temp_eff.AddString("AnchorNode", "Scene Root/ROOT/center");
                carray = temp_eff.AddArray("Listeners");
                if (carray != null)
                    carray.AddFloat(1);

                temp_eff = eff_array.AddTable();
                temp_eff.AddFloat("ID", 3);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", -1);
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
                temp_eff.AddFloat("ActorID", 1);
                // The force is stored together with the Relative coordinate type. Its three
                // components are written below as 0, 0 and 10.
                temp_eff.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));
                carray = temp_eff.AddArray("Force");
                if (carray != null)
                {
                    carray.AddFloat(0);
                    carray.AddFloat(0);
                    carray.AddFloat(10);
                }

                temp_eff = eff_array.AddTable();
                temp_eff.AddFloat("ID", 4);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", -1);
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));
                temp_eff.AddFloat("ActorID", 1);
                // The camera effect kind is stored as the EnumToFloat value of ECET_SpeedUp, on
                // craft actor 1.
                temp_eff.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));

                temp_eff = eff_array.AddTable();
                temp_eff.AddFloat("ID", 6);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", -1);
                // This Condition element is the only one in the file with no ActorID. It stores
                // Condition as 1 and ConditionParam as the float form of ECT_HoldUpKey.
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_Condition));
                temp_eff.AddFloat("Condition", 1);
                temp_eff.AddFloat("ConditionParam", EnumToFloat(EffectConditionType.ECT_HoldUpKey));

                temp_eff = eff_array.AddTable();
                // Element IDs in this method run 1, 2, 3, 4, 6, 8. They are written explicitly and
                // do not follow array position.
                temp_eff.AddFloat("ID", 8);
                temp_eff.AddFloat("StartTime", 0);
                temp_eff.AddFloat("Duration", -1);
                temp_eff.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
                temp_eff.AddFloat("ActorID", 1);
                // The animation is chosen by the EnumToFloat value of ECraftAnim.FeiTingSpeedup.
                temp_eff.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
                // StopSmooth is set to 1 and StopSmoothTime to 1. These are the only keys in this
                // file that describe how an element stops.
                temp_eff.AddFloat("StopSmooth", 1);
                temp_eff.AddFloat("StopSmoothTime", 1);
            }
        }
    }
}
