/*
 * Base class for one timed camera key. Tick activates the key on its first call, then runs the
 * subclass update, advances the key's own clock and deactivates the key on the tick that reaches
 * the duration. Subclasses override InternalInit, Activate, InternalUpdate and Deactivate. Create
 * maps a numeric type to a subclass and returns null for any other type.
 */
using System;


[Serializable]
public class McKey 
{
    protected McKeyType mMcType;

    protected float mStartTime;
    protected float mDuration;

    protected float mEscapedTime;
    protected bool mIsStarted;
    protected bool mIsFinished;

    //==============================
    // 构造函数，初始化函数
    //==============================
    public McKey() { mMcType = McKeyType.Unknow; }

    /// <summary>
    /// StartTime and Duration are read before InternalInit, so subclasses can use them during their
    /// own setup.
    /// </summary>
    public virtual bool Initialize(PDTable cfg)
    {
        mStartTime = cfg.GetFloat("StartTime");
        mDuration = cfg.GetFloat("Duration");
        return InternalInit(cfg);
    }

    //==============================
    // 状态等信息，杂项处理等
    //==============================
    public virtual float GetStartTime()
    {
        return mStartTime;
    }

    public virtual bool IsFinished()
    {
        return mIsFinished;
    }

    //==============================
    // 每帧运行函数
    //==============================
    public virtual void Tick(float deltaTime)
    {
        if (mIsFinished)
            return;

        if (!mIsStarted)
        {
            Activate();
            mIsStarted = true;
        }

        InternalUpdate(deltaTime);
        CheckFinished(deltaTime);

        if (mIsFinished)
            Deactivate();
    }

    //==============================
    //  内部函数
    //==============================
    protected virtual bool CheckFinished(float deltaTime)
    {
        mEscapedTime += deltaTime;
        // A duration of 0 finishes on the first tick, and a negative duration never finishes
        // through this check.
        if (mDuration >= 0.0f)
        {
            if (mEscapedTime >= mDuration)
                mIsFinished = true;
        }

        return mIsFinished;
    }

    public virtual bool InternalInit(PDTable cfgTable) { return true; }
    public virtual void Activate() {}
    public virtual void Deactivate() {}
    public virtual void InternalUpdate(float deltaTime) {}

    public static McKey Create(int type)
    {
        McKeyType mcType = (McKeyType)type;
        switch (mcType)
        {
            case McKeyType.MovePos:       return new MCKMovePos();
            case McKeyType.PlayerLook:      return new MCKPlayerLook();
        }

        return null;
    }

    /// <summary>
    /// Virtual hooks for the camera and player lookups that the subclasses use.
    /// </summary>
    protected virtual UnityEngine.Camera GetCamera() { return UnityEngine.Camera.main; }
    protected virtual Player GetPlayer(int id) { return G.PlayerMgr.GetPlayer(id); }
	
	public virtual void Main() {}
}
