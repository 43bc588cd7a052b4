/*
 * Plays a camera sequence built from an McCfg: Initialize turns each key table into an McKey, and
 * Tick runs on a timeline measured by mEscapedTime. Each tick first activates keys whose start
 * time falls inside the coming step, then ticks every activated key, then advances the clock and
 * checks the overall duration. Activated keys stay in mActivatedKeys after finishing; McKey.Tick
 * ignores them, and Terminate deactivates only the unfinished ones.
 */
using System.Collections.Generic;

[System.Serializable]
public class McDirector
{
    protected int mTemplateID;
    protected float mDuration; //整体持续时间
    protected float mEscapedTime; //已经度过了
    protected bool mIsFinished;

    protected List<McKey> mKeys;
    protected List<McKey> mActivatedKeys;

    //================================================================================
    // 构造函数，初始化函数
    //================================================================================
    public McDirector()
    {
        mTemplateID = -1;
        mKeys = new List<McKey>();
        mActivatedKeys = new List<McKey>();
    }

    /// <summary>
    /// Key tables whose "Type" McKey.Create does not recognise, or whose Initialize returns false,
    /// are skipped. A missing "Keys" array gives a director with no keys, and the method returns
    /// true in every case.
    /// </summary>
    public virtual bool Initialize(McCfg cfg)
    {
        PDTable ptable = cfg.GetParam();
        mTemplateID = ptable.GetInt("ID");
        mDuration = ptable.GetFloat("Duration");

        PDArray keyArray = ptable.GetArray("Keys");
        for (int i = 0; keyArray != null && i < keyArray.GetCount(); ++i)
        {
            PDTable mcKeyTable = keyArray.GetTable(i);
            if (mcKeyTable != null)
            {
                int type = mcKeyTable.GetInt("Type");
                McKey mcKey = McKey.Create(type);
                if (mcKey != null)
                {
                    if (!mcKey.Initialize(mcKeyTable))
                        continue;
                    mKeys.Add(mcKey);
                }
            }
        }
        return true;
    }

    //================================================================================
    // 状态信息，杂项处理等
    //================================================================================
    public virtual bool IsFinished()
    {
        return mIsFinished;
    }

    public virtual float GetDuration()
    {
        return mDuration;
    }

    //================================================================================
    // 销毁，终结函数
    //================================================================================
    public virtual void Terminate()
    {
		for( int i=0;i<mActivatedKeys.Count;i++)
		{
			McKey key = mActivatedKeys[i];
			if(key!=null&&!key.IsFinished())
				key.Deactivate();
		}
        mActivatedKeys.Clear();
        mKeys.Clear();
    }

    //================================================================================
    // 每帧运行函数
    //================================================================================
    public virtual void Tick(float deltaTime)
    {
        if (mIsFinished)
            return;

        CheckKeyStatus(deltaTime);

        for (int i = 0; i < mActivatedKeys.Count; ++i)
            mActivatedKeys[i].Tick(CaclDeltaTime(deltaTime, mActivatedKeys[i]));

        // The clock must advance last, because CanActiveKey and CaclDeltaTime both compare start
        // times against the time before this step.
        CheckFinished(deltaTime);
    }

    //================================================================================
    // 内部函数
    //================================================================================
    protected virtual void CheckKeyStatus(float deltaTime)
    {
        McKey key = null;
        for (int i = 0; i < mKeys.Count; ++i)
        {
            key = mKeys[i];

            if (key.IsFinished())
                continue;
            if (CanActiveKey(deltaTime, key))
                mActivatedKeys.Add(key);
        }
    }

    /// <summary>
    /// A key activates when mEscapedTime &lt;= start &lt; mEscapedTime + deltaTime. While the clock
    /// moves forward, each start time matches exactly one step. No step matches when deltaTime is
    /// 0, and a start time below 0 is never reached.
    /// </summary>
    protected virtual bool CanActiveKey(float deltaTime, McKey key)
    {
        float startTime = key.GetStartTime();
        if ((mEscapedTime > startTime) || (mEscapedTime + deltaTime <= startTime))
            return false;

        return true;
    }

    /// <summary>
    /// On its activation step a key receives only the part of the step after its start time. For
    /// example, clock 0.9, delta 0.2 and start 1.0 give 0.1. On every other step the key gets the
    /// full delta.
    /// </summary>
    protected virtual float CaclDeltaTime(float deltaTime, McKey key)
    {
        float startTime = key.GetStartTime();
        if ((mEscapedTime > startTime) || (mEscapedTime + deltaTime <= startTime))
            return deltaTime;

        return mEscapedTime + deltaTime - startTime;
    }

    protected virtual void CheckFinished(float deltaTime)
    {
        mEscapedTime += deltaTime;
        // A duration of 0 or below never finishes the director by itself.
        if ((mDuration > 0.0f) && (mEscapedTime >= mDuration))
            mIsFinished = true;
    }

    public virtual void Main() {}
}
