/*
 * Builds effect definition tables for the partial EffectFactory, one protected virtual method per
 * effect: a cloud lightning strike, a cloud speed-up, a popup warning sound and four terrain zone
 * effects (a continuous boost, a jump, a delayed reset and an immediate reset). Each method
 * derives a numeric index from a start-ID constant, registers a table named "Effect_" plus that
 * index through AddTable, then fills an "Actors" array and an "Effects" array. Effect entries
 * refer to actors by the numeric "ID" stored on each actor table, not by array position. Within
 * one method, an actor must therefore be declared with the ID that its effect entries name. The
 * methods share only the inherited start-ID constants and the source-path prefix fields, so they
 * can run in any order.
 */
using System;

#pragma warning disable 436
public partial class EffectFactory 
{
    //effect cloud lightning 5
    protected virtual void CreateEffectSO5()
    {

        // The index is the sum of two start constants plus a fixed offset. For example, if
        // SO_START_ID plus PROPEFFECTOR_START_ID were 100, the index would be 104 and the table
        // key would be "Effect_104". CreateEffectSO6 uses offset 5, so these two effects sit next
        // to each other in that range.
        int  effectIndex =  SO_START_ID +  SceneObjectFactory.PROPEFFECTOR_START_ID + 4;
        // The trailing empty-string concatenation leaves the key unchanged. The key is just
        // "Effect_" followed by the decimal index.
        string  effectStr = "Effect_" + effectIndex+"";
        // If AddTable returns null, nothing below runs and the method returns without writing any
        // part of the effect.
        CDTable  pTable = AddTable(effectStr);
        if( pTable != null)
        {
            // The same index is stored as a float "ID" inside the table, so the key and the stored
            // ID always agree.
            pTable.AddFloat("ID", (float)effectIndex);
            pTable.AddString("Name", "云朵闪电");
            // Sets the total length. The last child elements here end at 1.0 s (0.4 + 0.6), which
            // leaves the last 0.5 s of the 1.5 s with no timed element.
            pTable.AddFloat("Duration", 1.5f);    //effect长度1.5秒

            // The actor IDs 1 to 4 declared below are what the "ActorID", "AnchorActorID",
            // "MoveTargetActorID" and "Listeners" values in the Effects array refer to.
            CDArray  pActors = pTable.AddArray("Actors");
            if( pActors != null)
            {
                //create
                {
                    CDTable  pActor = pActors.AddTable();

                    pActor.AddFloat("ID", 1);
                    // Enum values are cast to int and passed through EnumToFloat because every
                    // numeric field in these tables is written with AddFloat.
                    pActor.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_RunTimeObject));
                    // The type and ID are given as string keys, not as concrete values. The object
                    // this actor stands for is therefore not fixed when the table is built.
                    pActor.AddString("RunTimeType", "RTTI_EACreatorType0");
                    pActor.AddString("RunTimeID", "RTTI_EACreatorID0");
                }

                //target
                {
                    // The target is declared the same way as the creator but with the target keys.
                    // It is actor 2, which every target-directed element below names.
                    CDTable  pActor = pActors.AddTable();

                    pActor.AddFloat("ID", 2);
                    pActor.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_RunTimeObject));
                    pActor.AddString("RunTimeType", "RTTI_EATargetType0");
                    pActor.AddString("RunTimeID", "RTTI_EATargetID0");
                }

                //cloud
                {
                    CDTable  pActor = pActors.AddTable();

                    pActor.AddFloat("ID", 3);
                    pActor.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_SceneEffect));
                    // The asset path is the mPropSourceStr prefix followed by a folder and asset
                    // name. Changing that prefix field moves every prop effect source in this file
                    // at once.
                    pActor.AddString("Source" , mPropSourceStr + "YunDuoShanDian/YunDuoShanDian");
                }

                //boom
                {
                    CDTable  pActor = pActors.AddTable();

                    pActor.AddFloat("ID", 4);
                    pActor.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_SceneEffect));
                    pActor.AddString("Source" , mPropSourceStr + "FeiDanBaoZha/FeiDanBaoZha");
                    // The boom is declared with Hiden and Frozen set to 1. The only element that
                    // uses it is the attach with ActorID 4, which starts at 0.4 s.
                    pActor.AddFloat("Hiden", 1f);
                    pActor.AddFloat("Frozen", 1f);
                }
            }

            // Every entry below carries its own StartTime and Duration in seconds, measured from
            // the start of the effect. Entries may overlap, and their order in the array does not
            // set their timing.
            CDArray  pEffects = pTable.AddArray("Effects");
            if( pEffects != null)
            {
                // move the cloud
                {
                    CDTable  pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 1);
                    pEffect.AddFloat("StartTime",0);
                    // A zero Duration at StartTime 0 makes this an instant placement: the cloud is
                    // put at the creator's center node before the timed move begins.
                    pEffect.AddFloat("Duration",  0);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_MoveSelf));
                    pEffect.AddFloat("ActorID", 3); //cloud
                    pEffect.AddFloat("MoveTargetType", EnumToFloat((int)EffectMoveTargetType.EMTT_ToActor));
                    pEffect.AddFloat("MoveTargetActorID", 1);   //create	 
                    pEffect.AddString("MoveTargetActorNode", "Scene Root/ROOT/center");
                }

                //move to target     
                {
                    CDTable  pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 2);
                    // The move starts at 0.01 s, after the instant placement at 0 s, and runs 0.2
                    // s. The cloud therefore reaches the target's center at 0.21 s.
                    pEffect.AddFloat("StartTime",0.01f);
                    pEffect.AddFloat("Duration",  0.2f);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_MoveSelf));
                    pEffect.AddFloat("ActorID", 3); //cloud
                    pEffect.AddFloat("MoveTargetType", EnumToFloat((int)EffectMoveTargetType.EMTT_ToActor));
                    pEffect.AddFloat("MoveTargetActorID", 2);   // target
                    pEffect.AddString("MoveTargetActorNode", "Scene Root/ROOT/center");
                }

                //attach to target
                {
                    CDTable  pEffect = pEffects.AddTable();

                    // This attach runs from 0.01 s to 1.01 s. Its Listeners array holds actor IDs
                    // 1 and 2, the creator and the target.
                    pEffect.AddFloat("ID", 5);
                    pEffect.AddFloat("StartTime",0.01f);
                    pEffect.AddFloat("Duration",  1f);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Attach));
                    pEffect.AddFloat("ActorID", 3); //cloud                        
                    // Listeners is optional. When AddArray returns null, the attach entry is kept
                    // without it.
                    CDArray  pTargetList = pEffect.AddArray("Listeners");
                    if(pTargetList != null)
                    {
                        pTargetList.AddFloat(1);    //object
                        pTargetList.AddFloat(2);    //target
                    }
                }

                //attach cloud to target center
                {
                    CDTable  pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 5);
                    // This second attach of the cloud starts at 0.2 s and runs 0.8 s, ending at
                    // 1.0 s. It overlaps the last 0.01 s of the move, which ends at 0.21 s.
                    pEffect.AddFloat("StartTime", 0.2f);
                    pEffect.AddFloat("Duration", 0.8f);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Attach));
                    pEffect.AddFloat("ActorID", 3); //cloud
                    pEffect.AddFloat("AnchorActorID", 2);    //target
                    // With AttachByOffsetZero set to 1, the attach is told to clear the relative
                    // offset. The boom attach below sets it to 0 instead.
                    pEffect.AddFloat("AttachByOffsetZero", 1);    //目标在自己的中心，相对位置清零
                    pEffect.AddString("AnchorNode", "Scene Root/ROOT/center");  //target
                }

                {
                    CDTable  pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 6);
                    // The start is 0.2 + 0.2 = 0.4 s and the duration is 0.6 s. The boom is
                    // therefore attached from 0.4 s to 1.0 s, the same window as the animation and
                    // the camera shake.
                    pEffect.AddFloat("StartTime",0.2f + 0.2f);
                    pEffect.AddFloat("Duration",  0.6f);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Attach));
                    pEffect.AddFloat("ActorID", 4); //boom
                    pEffect.AddFloat("AnchorActorID", 2);    //target                        
                    pEffect.AddFloat("AttachByOffsetZero", 0);
                    pEffect.AddString("AnchorNode", "Scene Root/ROOT/center");  //target
                    CDArray  pTargetList = pEffect.AddArray("Listeners");
                    if(pTargetList != null)
                    {
                        pTargetList.AddFloat(1);    //object
                        pTargetList.AddFloat(2);    //target
                    }
                }

                //对目标实体施加冻结效果
                {
                    CDTable  pEffect = pEffects.AddTable();

                    // Freeze, the skeleton animation and the camera animation are the three
                    // entries marked with IsKeyEffect 1 in this effect.
                    pEffect.AddFloat("ID", 7);
                    pEffect.AddFloat("StartTime", 0);
                    // The freeze covers the target from 0 s to 1 s, spanning both the cloud's
                    // approach and the boom window.
                    pEffect.AddFloat("Duration",  1f);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_PhsFreeze));
                    pEffect.AddFloat("ActorID", 2); //target
                    pEffect.AddFloat("IsKeyEffect", 1);    //作为关键子效应
                    pEffect.AddFloat("FreezeType", 1);    //全部实体冻结
                }

                //play anim
                {
                    CDTable  pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 8);
                    pEffect.AddFloat("StartTime", 0.2f + 0.2f);
                    pEffect.AddFloat("Duration",  0.6f);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_SkeletonAnim));
                    pEffect.AddFloat("ActorID", 2); //target
                    pEffect.AddFloat("IsKeyEffect", 1);    //作为关键子效应
                    // Rewind is set to 1 on this animation, which plays on the target from 0.4 s
                    // to 1.0 s.
                    pEffect.AddFloat("AnimID", EnumToFloat((int)ECraftAnim.FeiTingZhaFei));
                    pEffect.AddFloat("Rewind", 1);
                }

                // stop moving
                {
                    CDTable  pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 9);
                    pEffect.AddFloat("StartTime",0);
                    // The slow-down runs alongside the freeze from 0 s to 1 s, with TargetSpeed
                    // 50.
                    pEffect.AddFloat("Duration",  1);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_PhsSlowDown));
                    pEffect.AddFloat("ActorID", 2);         //target
                    pEffect.AddFloat("TargetSpeed", 50);
                }

                //camera animation
                {
                    CDTable  pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 15);
                    pEffect.AddFloat("StartTime",  0.2f + 0.2f);
                    pEffect.AddFloat("Duration",  0.6f);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_CameraAnimation));
                    pEffect.AddFloat("ActorID", 2);         //target
                    // The camera asset is resolved through the same mPropSourceStr prefix as the
                    // scene effects. The clip to play is named separately under "Animation".
                    pEffect.AddString("Camera", mPropSourceStr + "JingTou/JingTou");
                    pEffect.AddString("Animation", "JingTouZhenDong");
                    pEffect.AddFloat("IsKeyEffect", 1);    //作为关键子效应

                }

                //功能失效
                {
                    CDTable  pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 100);
                    // The start is 0.4 + 0.01 = 0.41 s and the duration is 0.6 − 0.01 = 0.59 s.
                    // This property change therefore begins just after the boom and still ends at
                    // 1.0 s with the other boom-window elements.
                    pEffect.AddFloat("StartTime",  0.2f + 0.2f + 0.01f);
                    pEffect.AddFloat("Duration",  0.6f - 0.01f);  
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Property));
                    pEffect.AddFloat("ActorID", 2);         //target
                    // PropertyType, PropertyValue, PropertyValueExtra and PropExecutor are written
                    // as raw numbers. The one runtime-supplied value is passed by the string key
                    // in RunTimePropertyValue1.
                    pEffect.AddFloat("PropertyType", 2);
                    pEffect.AddFloat("PropertyValue", 0);
                    pEffect.AddFloat("PropertyValueExtra", 8);
                    pEffect.AddFloat("PropExecutor",    1);
                    pEffect.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
                }
            }
        }

    }
    //effect cloud speedup 6
    protected virtual void CreateEffectSO6()
    {

        // Offset 5 places this effect right after CreateEffectSO5 (offset 4) under the same pair
        // of start constants.
        int  effectIndex =  SO_START_ID +  SceneObjectFactory.PROPEFFECTOR_START_ID + 5;
        string  effectStr = "Effect_" + effectIndex+"";
        CDTable  pTable = AddTable(effectStr);
        if( pTable != null)
        {
            pTable.AddFloat("ID", (float)effectIndex);
            pTable.AddString("Name", "云朵加速效应");
            // The table lasts 3 s, but every element below has Duration 1. All scheduled elements
            // therefore finish after the first second.
            pTable.AddFloat("Duration", 3f);    //effect长度

            CDArray  pActors = pTable.AddArray("Actors");
            if( pActors != null)
            {
                //target
                {
                    // This effect has no creator actor, so the target takes ID 1 here. The IDs in
                    // the effect entries below are numbered to match that.
                    CDTable  pActor = pActors.AddTable();

                    pActor.AddFloat("ID", 1);
                    pActor.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_RunTimeObject));
                    pActor.AddString("RunTimeType", "RTTI_EATargetType0");
                    pActor.AddString("RunTimeID", "RTTI_EATargetID0");
                }

                //力场
                {
                    CDTable  pActor = pActors.AddTable();

                    pActor.AddFloat("ID", 2);
                    pActor.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_SceneEffect));
                    pActor.AddString("Source" , mPropSourceStr + "DanQiZhuangFeng/DanQiZhuangFeng");
                    // PrePlay is set to 1 on both scene-effect actors in this method. Only actor 3
                    // also carries Hiden and Frozen.
                    pActor.AddFloat("PrePlay", 1);
                }

                //冰点
                {
                    CDTable  pActor = pActors.AddTable();

                    pActor.AddFloat("ID", 3);
                    pActor.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_SceneEffect));
                    pActor.AddString("Source" , mPropSourceStr + "DanQiPenSheRed/DanQiPenSheRed");
                    pActor.AddFloat("PrePlay", 1);
                    pActor.AddFloat("Hiden", 1f);
                    pActor.AddFloat("Frozen", 1f);
                }
            }

            CDArray  pEffects = pTable.AddArray("Effects");
            if( pEffects != null)
            {
                //冰点
                {
                    CDTable  pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 1);
                    pEffect.AddFloat("StartTime",0);
                    pEffect.AddFloat("Duration",  1);
                    // The multi-clone attach places actor 3 at every node listed in AnchorNodes on
                    // the target, rather than at a single AnchorNode.
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_AttachMultiClone));
                    pEffect.AddFloat("ActorID", 3); //冰点
                    pEffect.AddFloat("AnchorActorID", 1);    //target

                    // This node list matches the one in CreateEffectZO1 entry for entry. A change
                    // to one list should be made to the other as well.
                    CDArray  pAnchorNodes		=		pEffect.AddArray("AnchorNodes");
                    if( pAnchorNodes != null)
                    {
                        // The first four nodes are resolved under mEffectRootStr. All later ones
                        // use the mEffectRootStrDeep prefix with a longer sub-path.
                        pAnchorNodes.AddString(mEffectRootStr+"tailpipe_1");	//gilder_1 :left outer
                        pAnchorNodes.AddString(mEffectRootStr+"tailpipe_2");	//gilder_2 :right inner
                        pAnchorNodes.AddString(mEffectRootStr+"tailpipe_3");	//gilder_3 :left inner
                        pAnchorNodes.AddString(mEffectRootStr+"tailpipe_4");	//gilder_4 :right outer

                        // These four paths use a lowercase "effect" folder, and the next group
                        // uses "Effect". Both spellings are listed, so whichever one a model's
                        // hierarchy uses is covered.
                        pAnchorNodes.AddString(mEffectRootStrDeep+"wingL/effect 1/tailpipe_1");	//wingL :outer	*left
                        pAnchorNodes.AddString(mEffectRootStrDeep+"wingR/effect 2/tailpipe_2");//wingR :outter*right
                        pAnchorNodes.AddString(mEffectRootStrDeep+"wingLF/effect 3/tailpipe_3");//wingLF:inner *left
                        pAnchorNodes.AddString(mEffectRootStrDeep+"wingRF/effect 4/tailpipe_4");//wingRF:inner*right

                        pAnchorNodes.AddString(mEffectRootStrDeep+"wingL/Effect 1/tailpipe_5");	//wingL5 :outer	*left
                        pAnchorNodes.AddString(mEffectRootStrDeep+"wingR/Effect 2/tailpipe_6");//wingR6 :outter*right

                        pAnchorNodes.AddString(mEffectRootStrDeep+"wingLF/Effect 3/tailpipe_7");//wingL7 :inner *left
                        pAnchorNodes.AddString(mEffectRootStrDeep+"wingRF/Effect 4/tailpipe_8");//wingRF8:inner*right

                        // The last four repeat the tailpipe_5 to tailpipe_8 nodes one level deeper
                        // under WingL01/WingL02 or WingR01/WingR02, which covers models that nest
                        // the wings this way.
                        pAnchorNodes.AddString(mEffectRootStrDeep+"WingL01/WingL02/wingLF/Effect 3/tailpipe_7");//wingL7 :inner *left
                        pAnchorNodes.AddString(mEffectRootStrDeep+"WingR01/WingR02/wingRF/Effect 4/tailpipe_8");//wingRF8:inner*right
                        pAnchorNodes.AddString(mEffectRootStrDeep+"WingL01/WingL02/wingL/Effect 1/tailpipe_5");	//wingL5 :outer	*left
                        pAnchorNodes.AddString(mEffectRootStrDeep+"WingR01/WingR02/wingR/Effect 2/tailpipe_6");//wingR6 :outter*right

                    }
                }

                //力场
                {
                    CDTable  pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 2);
                    pEffect.AddFloat("StartTime",0);
                    // The field actor is attached to the target's center for the same 1 s as the
                    // other elements.
                    pEffect.AddFloat("Duration", 1);  
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Attach));
                    pEffect.AddFloat("ActorID", 2); //力场
                    pEffect.AddFloat("AnchorActorID", 1);    //target

                    pEffect.AddString("AnchorNode", "Scene Root/ROOT/center");  //target
                }

                //động lực
                {
                    CDTable  pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 3);
                    pEffect.AddFloat("StartTime", 0);
                    pEffect.AddFloat("Duration",  1);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_PhsForce));
                    pEffect.AddFloat("ActorID", 1); //target
                    pEffect.AddFloat("Coordinate", EnumToFloat((int)EffectCoordinateType.ECT_Relative));
                    // The force is a three-component array in the target's relative coordinates.
                    // Only the third component is non-zero, at 3 here, against 10 in
                    // CreateEffectZO1.
                    CDArray  pForce		=		pEffect.AddArray("Force");
                    if( pForce != null)
                    {
                        pForce.AddFloat(0);		
                        pForce.AddFloat(0);		
                        pForce.AddFloat(3);			//cộng vào vận tốc nhận    				
                    }
                }

                //camera lighttrail
                {
                    CDTable  pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 4);
                    pEffect.AddFloat("StartTime",0);
                    pEffect.AddFloat("Duration", 1);  
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_CameraEffect));
                    pEffect.AddFloat("ActorID", 1); //target
                    // This entry needs only the target actor and the camera effect enum. It names
                    // no asset.
                    pEffect.AddFloat("CameraEffectType", EnumToFloat((int)EffectCameraEffectType.ECET_SpeedUp));
                }

                //anim
                {
                    CDTable  pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 8);
                    pEffect.AddFloat("StartTime",0);
                    pEffect.AddFloat("Duration", 1);  
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_SkeletonAnim));
                    pEffect.AddFloat("ActorID", 1); //target
                    pEffect.AddFloat("AnimID", EnumToFloat((int)ECraftAnim.FeiTingSpeedup));
                    // StopSmooth with StopSmoothTime 1 is set on this speed-up animation. The same
                    // pair appears on the speed-up animation in CreateEffectZO1.
                    pEffect.AddFloat("StopSmooth", 1);
                    pEffect.AddFloat("StopSmoothTime", 1);
                }

            }
        }

    }

    //effect Popup1 敌机靠近中 手机端 show
    protected virtual void CreateEffectPopup1()
    {
        // Popup indices come from POPUP_START_ID, so "Effect_" plus POPUP_START_ID + 1 cannot
        // collide with the SO indices unless the start constants overlap.
        int effectIndex = POPUP_START_ID + 1;
        string effectStr = "Effect_" + effectIndex + "";
        CDTable pTable = AddTable(effectStr);
        if (pTable != null)
        {
            pTable.AddFloat("ID", (float)effectIndex);
            pTable.AddString("Name", "敌机靠近中");
            pTable.AddFloat("Duration", 3f);    //effect长度

            CDArray pActors = pTable.AddArray("Actors");
            if (pActors != null)
            {
                //提示小飞机
                {
                    CDTable pActor = pActors.AddTable();
                    pActor.AddFloat("ID", 1);
                    // The billboard actor takes its asset from mTaskSourceStr, not from the prop
                    // prefix used by the SO effects.
                    pActor.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_ScreenBillBoard));
                    pActor.AddString("Source", mTaskSourceStr + "DiJiKaoJin/DiJiKaoJin");
                }
            }
            CDArray pEffects = pTable.AddArray("Effects");
            if (pEffects != null)
            {
                //播放声音
                {
                    CDTable pEffect = pEffects.AddTable();
                    // The sound element carries no ActorID. It names the clip by SoundName and
                    // sets PlayAlways to 1, and it plays from 0 s for 1 s of the 3 s effect.
                    pEffect.AddFloat("ID", 1);
                    pEffect.AddFloat("StartTime", 0);
                    pEffect.AddFloat("Duration", 1);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_PlaySound));
                    pEffect.AddFloat("PlayAlways", 1);
                    pEffect.AddString("SoundName", "Popup_DiJiKaoJin");
                }
            }
        }
    }

    //effect Zone 1 地形加速
    protected virtual void CreateEffectZO1()
    {

        // Zone indices are ZO_START_ID plus 1 to 4, one per zone method in this file.
        int effectIndex = ZO_START_ID + 1;
        string effectStr = "Effect_" + effectIndex + "";
        CDTable pTable = AddTable(effectStr);
        if (pTable != null)
        {
            pTable.AddFloat("ID", (float)effectIndex);
            pTable.AddString("Name", "地形持续氮气");
            // A Duration of -1 marks the effect as continuous. Child elements that should last as
            // long as the zone also use -1.
            pTable.AddFloat("Duration", -1f);    //effect长度持续

            CDArray pActors = pTable.AddArray("Actors");
            if (pActors != null)
            {
                //target 载具执行者
                {
                    CDTable pActor = pActors.AddTable();

                    pActor.AddFloat("ID", 1);
                    // A player-craft actor is declared with only a RunTimeID key, with no
                    // RunTimeType, unlike the runtime-object actors in the SO effects.
                    pActor.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_PlayerCraft));
                    pActor.AddString("RunTimeID", "RTTI_EATargetID0");
                }

                //冰点
                {
                    CDTable pActor = pActors.AddTable();

                    pActor.AddFloat("ID", 2);
                    pActor.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_SceneEffect));
                    pActor.AddString("Source", mPropSourceStr + "DanQiPenSheRed/DanQiPenSheRed");
                    pActor.AddFloat("PrePlay", 1);
                    pActor.AddFloat("Hiden", 1f);
                    pActor.AddFloat("Frozen", 1f);
                }

                //力场
                {
                    CDTable pActor = pActors.AddTable();

                    pActor.AddFloat("ID", 3);
                    pActor.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_SceneEffect));
                    pActor.AddString("Source", mPropSourceStr + "DanQiZhuangFeng/DanQiZhuangFeng");
                    pActor.AddFloat("PrePlay", 1);
                }

                //旋风
                {
                    CDTable pActor = pActors.AddTable();

                    pActor.AddFloat("ID", 4);
                    pActor.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_SceneEffect));
                    // This actor's asset comes from mCraftSourceStr, the only use of that prefix
                    // in this file.
                    pActor.AddString("Source", mCraftSourceStr + "XuanFeng/XuanFeng");
                    pActor.AddFloat("PrePlay", 1);
                }
            }

            CDArray pEffects = pTable.AddArray("Effects");
            if (pEffects != null)
            {
                //冰点
                {
                    CDTable pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 1);
                    pEffect.AddFloat("StartTime", 0);
                    // With -1, the tailpipe clones stay attached for as long as the continuous
                    // effect runs.
                    pEffect.AddFloat("Duration", -1);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_AttachMultiClone));
                    pEffect.AddFloat("ActorID", 2); //冰点
                    pEffect.AddFloat("AnchorActorID", 1);    //target

                    // This is the same sixteen-node list as in CreateEffectSO6, with the same two
                    // prefixes and both folder casings.
                    CDArray pAnchorNodes = pEffect.AddArray("AnchorNodes");
                    if (pAnchorNodes != null)
                    {
                        pAnchorNodes.AddString(mEffectRootStr + "tailpipe_1");	//gilder_1 :left outer
                        pAnchorNodes.AddString(mEffectRootStr + "tailpipe_2");	//gilder_2 :right inner
                        pAnchorNodes.AddString(mEffectRootStr + "tailpipe_3");	//gilder_3 :left inner
                        pAnchorNodes.AddString(mEffectRootStr + "tailpipe_4");	//gilder_4 :right outer

                        pAnchorNodes.AddString(mEffectRootStrDeep + "wingL/effect 1/tailpipe_1");	//wingL :outer	*left
                        pAnchorNodes.AddString(mEffectRootStrDeep + "wingR/effect 2/tailpipe_2");//wingR :outter*right
                        pAnchorNodes.AddString(mEffectRootStrDeep + "wingLF/effect 3/tailpipe_3");//wingLF:inner *left
                        pAnchorNodes.AddString(mEffectRootStrDeep + "wingRF/effect 4/tailpipe_4");//wingRF:inner*right

                        pAnchorNodes.AddString(mEffectRootStrDeep + "wingL/Effect 1/tailpipe_5");	//wingL5 :outer	*left
                        pAnchorNodes.AddString(mEffectRootStrDeep + "wingR/Effect 2/tailpipe_6");//wingR6 :outter*right

                        pAnchorNodes.AddString(mEffectRootStrDeep + "wingLF/Effect 3/tailpipe_7");//wingL7 :inner *left
                        pAnchorNodes.AddString(mEffectRootStrDeep + "wingRF/Effect 4/tailpipe_8");//wingRF8:inner*right

                        pAnchorNodes.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingLF/Effect 3/tailpipe_7");//wingL7 :inner *left
                        pAnchorNodes.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingRF/Effect 4/tailpipe_8");//wingRF8:inner*right
                        pAnchorNodes.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingL/Effect 1/tailpipe_5");	//wingL5 :outer	*left
                        pAnchorNodes.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingR/Effect 2/tailpipe_6");//wingR6 :outter*right
                    }
                }

                //力场
                {
                    CDTable pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 2);
                    pEffect.AddFloat("StartTime", 0);
                    pEffect.AddFloat("Duration", -1);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Attach));
                    pEffect.AddFloat("ActorID", 3); //力场
                    pEffect.AddFloat("AnchorActorID", 1);
                    pEffect.AddString("AnchorNode", "Scene Root/ROOT/center");  //target
                    // In this attach, Listeners holds only actor 1, since this effect has no
                    // separate creator actor.
                    CDArray pTargetList = pEffect.AddArray("Listeners");
                    if (pTargetList != null) pTargetList.AddFloat(1);    //target
                }

                //动力
                {
                    CDTable pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 3);
                    pEffect.AddFloat("StartTime", 0);
                    pEffect.AddFloat("Duration", -1);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_PhsForce));
                    pEffect.AddFloat("ActorID", 1); //target
                    pEffect.AddFloat("Coordinate", EnumToFloat((int)EffectCoordinateType.ECT_Relative));
                    CDArray pForce = pEffect.AddArray("Force");
                    if (pForce != null)
                    {
                        pForce.AddFloat(0);
                        pForce.AddFloat(0);
                        // The third force component is 10 here against 3 in CreateEffectSO6, and
                        // it is applied for -1 (continuous) instead of 1 s.
                        pForce.AddFloat(10);			//cộng vào vận tốc nhận    				
                    }
                }

                //camera lighttrail
                {
                    CDTable pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 4);
                    pEffect.AddFloat("StartTime", 0);
                    // The speed-up camera effect also uses -1, so it lasts as long as the zone
                    // effect.
                    pEffect.AddFloat("Duration", -1);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_CameraEffect));
                    pEffect.AddFloat("ActorID", 1); //target
                    pEffect.AddFloat("CameraEffectType", EnumToFloat((int)EffectCameraEffectType.ECET_SpeedUp));
                }


                //kết nối flip

               // anim flip
                {
                    CDTable  pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 5);
                    pEffect.AddFloat("StartTime",0);
                    // Unlike the continuous elements, this flip animation, the whirlwind attach
                    // below and the speed-up animation each have Duration 1. They run only in the
                    // first second.
                    pEffect.AddFloat("Duration", 1);  
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_SkeletonAnim));
                    pEffect.AddFloat("ActorID", 1); //target
                    // The flip and the speed-up animation both start at 0 on actor 1 with
                    // different AnimID values. Both are scheduled together, and the speed-up adds
                    // StopSmooth.
                    pEffect.AddFloat("AnimID", EnumToFloat((int)ECraftAnim.FeiTingXuanZhuan));
                }

                //xuanfeng
                {
                    CDTable  pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 6);
                    pEffect.AddFloat("StartTime",0);
                    pEffect.AddFloat("Duration",  1);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Attach));
                    // Actor 4 is the whirlwind declared above with the mCraftSourceStr source. It
                    // is attached to the craft's center for 1 s.
                    pEffect.AddFloat("ActorID", 4); //旋风
                    pEffect.AddFloat("AnchorActorID", 1);    //target

                    pEffect.AddString("AnchorNode", "Scene Root/ROOT/center");  //target
                }

                // anim speedup
                {
                    CDTable  pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 8);
                    pEffect.AddFloat("StartTime",0);
                    pEffect.AddFloat("Duration", 1);  
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_SkeletonAnim));
                    pEffect.AddFloat("ActorID", 1); //target
                    pEffect.AddFloat("AnimID", EnumToFloat((int)ECraftAnim.FeiTingSpeedup));
                    pEffect.AddFloat("StopSmooth", 1);
                    pEffect.AddFloat("StopSmoothTime", 1);
                }

                //cloud light
                {
                    CDTable  pEffect = pEffects.AddTable();

                    // Entry 9 attaches actor 3 to the same center node as entry 2, again with -1.
                    // It differs from entry 2 by supplying a RunTimeSource key instead of a
                    // Listeners array.
                    pEffect.AddFloat("ID", 9);
                    pEffect.AddFloat("StartTime",  0);
                    pEffect.AddFloat("Duration",  -1);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Attach));
                    pEffect.AddFloat("ActorID", 3); //力场
                    pEffect.AddFloat("AnchorActorID", 1);    //target
                    pEffect.AddString("AnchorNode", "Scene Root/ROOT/center");  //target
                    // RunTimeSource is given as a string key, so the source is chosen when the
                    // effect runs, not when this table is built.
                    pEffect.AddString("RunTimeSource",  "RTTI_Source0");//剩余运行时参数2 对象管理器源   
                }

            }
        }

    }

    //effect Zone 2 地形跳跃
    protected virtual void CreateEffectZO2()
    {

        // The jump zone uses offset 2 from ZO_START_ID.
        int effectIndex = ZO_START_ID + 2;
        string effectStr = "Effect_" + effectIndex + "";
        CDTable pTable = AddTable(effectStr);
        if (pTable != null)
        {
            pTable.AddFloat("ID", (float)effectIndex);
            pTable.AddString("Name", "跳跃");
            pTable.AddFloat("Duration", -1f);    //effect长度持续

            CDArray pActors = pTable.AddArray("Actors");
            if (pActors != null)
            {
                //target 调链物执行者
                {
                    CDTable pActor = pActors.AddTable();

                    pActor.AddFloat("ID", 1);
                    // Actor 1 is a scene-object actor keyed by the executor ID key. The jump
                    // element below targets actor 2, the craft.
                    pActor.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_SceneObject));
                    pActor.AddString("RunTimeID", "RTTI_EAExecutorID0");
                }

                //target 载具
                {
                    CDTable pActor = pActors.AddTable();

                    pActor.AddFloat("ID", 2);
                    pActor.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_PlayerCraft));
                    pActor.AddString("RunTimeID", "RTTI_EATargetID0");
                }

                
            }

            CDArray pEffects = pTable.AddArray("Effects");
            if (pEffects != null)
            {
                // jump
                {
                    CDTable pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 1);
                    pEffect.AddFloat("StartTime", 0);
                    pEffect.AddFloat("Duration", -1);
                    // ZoneID 1 is a fixed number passed to the jump-zone element along with the
                    // craft actor.
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_JumpZone));
                    pEffect.AddFloat("ZoneID", 1); //跳跃
                    pEffect.AddFloat("ActorID", 2);    //target
                    // JumpDuration is written with AddString as a runtime key, not as a float. The
                    // jump length is therefore supplied at run time.
                    pEffect.AddString("JumpDuration", "RTTI_EEParamFloat0"); 
                }

            }
        }

    }

    //effect Zone 3 地形延迟复位
    protected virtual void CreateEffectZO3()
    {
        // The delayed and immediate reset effects (offsets 3 and 4) differ mainly in when their
        // nested effect is created: at 1 s here and at 0 s in CreateEffectZO4.
        int effectIndex = ZO_START_ID + 3;
        string  effectStr = "Effect_" + effectIndex+"";
        CDTable  pTable = AddTable(effectStr);
        if( pTable != null)
        {
            pTable.AddFloat("ID", (float)effectIndex);
            pTable.AddString("Name", "延迟复位");
            // The 1.5 s length covers the 1 s warning billboard and the reset created at 1 s.
            pTable.AddFloat("Duration", 1.5f);    //effect长度

            CDArray  pActors = pTable.AddArray("Actors");
            if( pActors != null)
            {
                //target 载具执行者
                {
                    CDTable  pActor = pActors.AddTable();

                    pActor.AddFloat("ID", 1);
                    pActor.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_PlayerCraft));
                    pActor.AddString("RunTimeID", "RTTI_EATargetID0");
                }

                //提示小飞机
                {
                    CDTable  pActor = pActors.AddTable();

                    pActor.AddFloat("ID", 2);
                    pActor.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_ScreenBillBoard));
                    pActor.AddString("Source" , mZoneSourceStr + "FuWeiJingGao/FuWeiJingGao");

                    pActor.AddFloat("Hiden", 1f);
                    // The warning billboard is declared with Hiden and Frozen set to 1, like the
                    // boom and tailpipe actors. The attach below is the element that refers to it.
                    pActor.AddFloat("Frozen", 1f);
                }
            }

            CDArray  pEffects = pTable.AddArray("Effects");
            if( pEffects != null)
            {
                // delay reset
                {
                    CDTable  pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 1);
                    // A zero Duration at StartTime 1 means this entry fires once at 1 s, creating
                    // the effect built from template OP_START_ID + 13 on actor 1.
                    pEffect.AddFloat("StartTime",1);
                    pEffect.AddFloat("Duration", 0);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_CreateEffect));
                    // The template is chosen by ID. Both reset effects create the same template
                    // OP_START_ID + 13, so a change to that offset must be made in both.
                    pEffect.AddFloat("EffectTemplateID", OP_START_ID + 13);
                    // TargetID here names actor 1, the craft, in the same way ActorID does in the
                    // other entries.
                    pEffect.AddFloat("TargetID", 1);    // target
                }

                //提示小飞机
                {
                    CDTable  pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 2);
                    pEffect.AddFloat("StartTime",0);
                    // The billboard is attached from 0 s to 1 s, so it is shown only until the
                    // delayed reset fires.
                    pEffect.AddFloat("Duration",  1);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_Attach));
                    pEffect.AddFloat("ActorID", 2);    //target
                    // Unlike the other attach entries, this one gives no AnchorNode string, only
                    // the anchor actor.
                    pEffect.AddFloat("AnchorActorID", 1);
                }
            }
        }

    }

    //effect Zone 4 地形即刻复位
    protected virtual void CreateEffectZO4()
    {
        int effectIndex = ZO_START_ID + 4;
        string  effectStr = "Effect_" + effectIndex+"";
        CDTable  pTable = AddTable(effectStr);
        if( pTable != null)
        {
            pTable.AddFloat("ID", (float)effectIndex);
            pTable.AddString("Name", "即刻复位");
            // The table lasts 2 s, although its only element fires at 0 s with Duration 0.
            pTable.AddFloat("Duration", 2f);    //effect长度

            CDArray  pActors = pTable.AddArray("Actors");
            if( pActors != null)
            {
                //target 载具执行者
                {
                    CDTable  pActor = pActors.AddTable();

                    pActor.AddFloat("ID", 1);
                    pActor.AddFloat("Type", EnumToFloat((int)EffecctActorType.EAT_PlayerCraft));
                    pActor.AddString("RunTimeID", "RTTI_EATargetID0");
                }
            }

            CDArray  pEffects = pTable.AddArray("Effects");
            if( pEffects != null)
            {
                //reset
                {
                    CDTable  pEffect = pEffects.AddTable();

                    pEffect.AddFloat("ID", 1);
                    // StartTime 0 with Duration 0 creates the same reset template as
                    // CreateEffectZO3, but at once instead of after 1 s, and with no warning
                    // billboard.
                    pEffect.AddFloat("StartTime",0);
                    pEffect.AddFloat("Duration",  0);
                    pEffect.AddFloat("Type", EnumToFloat((int)EffectElementType.ET_CreateEffect));
                    pEffect.AddFloat("EffectTemplateID", OP_START_ID + 13);
                    pEffect.AddFloat("TargetID", 1);    // target
                }

            }
        }

    }
}
#pragma warning restore 436
