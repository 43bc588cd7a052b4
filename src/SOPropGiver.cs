/*
 * Scene object whose effect adds a stored prop to the triggering target. CreateEffectDesc extends
 * the base description with the property type and a prop value. That value is the template's
 * mEffectParam when positive, or a randomly chosen prop ID when it is zero or less.
 */
using UnityEngine;
using System;

[Serializable]
public class SOPropGiver : SceneObject
{

    public SOPropGiver(int id)
        : base(id)
    { 
    }

    public override CoEffectDesc CreateEffectDesc(SceneRunTimeObjectType triggerType, int id)
    {
        CoEffectDesc desc = new CoEffectDesc();
        desc.mTemplateID = mTemplate.mTriggerEffectID;
        desc.mRTParamInt.Add("RTTI_EAExecutorType0", (int)(CoEffectActionExecutorType.CAET_SceneObject));
        desc.mRTParamInt.Add("RTTI_EAExecutorID0", mInstanceID);
        desc.mRTParamInt.Add("RTTI_EATargetType0", (int)(triggerType));
        desc.mRTParamInt.Add("RTTI_EATargetID0", id);
        desc.mRTParamInt.Add("RTTI_EEParamInt0", (int)(PlayerPropertyType.PPT_AddStoreProp));
        float effectParam = mTemplate.mEffectParam;
        // Zero or a negative value selects a random pick. For a player, -1 uses the ranking pick
        // and -2 the per-player pick, while 0 falls through to the uniform pick.
        if(effectParam <= 0)
            effectParam = CreateRandomPropID(effectParam, triggerType, id);
        desc.mRTParamFloat.Add("RTTI_EEParamFloat0", effectParam);
        return desc;
    }

    protected virtual int CreateRandomPropID(float randomType,SceneRunTimeObjectType triggerType, int id)
    {
        if(triggerType == SceneRunTimeObjectType.SRTOT_Player)
        {
            if(randomType < 0 &&  randomType > -1.5f)
            {
                return CreateRandomPropIDByRanking(G.PlayerRankMgr.GetPlayerRank(id));
            }
            else if(randomType < -1.5f)
            {
                return CreateRandomPropIDByTheTask5(id);
            }
            
        }

        return CreateRandomPropIDByTime();
    }

    protected virtual int CreateRandomPropIDByRanking(int ranking)
    {
        // A rank outside 1..RANK_NUM falls back to the uniform pick. A valid rank only gates the
        // draw, since GetPropID gets a 0..1 random value and not the rank.
        if(ranking < 1 || ranking > PropFactory.RANK_NUM)
            return CreateRandomPropIDByTime();
        return PropFactory.GetPropID(UnityEngine.Random.Range(0f, 1f));
    }

    protected virtual int CreateRandomPropIDByTheTask5(int playerId)
    {
        Player player = G.PlayerMgr.GetPlayer(playerId);
		if(player == null)
			return CreateRandomPropIDByTime();
		float distance =player.GetNearestDistance(true);
		int distanceType = 0;
		if(distance <= 30)
			distanceType = 0;
		else if(distance >30 && distance <=100)
			distanceType = 1;
		else
			distanceType =2;
		distanceType += 1;
		return 0;
    }

    protected virtual int CreateRandomPropIDByTime()
    {
        // The float draw is truncated, so with PROP_NUM 5 a draw of 3.7 gives ID 3.
        return (int)(UnityEngine.Random.Range(1f, PropFactory.PROP_NUM + 1f));
    }
}
