/*
 * A lazily created singleton that tracks the current tutorial step and notifies registered
 * ITutorial listeners when the step advances or repeats. Removals requested during notification
 * are queued and applied once the loop ends, so the list is not altered while it is being
 * iterated. It also caches the mask page fetched from G.UiMgr, which can be cleared and fetched
 * again.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/**
* @brief New手引导遮罩类
**/
[System.Serializable]
public class TutorialMaskManager : System.Object
{
	/**
	* 实例
	*/
	private static TutorialMaskManager mInstance = null;

	/**
	* 遮罩界面
	*/
	private UipTutorialMask mUipTutorialMask = null;

	/**
	* 通知对象列表
	*/
	private List<ITutorial> mNotifyList;

	/**
	* 延时删除列表
	*/
	private List<ITutorial> mPendingDelList;
	/**
	* 遍历过程中，不能删除集合中的对象，
	* 设置该锁，为真时遍历完再删除。
	*/
	private bool mLockNotify = false;

	/**
	* 标识是否通过新手教程
	*/
	private bool mIsFinishedTutorial = false;

	private int mCurrStep = 0;
	
	/**
	* 实例化
	*/
	public static TutorialMaskManager Instance()
	{
		// On the first call the mask page is fetched from G.UiMgr, so the UI manager must be ready
		// by then.
		if(mInstance == null)
		{
			mInstance = new TutorialMaskManager();
			mInstance.mUipTutorialMask = (UipTutorialMask)G.UiMgr.GetUiPage(typeof(UipTutorialMask));
		}
		
		return mInstance;
	}
	
	public TutorialMaskManager()
	{
		mNotifyList = new List<ITutorial>();
		mPendingDelList = new List<ITutorial>();
	}
	
	/**
	* 设计通知
	*/
	public virtual void RegisterNotify(ITutorial notify)
	{
		if (!mNotifyList.Contains(notify))
			mNotifyList.Add(notify);
	}
	
	/**
	* 删除通知
	*/
	public virtual void UnRegisterNotify(ITutorial notify)
	{
		if (!mLockNotify)
		{
			if (mNotifyList.Contains(notify))
				mNotifyList.Remove(notify);
		}
		else
		{
			if (!mPendingDelList.Contains(notify))
				mPendingDelList.Add(notify);
		}
	}

	/**
	* 获取当前步骤
	*/
	public virtual int GetCurrStep()
	{
		return mCurrStep;
	}

	/**
	* 通知到下一步
	*/
	public virtual void GoOnTutorial(int step)
	{
		// Lower steps are ignored, while an equal step notifies again. For example, at step 3,
		// GoOnTutorial(2) does nothing and GoOnTutorial(3) re-sends 3.
		if (step >= mCurrStep)
		{
			mCurrStep = step;
			BeginNotify();
			// Count is re-read on each pass, so a listener registered during this loop is also
			// called for this step.
			for (int i = 0; i < mNotifyList.Count; ++ i)
				mNotifyList[i].OnTutorialAction(step);
			EndNotify();
		}
	}
	
	/**
	* 开始通知
	*/
	private void BeginNotify()
	{
		mLockNotify = true;
	}
	
	/**
	* 通知结束
	*/
	private void EndNotify()
	{
		mLockNotify = false;
		if (mPendingDelList.Count > 0)
		{
			for (int i = 0; i < mPendingDelList.Count; ++ i)
			{
				if (mNotifyList.Contains(mPendingDelList[i]))
					mNotifyList.Remove(mPendingDelList[i]);
			}
			mPendingDelList.Clear();
		}
	}

	/**
	* 设置是否已经通过新手教程
	*/
	public virtual void SetIsFinishedTutorial(bool isFinished)
	{
		mIsFinishedTutorial = isFinished;
	}

	/**
	* 判断是否已经通过新手教程
	*/
	public  virtual bool IsFinishedTutorial()
	{
		return mIsFinishedTutorial;
	}

	/**
	* 获取遮罩界面
	*/
	public virtual UipTutorialMask GetUipTutorialMask()
	{
		return mUipTutorialMask;
	}

	/**
	* 清空缓存，初次创建的对象在IOS平台上多一个引用计数
	*/
	public virtual void ClearTutorialMask()
	{
		mUipTutorialMask = null;
	}

	public virtual void RenewTutorialMask()
	{
		mUipTutorialMask = (UipTutorialMask)G.UiMgr.GetUiPage(typeof(UipTutorialMask));
	}

	public virtual void Main()
	{}
}
