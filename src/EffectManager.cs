/*
 * Owns two kinds of runtime effects. Prefab-backed Effect objects are built from effect data
 * looked up by name or id and stored under a counter-issued id. Some are also put on a lifetime
 * list, which Update ages each frame and deletes once their time is used up. CoEffect objects are
 * built from a CoEffectDesc into a pending dictionary and only move into the active dictionary at
 * the start of the next UpdateCoEffects, so one created during a frame is first ticked on the
 * following Update. Lookup, destruction and the kind check search both dictionaries, and
 * OnDestroyScene terminates and clears both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class EffectManager
{
    /// <summary>
    /// Last issued Effect id, advanced by GenerateObjectId before use, so the first effect gets 1
    /// and CreateLifeTimeEffect can return 0 for failure.
    /// </summary>
    private int mEffectIdSuite;
    /// <summary>
    /// Every live Effect by id; entries leave only through DeleteEffect or a full clear in
    /// OnChangeScene.
    /// </summary>
    private Dictionary<int, Effect> mEffectList;
    /// <summary>
    /// Subset of mEffectList whose effects are aged and deleted automatically by Update.
    /// </summary>
    private List<Effect> mLifeTimeEffectList;

    /// <summary>
    /// Last issued CoEffect id, pre-incremented in CreateCoEffect, so ids start at 1 and 0 can
    /// signal failure.
    /// </summary>
    private int mCEIDGenerator;
    /// <summary>
    /// Active CoEffects that UpdateCoEffects ticks each frame.
    /// </summary>
    private Dictionary<int, CoEffect> mCoEffects;
    /// <summary>
    /// Newly created CoEffects wait here until the next UpdateCoEffects moves them into mCoEffects,
    /// so creating one never alters mCoEffects directly.
    /// </summary>
    private Dictionary<int, CoEffect> mCoEffectsCache;
        
    public EffectManager()
    {
        this.mEffectList = new Dictionary<int, Effect>();
        this.mLifeTimeEffectList = new List<Effect>();
        this.mCoEffects = new Dictionary<int, CoEffect>();
        this.mCoEffectsCache = new Dictionary<int, CoEffect>();
    }

    /// <summary>
    /// On a lookup miss this logs an error and returns null before any id is consumed.
    /// </summary>
    public virtual Effect CreateEffect(string name)
    {
        EffectData effectData = G.EffectDataMgr.GetDataByName(name);
        if (effectData == null)
        {
            Debug.LogError("EffectManager: can not found effect: " + name);
            return null;
        }
        return _CreateEffect(effectData);
    }

    /// <summary>
    /// Same as the name overload, but keyed by the effect data id.
    /// </summary>
    public virtual Effect CreateEffect(int id)
    {
        EffectData effectData = G.EffectDataMgr.GetData(id);
        if (effectData == null)
        {
            Debug.LogError("EffectManager: can not found effect: " + id);
            return null;
        }
        return _CreateEffect(effectData);
    }

    /// <summary>
    /// An id is consumed before the prefab loads, so a failed load leaves a gap in the ids.
    /// </summary>
    private Effect _CreateEffect(EffectData effectData)
    {
        int id = GenerateObjectId();
        // The counter only grows, so an id that is already present means it has wrapped round onto
        // a live effect; creation is refused rather than overwriting it.
        if (mEffectList.ContainsKey(id))
        {
            Debug.Log("EffectManager: ID overflow!!");
            return null;
        }

        string prefabPath = effectData.mPrefabPath;

        GameObject effectObj = ObjectLoader.LoadGameObject(prefabPath);
        // Unity object truthiness: a null or destroyed GameObject tests false here.
        if (!effectObj)
        {
            Debug.LogError("EffectManager: can not create effect: " + prefabPath);
            return null;
        }

        Effect effect = new Effect();
        effect.mID = id;
        effect.mNativeObj = effectObj;
        effect.mLocalPosition = Vector3.zero;
        effect.mLocalRotation = Quaternion.identity;
        effect.mLocalScale = Vector3.one;
        mEffectList[id] = effect;

        return effect;
    }
	
	// Delete a effect
	public virtual void DeleteEffect( Effect effect )
	{
		// Forwards by id, so passing an Effect that was already deleted only logs a message.
		DeleteEffect( effect.mID );
	}
	
	// Delete a effect
	public virtual void DeleteEffect( int effectID )
	{
		// Unknown ids are logged and ignored, so a second delete of the same id does nothing else.
		if (!mEffectList.ContainsKey(effectID))
        {
			Debug.Log("EffectManager: can't find ID:" + effectID + " effect!");
			return;
		}

		Effect effect = mEffectList[effectID];
		// Terminate runs before the GameObject is destroyed, and then the effect is removed from
		// both collections.
		effect.Terminate();
		Object.Destroy(effect.mNativeObj);
		mEffectList.Remove(effectID);
		mLifeTimeEffectList.Remove(effect);
	}
	
	/// <summary>
	/// Places the effect at pos, facing normal, and registers it to be deleted after lifeTime
	/// seconds of accumulated Update time. Returns its id, or 0 when creation failed.
	/// </summary>
	public virtual int CreateLifeTimeEffect( string name, Vector3 pos, Vector3 normal, float lifeTime )
	{
		Effect effect = CreateEffect( name );
		if( effect != null )
		{
			effect.mNativeObj.transform.position = pos;
			effect.mNativeObj.transform.rotation = ObjectBase.Vector3ToQuaternion( normal );
			effect.mLifeTime = lifeTime;
			mLifeTimeEffectList.Add( effect );
			
			return effect.mID;
		}
		
		return 0;
	}
	
	public virtual Effect GetEffect( int id )
	{
		return (mEffectList.ContainsKey(id) ? mEffectList[id] : null);
	}
	
	/// <summary>
	/// Only empties the two collections; this method neither destroys the GameObjects nor calls
	/// Terminate, and it leaves CoEffects untouched.
	/// </summary>
	public virtual void OnChangeScene()
	{
		mEffectList.Clear();
        mLifeTimeEffectList.Clear();
	}
	
	/// <summary>
	/// Terminates and drops every CoEffect, active and pending; plain Effects are not affected.
	/// </summary>
	public virtual void OnDestroyScene()
	{
        this.PurgeCoEffects();
	}
	
	public virtual void Update( float deltaTime )
	{
		// Expired indices are gathered first because DeleteEffect removes entries from
		// mLifeTimeEffectList, which would shift this loop.
		List<int> delID = new List<int>();
		
		for( int i = 0 ; i < mLifeTimeEffectList.Count ; ++i )
		{
			Effect effect = mLifeTimeEffectList[i];
			if( effect != null )
			{
				// Expiry is checked before aging. With mLifeTime 1 and deltaTime 0.5, the second
				// Update raises the time to 1.0 and the third Update deletes the effect.
				if( effect.mCurrentLifeTime >= effect.mLifeTime )
				{
					delID.Add( i );
				}
				else
				{
					effect.mCurrentLifeTime += deltaTime;
					effect.Update( deltaTime );
				}
			}
		}
		
		// Deleting from the highest collected index down keeps the lower indices in delID pointing
		// at the right entries.
		for( int i = delID.Count - 1 ; i >= 0 ; --i )
		{
			Effect effect = mLifeTimeEffectList[delID[i]];
			// This destroys the object and drops it from mEffectList and the lifetime list.
			DeleteEffect( effect );
		}

        // CoEffects are advanced after the lifetime effects each frame.
        this.UpdateCoEffects(deltaTime);
	}
	
	public virtual int GenerateObjectId()
	{
		return ++mEffectIdSuite;
	}

    //----------------------------------------------------
    public virtual int CreateCoEffect(CoEffectDesc desc)
    {
        // Both constructor arguments receive the same new value, because the pre-increment is
        // evaluated before the second argument is read. The counter advances even if Initialize
        // fails.
        CoEffect ce = new CoEffect(++mCEIDGenerator, mCEIDGenerator);
        // A CoEffect that fails to initialise is terminated at once, and 0 is returned instead of
        // an id.
        if (!ce.Initialize(desc))
        {
            ce.Terminate();
            ce = null;
            return 0;
        }

        // Goes into the pending set, so it is first ticked by the next Update.
        mCoEffectsCache.Add(mCEIDGenerator, ce);
        return mCEIDGenerator;
    }

    /// <summary>
    /// Targets the given template, with the scene object (id 0) as executor and the player as
    /// target, then creates it like any other CoEffect.
    /// </summary>
    public virtual int CreateSceneObjectEffect(int effectTplId, int playerId)
    {
        CoEffectDesc desc = new CoEffectDesc();
        desc.mTemplateID = effectTplId;
        desc.mRTParamInt.Add("RTTI_EAExecutorType0", (int)ActorType.ScObject);
        desc.mRTParamInt.Add("RTTI_EAExecutorID0", 0);
        desc.mRTParamInt.Add("RTTI_EATargetType0", (int)ActorType.Player);
        desc.mRTParamInt.Add("RTTI_EATargetID0", playerId);

        return CreateCoEffect(desc);
    }

    public virtual void DestroyCoEffect(int id)
    {
        // Both dictionaries are checked because the effect may still be pending; an unknown id
        // does nothing.
        if (mCoEffects.ContainsKey(id))
        {
            mCoEffects[id].Terminate();
            mCoEffects.Remove(id);
        }

        if (mCoEffectsCache.ContainsKey(id))
        {
            mCoEffectsCache[id].Terminate();
            mCoEffectsCache.Remove(id);
        }
    }

    public virtual CoEffect GetCoEffect(int id)
    {
        // The active set is searched first, then the pending one.
        if (mCoEffects.ContainsKey(id)) { return mCoEffects[id]; }
        if (mCoEffectsCache.ContainsKey(id)) { return mCoEffectsCache[id]; }
        return null;
    }    

    protected virtual void PurgeCoEffects()
    {
        // Each CoEffect is terminated during enumeration, and Clear runs only afterwards, because
        // changing a Dictionary while enumerating it invalidates the enumerator.
        Dictionary<int, CoEffect>.Enumerator denumer = mCoEffects.GetEnumerator();
        while (denumer.MoveNext())
        {
            CoEffect ce = denumer.Current.Value;
            ce.Terminate();
        }
        mCoEffects.Clear();

        Dictionary<int, CoEffect>.Enumerator denumer2 = mCoEffectsCache.GetEnumerator();
        while (denumer2.MoveNext())
        {
            CoEffect ce = denumer2.Current.Value;
            ce.Terminate();
        }
        mCoEffectsCache.Clear();
    }

    protected virtual void UpdateCoEffects(float deltaTime)
    {
        // Pending CoEffects join the active set first, so one created last frame is checked and
        // ticked in this same pass.
        Dictionary<int, CoEffect>.Enumerator denCache = mCoEffectsCache.GetEnumerator();
        while (denCache.MoveNext())
        {
            mCoEffects.Add(denCache.Current.Key, denCache.Current.Value);
        }
        mCoEffectsCache.Clear();

        // Finished ids are collected and removed after the loop, since the Dictionary can't change
        // while it is enumerated.
        List<int> delIds = new List<int>();
        Dictionary<int, CoEffect>.Enumerator denumer = mCoEffects.GetEnumerator();
        while (denumer.MoveNext())
        {
            CoEffect ce = denumer.Current.Value;
            // A finished CoEffect is not ticked again; it is terminated and removed below.
            if (ce.IsFinished())
            {
                delIds.Add(denumer.Current.Key);
            }
            else
            {
                ce.Tick(deltaTime);
            }
        }

        for (int i = delIds.Count - 1; i >= 0; --i)
        {
            mCoEffects[delIds[i]].Terminate();
            mCoEffects.Remove(delIds[i]);
        }
    }

    // 屏蔽大招效果的时候将同名效果去掉是不够的，
    // 大招效果触发后创建的效果，不能同命名进行标志，
    // 因此增加根据targetid和特效模板进行查找的功能，只要找到则认为找到（否则逻辑会非常复杂）
    public virtual bool IsCoEffectKindExist(int tplId, uint targetId)
    {
        // Returns true on the first CoEffect whose IsEqualTo matches the template and target;
        // pending CoEffects are searched before active ones.
        Dictionary<int, CoEffect>.Enumerator ceCaches = mCoEffectsCache.GetEnumerator();
        while (ceCaches.MoveNext())
        {
            if (ceCaches.Current.Value.IsEqualTo(tplId, targetId))
            {
                return true;
            }
        }

        Dictionary<int, CoEffect>.Enumerator ces = mCoEffects.GetEnumerator();
        while (ces.MoveNext())
        {
            if (ces.Current.Value.IsEqualTo(tplId, targetId))
            {
                return true;
            }
        }

        return false;
    }
}
