/*
 * Shows queued popup tips one at a time as effects. Add appends a template id. Update, run each
 * frame, waits while the current effect exists and is unfinished, then starts the oldest queued
 * tip by creating its effect. Clear, also run by OnDestroyScene, destroys the current effect and
 * empties the queue.
 */
using System.Collections.Generic;
using CGameEncode;

/// <summary>
/// 弹出提示管理器, 相同的弹出必须隔一定时间除法
/// </summary>
public class PopupTipsManager
{
	public PopupTipsManager()
	{
		mTipsList = new List<PopupTips>();
	}
	
	public void OnDestroyScene()
    {
    	Clear();
    }
    
    public void Clear()
	{
		if(mCurTip != null)
		{
			CoEffect effect = G.EffectMgr.GetCoEffect(mCurTip.GetInstId());
			if(effect != null) G.EffectMgr.DestroyCoEffect(mCurTip.GetInstId());
			mCurTip = null;
		}
		
		mTipsList.Clear();
	}
	
	public void Add(int id)
	{
		PopupTips tip = new PopupTips(id);
		mTipsList.Add(tip);
	}
	
	public void Update(float deltaTime)
	{
		if(mCurTip != null)
		{
			CoEffect effect = G.EffectMgr.GetCoEffect(mCurTip.GetInstId());
			// A missing effect counts as finished, so an effect destroyed elsewhere never blocks
			// the queue.
			if(effect == null || effect.IsFinished())
			{
				mCurTip = null;
				PopupNext();
			}
		}
		else
			PopupNext();
	}
	
	void PopupNext()
	{
		if(mTipsList.Count > 0)
		{
			PopupTips tip = mTipsList[0];
			mTipsList.RemoveAt(0);
			
			CoEffectDesc desc = new CoEffectDesc();
			desc.mTemplateID = tip.GetTempId();
			int effId = G.EffectMgr.CreateCoEffect(desc);
			
			tip.SetInstId(effId);
			mCurTip = tip;
		}
	}
	
	List<PopupTips> mTipsList;
	PopupTips mCurTip;
}
