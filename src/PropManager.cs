/*
 * Loads prop templates from config, creates Prop instances from descriptors, updates every live
 * prop each frame and destroys props on request. Templates are keyed by their config ID. Props are
 * keyed by an instance ID from mPropCounter, which counts up from 1 after each Reset.
 */
using System.Collections.Generic;
using Boo.Lang.Runtime;
using CGameEncode;

[System.Serializable]
public class PropManager
{
	protected	Dictionary<int, PropTemplate> mPropTemplates;	/// Áî®Âà∞‰ªÄ‰πàÈÅìÂÖ∑ÔºåÂèØ‰ª•‰ªémTemplates‰∏≠ÂèñÂá∫
	protected	Dictionary<uint, Prop> mProps;				/// Â≠òÊîæÂ§Ñ‰∫éÊøÄÊ¥ªÁä∂ÊÄÅÁöÑÈÅìÂÖ∑ÔºåÊçÆ‰∏≠ÂÖ∑ÊúâCreateFuncÁªô‰∫àÁöÑÊòØPropÂÆû‰æãÁöÑID
	protected	uint mPropCounter;

	public PropManager()
	{
		mPropTemplates = new Dictionary<int,PropTemplate>();
	    mProps = new Dictionary<uint, Prop>();
	}

	/// <summary>
	/// Only calls Initialize.
	/// </summary>
	public virtual void PropMgr()
	{
		Initialize();
	}
		
	/// <summary>
	/// Terminates every live prop before clearing them, and resets the counter so the next prop
	/// gets ID 1. Templates are kept.
	/// </summary>
	public virtual void Reset()
	{
		Dictionary<uint, Prop>.Enumerator iter = mProps.GetEnumerator();
		while( iter.MoveNext() )
		{
			iter.Current.Value.Terminate();
		}
		mProps.Clear();
		mPropCounter = 0;
	}

	/// create [PropTemplate] for each prop
	public virtual bool Initialize()
	{
		/// Â∞ÜPropConfig‰∏≠ÁöÑÊ®°Êùø‰∏ÄÊ¨°ÊÄßÂàõÂª∫Âá∫Êù•Ôºå‰ª•Á®çÂêéÂÜÖÂ≠òÊç¢Âèñ‰∏äÈù¢Ê≤°ÊúâÂÜÖÂ≠òÁ©∫Èó¥ÈóÆÈ¢ò
		CDArray cdarray = G.ConfigMgr.GetCDArray( PropFactory.mKeyStr, "PropFactory" );
		if(RuntimeServices.EqualityOperator(cdarray, null))
		{
			return false;
		}
		for(int i=0; i<cdarray.GetNum(); ++i)
		{
			CDTable table = cdarray.GetTable(i);
			if(RuntimeServices.EqualityOperator(table, null))
			{
				continue;
			}
			
			int id = (int)table.GetFloat( "ID" );
			if(id==0)
			{
				continue;
			}
			if(mPropTemplates.ContainsKey(id))
			{
				continue;
			}
			
			PropTemplate temp = new PropTemplate();
			temp.mID = id;
			temp.mName = table.GetString("Name");
			temp.mIcon = table.GetString("Icon");
			temp.mMutexType = (int)table.GetFloat( "MutexType" );
			temp.mMutexPriority = (int)table.GetFloat( "MutexPriority" );
			temp.mForbidTriggerCondition = (int)table.GetFloat( "ForbidTriggerCondition" );
			temp.mForceStopCondition = (int)table.GetFloat( "ForceStopCondition" );
			temp.mPipelineType = (int)table.GetFloat( "PipelineType" );
			temp.mAimEffectTemplateID = (int)table.GetFloat( "AimEffectID" );
			temp.mAbleRange = table.GetFloat( "AbleRange" );
			temp.mAIMissChance = table.GetFloat( "AIMissChance" );
			temp.mProcessEffectTemplateID = (int)table.GetFloat( "ProcessEffectID" );
			temp.mEffectParamInt0 = (int)table.GetFloat( "EffectParamInt0" );
			temp.mEffectParamFloat0 = table.GetFloat( "EffectParamFloat0" );
			temp.mTriggerFrequence = table.GetFloat( "TriggerFrequence" );
			temp.mTriggerSubPropID = (int)table.GetFloat( "TriggerSubPropID" );
			
			mPropTemplates.Add(temp.mID, temp);
		}
		return true;
	}
	
	public virtual bool Terminate()
	{
		Reset();
		return true;
	}

	
	public virtual void Update(float deltaTime)
	{
		Dictionary<uint, Prop>.Enumerator iter = mProps.GetEnumerator();
		while(iter.MoveNext())
		{
			iter.Current.Value.Update(deltaTime);
		}
	}
		
	/// <summary>
	/// Returns null for an unknown template. The counter is pre-incremented, so the same value
	/// serves as both the prop's ID and its dictionary key. The result of Initialize is ignored.
	/// </summary>
	public virtual Prop CreateProp(PropDesc desc)
	{
		if(!mPropTemplates.ContainsKey(desc.mTemplateID))
		{
			return null;
		}
		PropTemplate temp = mPropTemplates[desc.mTemplateID];

		Prop prop = new Prop( ++mPropCounter );
		prop.Initialize(desc, temp);
		mProps.Add(mPropCounter, prop);

		return prop;
	}
	
	/// <summary>
	/// Ignores null or props that are not registered; Terminate runs before the entry is removed.
	/// </summary>
	public virtual void DestroyProp(Prop prop)
	{
		if(RuntimeServices.EqualityOperator(prop, null))
		{
			return;
		}
		if(!mProps.ContainsKey(prop.GetID()))
		{
			return;
		}
		mProps[prop.GetID()].Terminate();
		mProps.Remove(prop.GetID());
	}
	
	/// <summary>
	/// Returns null for an unknown ID.
	/// </summary>
	public virtual PropTemplate GetPropTemplate(int id)
	{
		return mPropTemplates.ContainsKey(id) ? mPropTemplates[id] : null;
	}
	
	public virtual void Main()
	{}

}
