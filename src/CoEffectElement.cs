/*
 * Base for timed effect parts owned by a CoEffect. Initialize reads the shared ID, actor, timing
 * and invincibility flags, then hands the same table to InternalInitialize, which derived types
 * override. Tick runs the life cycle: on its first call it checks CheckActivitable and calls
 * Activate, then each call runs InternalUpdate and CheckFinished, calling Deactivate on the tick
 * the element finishes. A negative duration means the element never finishes by time.
 */
using System;
using UnityEngine;





[Serializable()]
public class CoEffectElement
{
    protected CoEffect mOwner;
    protected int mID;
    protected int mEffectActorID;

    // in seconds.
    public float mStartTime;
    protected float mDuration;
    protected float mEscapedTime;
    
    protected bool mIsStarted;
    protected bool mIsFinished;
    protected bool mIsKeyEffect;
    protected bool mIsAcceptExtra;
    protected bool mIsKeyEffectOfTarget;//对目标操作
    protected bool mValidWhenInvincible;
    protected int mInvincibleActorID;
    
    public CoEffectElement( CoEffect owner )
    {
        mOwner = owner;
    }

    public virtual bool Initialize( CDTable cfg, CoEffectDesc desc )
    {
        if( null == cfg ) return false;
        
        mID = (int)cfg.GetFloat("ID");
        mEffectActorID = (int)cfg.GetFloat("ActorID");

        // With a negative owner duration these values are seconds; otherwise they are fractions of
        // it, e.g. owner 4 s, StartTime 0.25 and Duration 0.5 give start 1 s and duration 2 s.
        if( mOwner.GetDuration() < 0 )
        {
            mStartTime = cfg.GetFloat("StartTime");
            mDuration = cfg.GetFloat("Duration");
        }
        else
        {
            mStartTime = cfg.GetFloat("StartTime") * mOwner.GetDuration();
            mDuration = cfg.GetFloat("Duration") * mOwner.GetDuration();
        }

        mIsKeyEffect = (cfg.GetFloat("IsKeyEffect") == 0) ? false : true;
        mIsAcceptExtra = (cfg.GetFloat("mIsAcceptExtra") == 0) ? false : true;
        mIsKeyEffectOfTarget = (cfg.GetFloat("IsKeyEffectOfTarget") == 0) ? false : true;
        mValidWhenInvincible = (cfg.GetFloat("ValidWhenInvincible") == 0) ? false : true;
        mInvincibleActorID = (int)cfg.GetFloat("InvincibleActorID");
        float earlyDuration = mDuration + mOwner.GetExtraPartDuration();
        earlyDuration = earlyDuration >= 0 ? earlyDuration : 0;
        // Only a non-negative duration with the accept-extra flag gets the owner's extra time,
        // floored at 0: duration 2 with extra -3 becomes 0.
        mDuration = ( ( mDuration >= 0 ) ? ( !mIsAcceptExtra ? mDuration : earlyDuration ) : mDuration );

        return InternalInitialize( cfg, desc );
    }

    public virtual float GetFinishTime()
    {
        // A negative duration is passed through as the endless marker instead of an end time.
        return mDuration >= 0 ? mStartTime + mDuration : mDuration;
    }
    
    public virtual bool IsFinished()
    {
        return mIsFinished;
    }
    
    public virtual bool CheckActivitable()
    {
        // With mValidWhenInvincible set, only the mInvincibleActorID actor's invincibility blocks
        // activation; otherwise a key effect is blocked by an invincible effect actor and a target
        // key effect by an invincible target, which cannot happen in this base class because
        // GetTargetEffectActor returns null.
        return ( mValidWhenInvincible ? !IsActorInvincible( mOwner.GetID() ) :
                 ( (mIsKeyEffect && IsEffectActorInvincible( mOwner.GetID() ))
                 || ( mIsKeyEffectOfTarget && IsTargetEffectActorInvincible( mOwner.GetID() ) ) )
                 ? false : true );
    }

    protected virtual bool IsActorInvincible( int id )
    {
        CoEffectActor actor = GetActor( mInvincibleActorID );
        return null != actor ? (null != actor.GetPlayer() ? actor.GetPlayer().IsInvincibleToProp() : false) : false;
    }
    
    protected virtual bool IsEffectActorInvincible( int id )
    {
        CoEffectActor actor = GetEffectActor();
        return null != actor ? (null != actor.GetPlayer() ? actor.GetPlayer().IsInvincibleToProp() : false) : false;
    }
    
    protected virtual bool IsTargetEffectActorInvincible( int id )
    {
        CoEffectActor actor = GetTargetEffectActor();
        return null != actor ? (null != actor.GetPlayer() ? actor.GetPlayer().IsInvincibleToProp() : false) : false;
    }
    
    public virtual CoEffectActor GetEffectActor()
    {
        return GetActor( mEffectActorID );
    }
    
    public virtual CoEffectActor GetTargetEffectActor()
    {
        return null;
    }
    
    public virtual void Tick( float deltaTime )
    {
        if( mIsFinished )
            return;
        if( !mIsStarted )
        {
            // An element that fails the check is marked started and finished without Activate or
            // Deactivate running.
            if( !CheckActivitable() )
            {
                mIsFinished = true;
                mIsStarted = true;
                return;
            }
            Activate();
            mIsStarted = true;
        }
        InternalUpdate( deltaTime );
        CheckFinished( deltaTime );
        // Deactivate runs in the same tick as the last update, and Tick calls it only once since
        // later ticks return at the top.
        if( mIsFinished )
            Deactivate();
    }
    
    public virtual bool InternalInitialize( CDTable cfg, CoEffectDesc desc )
    {
        // Returning false here makes Initialize fail unless a derived type overrides it.
        return false;
    }
    
    public virtual void InternalUpdate( float deltaTime )
    {
    }
    
    public virtual void Activate()
    {
    }
    
    public virtual void Deactivate()
    {
    }
    
    public virtual int GetOutPutInt( string key ) { return 0; }
    public virtual uint GetOutPutUInt( string key ) { return 0; }

    protected virtual bool CheckFinished( float deltaTime )
    {
        mEscapedTime += deltaTime;
        // E.g. duration 2 with ticks of 0.5 s finishes on the fourth tick.
        if( mDuration >= 0 && mEscapedTime >= mDuration )
            mIsFinished = true;
        return mIsFinished;
    }
    
    protected virtual CoEffectActor GetActor( int id )
    {
        return mOwner != null ? mOwner.GetActor( id ) : null;
    }

    public virtual void Main()
    {
    }
}
