/*
 * Owns scene object templates and live instances. Initialize reads templates from config, and
 * CreateSceneObject builds the subtype named by the template's type and hands out IDs from a
 * counter. Update ticks live objects and terminates the ones found finished, while Reset or
 * Terminate destroys all instances but keeps the templates. Scene objects call
 * NotifySceneObjectTrigger, which passes the object to each registered listener.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class SceneObjectManager {
    protected Dictionary<int, SOTemplate> mSOTemplates;
    protected Dictionary<int, SceneObject> mSOs;
    protected int mSOCounter;
	
    private List<ISceneObjectTriggerNotify> mNotifyTriggerList;

	public SceneObjectManager()
	{
		mSOTemplates = new Dictionary<int, SOTemplate>();
        mSOs = new Dictionary<int, SceneObject>();
        mNotifyTriggerList = new List<ISceneObjectTriggerNotify>();
	}

    public virtual void Reset()
    {
        // Resetting the counter restarts IDs at 1.
        mSOCounter = 0;
        PurgeSOs();
    }
    protected virtual void PurgeSOs()
    {
        Dictionary<int, SceneObject>.Enumerator it = mSOs.GetEnumerator();
        while (it.MoveNext())
        {
            it.Current.Value.Terminate();
        }
        mSOs.Clear();
    }

    public virtual bool Initialize()
    {
        // Missing config makes Initialize fail with no templates loaded.
        CDArray SOTeArray = G.ConfigMgr.GetCDArray(SceneObjectFactory.mKeyStr, "SceneObjectFactory");
        if (SOTeArray == null)
            return false;
        for (int i = 0; i < SOTeArray.GetNum(); i++)
        {
            CDTable SOTeTable = SOTeArray.GetTable(i);
            if (SOTeTable == null)
                continue;
            int id = (int)(SOTeTable.GetFloat("ID"));
            // Rows with ID 0 or an ID already loaded are skipped, so the first of duplicate rows
            // wins.
            if (id == 0 || mSOTemplates.ContainsKey(id))
                continue;
            SOTemplate newTemplate = new SOTemplate();
            newTemplate.mID = id;
            newTemplate.mType = (int)(SOTeTable.GetFloat("Type"));
            newTemplate.mName = SOTeTable.GetString("Name");
            newTemplate.mSource = SOTeTable.GetString("Source");
            newTemplate.mDuration = SOTeTable.GetFloat("Duration");
            newTemplate.mTriggerTimes = (int)(SOTeTable.GetFloat("TriggerTimes"));
            newTemplate.mTriggerTimesPerTarget = (int)(SOTeTable.GetFloat("TriggerTimesPerTarget"));
            newTemplate.mTriggerType = (int)(SOTeTable.GetFloat("TriggerType"));
            newTemplate.mTriggerEffectID = (int)(SOTeTable.GetFloat("TriggerEffectID"));
            newTemplate.mEffectParam = SOTeTable.GetFloat("EffectParam");
            // IsAimable and DestroyEffectWhenUnTrigger are true for any nonzero value,
            // NeedRemoteAsyn only for exactly 1. A value of 2 therefore gives true, true, false.
            newTemplate.mIsAimable = SOTeTable.GetFloat("IsAimable")==0?false:true;
            newTemplate.mDestroyEffectWhenUnTrigger = SOTeTable.GetFloat("DestroyEffectWhenUnTrigger") == 0 ? false : true;
            newTemplate.mNeedRemoteAsyn = SOTeTable.GetFloat("NeedRemoteAsyn") == 1f ? true : false;
            mSOTemplates.Add(newTemplate.mID, newTemplate);
        }

        return true;
    }
    public virtual void Terminate() { Reset(); }

    public virtual void Update(float deltaTime)
    {
        // Finished keys are collected and removed after the loop, since changing a Dictionary
        // during enumeration throws. An object that finishes inside its Tick is removed on the
        // next Update.
        List<int> delList = new List<int>();
        SceneObject so;
        Dictionary<int, SceneObject>.Enumerator it = mSOs.GetEnumerator();
        while (it.MoveNext())
        {
            so = it.Current.Value;
            if (so.IsFinished())
            {
                delList.Add(it.Current.Key);
            }
            else
            {
                so.Tick(deltaTime);
            }

        }
        for (int i = delList.Count - 1; i >= 0; i--)
        {
            mSOs[delList[i]].Terminate();
            mSOs.Remove(delList[i]);
        }
    }

    public virtual int CreateSceneObject(SODesc desc)
    {
        if (!mSOTemplates.ContainsKey(desc.mTemplateID))
            return 0;

        // The ID is the next counter value, but the counter advances only on success. With counter
        // 4 the object gets 5, and a failed Initialize leaves 4, so the next attempt reuses 5.
        // Zero means failure, since IDs start at 1.
        int tmpCounter = mSOCounter + 1;
        SceneObject so = CreateSO(mSOTemplates[desc.mTemplateID].mType, tmpCounter);
        if (so == null)
            return 0;
        else if(!so.Initialize(desc))
        {
            // Terminate destroys any actor that Initialize loaded before failing.
            so.Terminate();
            so = null;
            return 0;
        }
        mSOs.Add(++mSOCounter, so);
        return mSOCounter;

    }
    protected virtual SceneObject CreateSO(int oType, int id)
    {
        // Any other type value yields null, which CreateSceneObject reports as 0.
        switch ((SceneObjectType)oType)
            {
            case SceneObjectType.SOT_PropGiver:
                return new SOPropGiver(id);

            case SceneObjectType.SOT_PropEffector:
                return new SOPropEffector(id);

            case SceneObjectType.SOT_TaskEffector:
                return new SOTaskEffector(id);

            case SceneObjectType.SOT_ZoneEffector:
                return new SOZoneEffector(id);
            }
        return null;
    }
    public virtual void DestroySceneObject(int id)
    {
        if (!mSOs.ContainsKey(id))
            return;
        mSOs[id].Terminate();
        mSOs.Remove(id);
    }
    public virtual SceneObject GetSceneObject(int id)
    {
        // Unknown IDs give null.
        return mSOs.ContainsKey(id) ? mSOs[id] : null;
    }

    public virtual SOTemplate GetTemplate(int id)
    {
        return mSOTemplates.ContainsKey(id) ? mSOTemplates[id] : null;
    }

    public virtual List<SceneObject> GetAllSOList()
    {
        // Returns a new list, so destroying objects while walking it doesn't disturb the loop.
        List<SceneObject> soList = new List<SceneObject>();
        Dictionary<int, SceneObject>.Enumerator iterator = mSOs.GetEnumerator();
        while (iterator.MoveNext())
        {
            SceneObject so = iterator.Current.Value;
            soList.Add(so);
        }
        return soList;
    }

    public virtual void RegisterTriggerNotify(ISceneObjectTriggerNotify sceneObjTriggerNotify)
    {
        // Duplicate registrations are ignored, so each listener is notified once per trigger.
        for(int i = 0; i < mNotifyTriggerList.Count; ++i)
			if(mNotifyTriggerList[i] == sceneObjTriggerNotify)
				return;
		mNotifyTriggerList.Add(sceneObjTriggerNotify);
    }

    public virtual void UnRegisterTriggerNotify(ISceneObjectTriggerNotify sceneObjTriggerNotify)
    {
        // Registration prevents duplicates, so this removes the only entry; unknown listeners are
        // ignored.
        mNotifyTriggerList.Remove(sceneObjTriggerNotify);
    }

    public virtual void NotifySceneObjectTrigger(SceneObject sceneObj)
    {
        for (int i = 0; i < mNotifyTriggerList.Count; ++i)
            mNotifyTriggerList[i].NotifyTrigger(sceneObj);
    }

    public virtual void Main(){}
}
