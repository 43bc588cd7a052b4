public partial class EffectFactory
{
    /// <summary>
    /// Builds the "Effect_" + ID table: one player-craft actor and one timeline entry that spawns a
    /// scene object from a SceneObjectFactory template. Every method in this group follows the same
    /// order: create the table, write the header fields, list the actors, then list the effect
    /// entries. Effect entries point at actors through the ID values declared in the Actors array,
    /// so those IDs have to match within the same table.
    /// </summary>
    protected virtual void CreateEffectProp8 ()
	{
		// ID is PROP_START_ID plus this method's fixed offset. If PROP_START_ID were 1000, this
		// would give 1008 and the key "Effect_1008". Another method using the same offset would
		// produce the same key.
		var ID = PROP_START_ID + 8;
		var table = AddTable("Effect_" + ID);
		// If AddTable returns null, the method writes nothing and returns quietly. The inner null
		// checks on each array likewise skip only that section, which can leave a partly filled
		// table.
		if (table != null)
		{
			table.AddFloat("ID", ID);
			table.AddString("Name", "释放云朵");
			table.AddFloat("Duration", 3f);
			// Declares actor ID 1, bound at run time through a named parameter rather than a fixed
			// object. Entries below address it by that ID.
			var actors = table.AddArray("Actors");
			CDTable actor;
			if (actors != null)
			{
				actor = actors.AddTable();
				actor.AddFloat("ID", 1);
				actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				actor.AddString("RunTimeID", "RTTI_EAExecutorID0");
			}
			// Each entry has its own StartTime and Duration. This 1-second entry sits inside the
			// table's 3-second total.
			var effects = table.AddArray("Effects");
			if (effects != null)
			{
				var temp = effects.AddTable();
				temp.AddFloat("ID", 1);
				temp.AddFloat("StartTime", 0);
				temp.AddFloat("Duration", 1f);
				temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_CreateSceneObject));
				temp.AddFloat("ActorID", 1);
				// Uses a different offset from the PROPEFFECTOR_START_ID base than
				// CreateEffectProp10 (+4 here, +3 there), so the two prop effects spawn different
				// templates.
				temp.AddFloat("SceneObjectTemplatID", SceneObjectFactory.PROPEFFECTOR_START_ID + 4);
				temp.AddFloat("OffsetType", EnumToFloat(EffectOffsetType.EOT_None));
				temp.AddFloat("IgnoreActorId", 1);
				temp.AddFloat("AnchorActorId", 1);
			}
		}
	}
    /// <summary>
    /// Three actors here. Actor 1 is the player craft, actor 2 is a run-time object, and actor 3 is
    /// a scene effect loaded from mPropSourceStr plus a relative path. The entries then attach
    /// actor 3 to actor 2, freeze actor 2, and set a property on actor 2.
    /// </summary>
    protected virtual void CreateEffectProp9 ()
	{
		var ID = PROP_START_ID + 9;
		var table = AddTable("Effect_" + ID);
		if (table != null)
		{
			table.AddFloat("ID", ID);
			table.AddString("Name", "淘气精灵");
			table.AddFloat("Duration", 4f);
			var actors = table.AddArray("Actors");
			CDTable actor;
			if (actors != null)
			{
				actor = actors.AddTable();
				actor.AddFloat("ID", 1);
				actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				actor.AddString("RunTimeID", "RTTI_EAExecutorID0");
				// Actor 2 takes both its type and its ID from run-time parameter names, not from
				// the executor parameter that actor 1 uses.
				actor = actors.AddTable();
				actor.AddFloat("ID", 2);
				actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_RunTimeObject));
				actor.AddString("RunTimeType", "RTTI_EATargetType0");
				actor.AddString("RunTimeID", "RTTI_EATargetID0");
				actor = actors.AddTable();
				actor.AddFloat("ID", 3);
				actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				actor.AddString("Source", mPropSourceStr + "TaoQiJingLing/TaoQiJingLing");
			}
			var effects = table.AddArray("Effects");
			if (effects != null)
			{
				// ActorID 3 is the thing being attached and AnchorActorID 2 is what it attaches
				// to, at the node path given in AnchorNode.
				var temp = effects.AddTable();
				temp.AddFloat("ID", 1);
				temp.AddFloat("StartTime", 0);
				temp.AddFloat("Duration", 1f);
				temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				temp.AddFloat("ActorID", 3);
				temp.AddFloat("AnchorActorID", 2);
				temp.AddFloat("AttachByOffsetZero", 0);
				temp.AddString("AnchorNode", "Scene Root/ROOT/center");
				var listeners = temp.AddArray("Listeners");
				// The single listener value 2 matches the ID of the freeze entry that follows.
				// Only one value is added.
				if (listeners != null) listeners.AddFloat(2);
				temp = effects.AddTable();
				temp.AddFloat("ID", 2);
				temp.AddFloat("StartTime", 0);
				temp.AddFloat("Duration", 1f);
				temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsFreeze));
				temp.AddFloat("ActorID", 2);
				temp.AddFloat("FreezeType", 2);
				temp.AddFloat("IsKeyEffect", 1);
				temp = effects.AddTable();
				// Effect IDs here are 1, 2 and 100, not consecutive. An entry's ID is not its
				// position in the array.
				temp.AddFloat("ID", 100);
				// A StartTime of 0.01 plus a Duration of 0.99 ends at 1.0, the same end point as
				// the two entries that start at 0 with Duration 1.
				temp.AddFloat("StartTime", 0.01f);
				temp.AddFloat("Duration", 0.99f);
				temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
				temp.AddFloat("ActorID", 2);
				temp.AddFloat("PropertyType", 2);
				temp.AddFloat("PropertyValue", 0);
				temp.AddFloat("PropertyValueExtra", 9);
				temp.AddFloat("PropExecutor", 1);
				temp.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
			}
		}
	}
    /// <summary>
    /// Same shape as CreateEffectProp8: one executor actor and one scene-object spawn. This one
    /// uses a distance offset instead of none, and a different template offset.
    /// </summary>
    protected virtual void CreateEffectProp10 ()
	{
		var ID = PROP_START_ID + 10;
		var table = AddTable("Effect_" + ID);
		if (table != null)
		{
			table.AddFloat("ID", ID);
			table.AddString("Name", "释放龙卷风");
			// The table runs 1.3 seconds, while its only entry runs 1 second from StartTime 0.
			table.AddFloat("Duration", 1.3f);
			var actors = table.AddArray("Actors");
			CDTable actor;
			if (actors != null)
			{
				actor = actors.AddTable();
				actor.AddFloat("ID", 1);
				actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				actor.AddString("RunTimeID", "RTTI_EAExecutorID0");
			}
			var effects = table.AddArray("Effects");
			if (effects != null)
			{
				var temp = effects.AddTable();
				temp.AddFloat("ID", 1);
				temp.AddFloat("StartTime", 0);
				temp.AddFloat("Duration", 1f);
				temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_CreateSceneObject));
				temp.AddFloat("ActorID", 1);
                temp.AddFloat("SceneObjectTemplatID", SceneObjectFactory.PROPEFFECTOR_START_ID + 3);
				// With EOT_Distance the entry also carries OffsetDistance, here 120.
				// CreateEffectProp8 uses EOT_None and writes no distance key.
				temp.AddFloat("OffsetType", EnumToFloat(EffectOffsetType.EOT_Distance));
				temp.AddFloat("OffsetDistance", 120);
			}
		}
	}
    /// <summary>
    /// A single ET_Property entry on the executor craft. Its value comes from the run-time
    /// parameter named in RunTimePropertyValue1 rather than from a literal.
    /// </summary>
    protected virtual void CreateEffectProp11 ()
	{
		var ID = PROP_START_ID + 11;
		var table = AddTable("Effect_" + ID);
		if (table != null)
		{
			table.AddFloat("ID", ID);
			table.AddString("Name", "组队盾牌");
			table.AddFloat("Duration", 1f);
			var actors = table.AddArray("Actors");
			CDTable actor;
			if (actors != null)
			{
				actor = actors.AddTable();
				actor.AddFloat("ID", 1);
				actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				actor.AddString("RunTimeID", "RTTI_EAExecutorID0");
			}
			var effects = table.AddArray("Effects");
			if (effects != null)
			{
				var temp = effects.AddTable();
				temp.AddFloat("ID", 1);
				temp.AddFloat("StartTime", 0);
				temp.AddFloat("Duration", 1f);
				temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
				temp.AddFloat("ActorID", 1);
				// PropertyType is a bare number, not an enum. CreateEffectProp13 writes the same
				// structure with 8 instead of 7.
				temp.AddFloat("PropertyType", 7);
				temp.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
			}
		}
	}
    /// <summary>
    /// Builds a 3.5-second effect with three actors: the target craft, a hidden and frozen
    /// pre-played scene effect cloned onto many anchor nodes, and a second pre-played scene effect
    /// attached at the craft's center. The timeline also pushes the craft with a relative force,
    /// adds a camera speed-up and a skeleton animation, and includes a key-hold condition entry.
    /// </summary>
    protected virtual void CreateEffectProp12 ()
	{
		var ID = PROP_START_ID + 12;
		var table = AddTable("Effect_" + ID);
		if (table != null)
		{
			table.AddFloat("ID", ID);
			table.AddString("Name", "组队氮气");
			table.AddFloat("Duration", 3.5f);
			var actors = table.AddArray("Actors");
			CDTable actor;
			if (actors != null)
			{
				actor = actors.AddTable();
				actor.AddFloat("ID", 1);
				actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				// Unlike most methods here, actor 1 binds to the target parameter rather than the
				// executor parameter, so the craft receiving the effect may not be the one that
				// triggered it.
				actor.AddString("RunTimeID", "RTTI_EATargetID0");
				actor = actors.AddTable();
				actor.AddFloat("ID", 2);
				actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				actor.AddString("Source", mPropSourceStr + "DanQiPenShe/DanQiPenShe");
				// PrePlay, Hiden and Frozen are written as 1 on actor 2. Actor 3 gets only
				// PrePlay.
				actor.AddFloat("PrePlay", 1);
				actor.AddFloat("Hiden", 1);
				actor.AddFloat("Frozen", 1);
				actor = actors.AddTable();
				actor.AddFloat("ID", 3);
				actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
				actor.AddString("Source", mPropSourceStr + "DanQiZhuangFeng/DanQiZhuangFeng");
				actor.AddFloat("PrePlay", 1);
			}
			var effects = table.AddArray("Effects");
			if (effects != null)
			{
				var temp = effects.AddTable();
				temp.AddFloat("ID", 1);
				temp.AddFloat("StartTime", 0);
				temp.AddFloat("Duration", 1f);
				// ET_AttachMultiClone attaches actor 2 to actor 1 at every path in AnchorNodes.
				// Four paths are built from mEffectRootStr and twelve from mEffectRootStrDeep,
				// sixteen entries in all.
				temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
				temp.AddFloat("ActorID", 2);
				temp.AddFloat("AnchorActorID", 1);
				var anchor = temp.AddArray("AnchorNodes");
				if (anchor != null)
				{
					anchor.AddString(mEffectRootStr + "tailpipe_1");
					anchor.AddString(mEffectRootStr + "tailpipe_2");
					anchor.AddString(mEffectRootStr + "tailpipe_3");
					anchor.AddString(mEffectRootStr + "tailpipe_4");
					// The paths below include segments differing only in letter case ("effect 1"
					// and "Effect 1") and deeper Wing01/Wing02 variants. Each is stored as its own
					// string entry.
					anchor.AddString(mEffectRootStrDeep + "wingL/effect 1/tailpipe_1");
					anchor.AddString(mEffectRootStrDeep + "wingR/effect 2/tailpipe_2");
					anchor.AddString(mEffectRootStrDeep + "wingLF/effect 3/tailpipe_3");
					anchor.AddString(mEffectRootStrDeep + "wingRF/effect 4/tailpipe_4");
					anchor.AddString(mEffectRootStrDeep + "wingL/Effect 1/tailpipe_5");
					anchor.AddString(mEffectRootStrDeep + "wingR/Effect 2/tailpipe_6");
					anchor.AddString(mEffectRootStrDeep + "wingLF/Effect 3/tailpipe_7");
					anchor.AddString(mEffectRootStrDeep + "wingRF/Effect 4/tailpipe_8");
					anchor.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingLF/Effect 3/tailpipe_7");
					anchor.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingRF/Effect 4/tailpipe_8");
					anchor.AddString(mEffectRootStrDeep + "WingL01/WingL02/wingL/Effect 1/tailpipe_5");
					anchor.AddString(mEffectRootStrDeep + "WingR01/WingR02/wingR/Effect 2/tailpipe_6");
				}
				temp = effects.AddTable();
				temp.AddFloat("ID", 2);
				temp.AddFloat("StartTime", 0);
				temp.AddFloat("Duration", 1f);
				temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				temp.AddFloat("ActorID", 3);
				temp.AddFloat("AnchorActorID", 1);
				temp.AddString("AnchorNode", "Scene Root/ROOT/center");
				var listeners = temp.AddArray("Listeners");
				// The listener value 1 matches the ID of the multi-clone entry above. In this
				// table actor 1 also has ID 1.
				if (listeners != null) listeners.AddFloat(1);
				temp = effects.AddTable();
				temp.AddFloat("ID", 3);
				temp.AddFloat("StartTime", 0);
				temp.AddFloat("Duration", 1f);
				// Applies a force to actor 1 in relative coordinates.
				temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
				temp.AddFloat("ActorID", 1);
				temp.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));
				var force = temp.AddArray("Force");
				if (force != null)
				{
					// The Force array holds three components in this order: 0, 0, 12. Only the
					// third is non-zero.
					force.AddFloat(0);
					force.AddFloat(0);
					force.AddFloat(12);
				}
				temp = effects.AddTable();
				temp.AddFloat("ID", 4);
				temp.AddFloat("StartTime", 0);
				temp.AddFloat("Duration", 1f);
				temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));
				temp.AddFloat("ActorID", 1);
				temp.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));
				temp = effects.AddTable();
				temp.AddFloat("ID", 6);
				temp.AddFloat("StartTime", 0);
				temp.AddFloat("Duration", 1f);
				// This is the only entry in this table with no ActorID. It carries Condition 1 and
				// a ConditionParam taken from EffectConditionType.ECT_HoldUpKey.
				temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_Condition));
				temp.AddFloat("Condition", 1);
				temp.AddFloat("ConditionParam", EnumToFloat(EffectConditionType.ECT_HoldUpKey));
				temp = effects.AddTable();
				// After 6 the IDs jump to 8; ID 5 and ID 7 are not used in this table.
				temp.AddFloat("ID", 8);
				temp.AddFloat("StartTime", 0);
				temp.AddFloat("Duration", 1f);
				temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
				temp.AddFloat("ActorID", 1);
				// The animation comes from ECraftAnim.FeiTingSpeedup. StopSmooth is set to 1 and
				// StopSmoothTime to 1.
				temp.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
				temp.AddFloat("StopSmooth", 1);
				temp.AddFloat("StopSmoothTime", 1);
				temp = effects.AddTable();
				// This entry attaches actor 3 to actor 1 at the same node as entry 2, but it adds
				// RunTimeSource and has no Listeners array.
				temp.AddFloat("ID", 9);
				temp.AddFloat("StartTime", 0);
				temp.AddFloat("Duration", 1f);
				temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
				temp.AddFloat("ActorID", 3);
				temp.AddFloat("AnchorActorID", 1);
				temp.AddString("AnchorNode", "Scene Root/ROOT/center");
				temp.AddString("RunTimeSource", "RTTI_Source0");
			}
		}
	}
    /// <summary>
    /// Has the same structure as CreateEffectProp11, with three differences: the name, a 3-second
    /// table duration instead of 1, and PropertyType 8.
    /// </summary>
    protected virtual void CreateEffectProp13 ()
	{
		var ID = PROP_START_ID + 13;
		var table = AddTable("Effect_" + ID);
		if (table != null)
		{
			table.AddFloat("ID", ID);
			table.AddString("Name", "宝石盾牌");
			table.AddFloat("Duration", 3f);
			var actors = table.AddArray("Actors");
			CDTable actor;
			if (actors != null)
			{
				actor = actors.AddTable();
				actor.AddFloat("ID", 1);
				actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
				actor.AddString("RunTimeID", "RTTI_EAExecutorID0");
			}
			var effects = table.AddArray("Effects");
			if (effects != null)
			{
				var temp = effects.AddTable();
				temp.AddFloat("ID", 1);
				temp.AddFloat("StartTime", 0);
				temp.AddFloat("Duration", 1f);
				temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_Property));
				temp.AddFloat("ActorID", 1);
				temp.AddFloat("PropertyType", 8);
				// As in CreateEffectProp11, the property value is read at run time from the
				// parameter named here.
				temp.AddString("RunTimePropertyValue1", "RTTI_EEParamInt1");
			}
		}
	}
    /// <summary>
    /// Mirrors CreateEffectProp12 entry for entry and anchor for anchor. It differs in four places:
    /// the name, a Duration of 3 instead of 3.5, actor 2's Source path, and the force entry, which
    /// names a run-time parameter in place of a literal three-component array.
    /// </summary>
    protected virtual void CreateEffectProp14 ()
    {
        // Explicit types are used here where the other methods use var; the built table is the
        // same either way.
        int ID = PROP_START_ID + 14;
        CDTable table = AddTable("Effect_" + ID);
        if (table != null)
        {
            table.AddFloat("ID", ID);
            table.AddString("Name", "氮气加速(绿)");
            table.AddFloat("Duration", 3f);
            CDArray actors = table.AddArray("Actors");
            CDTable actor;
            if (actors != null)
            {
                actor = actors.AddTable();
                actor.AddFloat("ID", 1);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_PlayerCraft));
                // Like CreateEffectProp12, actor 1 is bound through the target parameter, not the
                // executor parameter.
                actor.AddString("RunTimeID", "RTTI_EATargetID0");
                actor = actors.AddTable();
                actor.AddFloat("ID", 2);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                // This is the one actor difference from CreateEffectProp12. The hidden, frozen
                // clone effect loads a different asset under mPropSourceStr.
                actor.AddString("Source", mPropSourceStr + "DaoJuPenShe/DaoJuPenShe");
                actor.AddFloat("PrePlay", 1);
                actor.AddFloat("Hiden", 1);
                actor.AddFloat("Frozen", 1);
                actor = actors.AddTable();
                actor.AddFloat("ID", 3);
                actor.AddFloat("Type", EnumToFloat(EffecctActorType.EAT_SceneEffect));
                actor.AddString("Source", mPropSourceStr + "DanQiZhuangFeng/DanQiZhuangFeng");
                actor.AddFloat("PrePlay", 1);
            }
            CDArray effects = table.AddArray("Effects");
            if (effects != null)
            {
                CDTable temp = effects.AddTable();
                temp.AddFloat("ID", 1);
                temp.AddFloat("StartTime", 0);
                temp.AddFloat("Duration", 1f);
                temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_AttachMultiClone));
                temp.AddFloat("ActorID", 2);
                temp.AddFloat("AnchorActorID", 1);
                // The same sixteen anchor paths as CreateEffectProp12. If one list is edited, the
                // other still holds the old paths.
                CDArray anchor = temp.AddArray("AnchorNodes");
                if (anchor != null)
                {
                    anchor.AddString(this.mEffectRootStr + "tailpipe_1");
                    anchor.AddString(this.mEffectRootStr + "tailpipe_2");
                    anchor.AddString(this.mEffectRootStr + "tailpipe_3");
                    anchor.AddString(this.mEffectRootStr + "tailpipe_4");
                    anchor.AddString(this.mEffectRootStrDeep + "wingL/effect 1/tailpipe_1");
                    anchor.AddString(this.mEffectRootStrDeep + "wingR/effect 2/tailpipe_2");
                    anchor.AddString(this.mEffectRootStrDeep + "wingLF/effect 3/tailpipe_3");
                    anchor.AddString(this.mEffectRootStrDeep + "wingRF/effect 4/tailpipe_4");
                    anchor.AddString(this.mEffectRootStrDeep + "wingL/Effect 1/tailpipe_5");
                    anchor.AddString(this.mEffectRootStrDeep + "wingR/Effect 2/tailpipe_6");
                    anchor.AddString(this.mEffectRootStrDeep + "wingLF/Effect 3/tailpipe_7");
                    anchor.AddString(this.mEffectRootStrDeep + "wingRF/Effect 4/tailpipe_8");
                    anchor.AddString(this.mEffectRootStrDeep + "WingL01/WingL02/wingLF/Effect 3/tailpipe_7");
                    anchor.AddString(this.mEffectRootStrDeep + "WingR01/WingR02/wingRF/Effect 4/tailpipe_8");
                    anchor.AddString(this.mEffectRootStrDeep + "WingL01/WingL02/wingL/Effect 1/tailpipe_5");
                    anchor.AddString(this.mEffectRootStrDeep + "WingR01/WingR02/wingR/Effect 2/tailpipe_6");
                }
                temp = effects.AddTable();
                temp.AddFloat("ID", 2);
                temp.AddFloat("StartTime", 0);
                temp.AddFloat("Duration", 1f);
                temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                temp.AddFloat("ActorID", 3);
                temp.AddFloat("AnchorActorID", 1);
                temp.AddString("AnchorNode", "Scene Root/ROOT/center");
                CDArray listeners = temp.AddArray("Listeners");
                // The listener value 1 matches the ID of the multi-clone entry above.
                if(listeners != null) listeners.AddFloat(1);
                temp = effects.AddTable();
                temp.AddFloat("ID", 3);
                temp.AddFloat("StartTime", 0);
                temp.AddFloat("Duration", 1f);
                temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_PhsForce));
                temp.AddFloat("ActorID", 1);
                temp.AddFloat("Coordinate", EnumToFloat(EffectCoordinateType.ECT_Relative));
                // No Force array is written here. The force vector's value comes from the run-time
                // parameter named in RunTimeForce.
                temp.AddString("RunTimeForce", "RTTI_EEParamVector30");
                temp = effects.AddTable();
                temp.AddFloat("ID", 4);
                temp.AddFloat("StartTime", 0);
                temp.AddFloat("Duration", 1f);
                temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_CameraEffect));
                temp.AddFloat("ActorID", 1);
                temp.AddFloat("CameraEffectType", EnumToFloat(EffectCameraEffectType.ECET_SpeedUp));
                temp = effects.AddTable();
                temp.AddFloat("ID", 6);
                temp.AddFloat("StartTime", 0);
                temp.AddFloat("Duration", 1f);
                // As in CreateEffectProp12, the condition entry has no ActorID. It uses Condition
                // 1 with the ECT_HoldUpKey parameter.
                temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_Condition));
                temp.AddFloat("Condition", 1);
                temp.AddFloat("ConditionParam", EnumToFloat(EffectConditionType.ECT_HoldUpKey));
                temp = effects.AddTable();
                temp.AddFloat("ID", 8);
                temp.AddFloat("StartTime", 0);
                temp.AddFloat("Duration", 1f);
                temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_SkeletonAnim));
                temp.AddFloat("ActorID", 1);
                temp.AddFloat("AnimID", EnumToFloat(ECraftAnim.FeiTingSpeedup));
                temp.AddFloat("StopSmooth", 1);
                // 1f and CreateEffectProp12's integer 1 pass the same value.
                temp.AddFloat("StopSmoothTime", 1f);
                temp = effects.AddTable();
                // A second attach of actor 3 to actor 1 at the same node as entry 2. This one
                // carries RunTimeSource and no listener.
                temp.AddFloat("ID", 9);
                temp.AddFloat("StartTime", 0);
                temp.AddFloat("Duration", 1f);
                temp.AddFloat("Type", EnumToFloat(EffectElementType.ET_Attach));
                temp.AddFloat("ActorID", 3);
                temp.AddFloat("AnchorActorID", 1);
                temp.AddString("AnchorNode", "Scene Root/ROOT/center");
                temp.AddString("RunTimeSource", "RTTI_Source0");
            }
        }
    }
}
