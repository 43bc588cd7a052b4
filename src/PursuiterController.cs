/*
 * Extends TraceAIController with prop use tied to one target player. When prop use is not
 * time-based, props are aimed and fired according to the distance to that player; otherwise the
 * work goes to PropByTime. mDistance, 70 by default, is the warning range and is also copied into
 * mFrontMaxDistance.
 */
using System;
using UnityEngine;

[Serializable]
public class PursuiterController : TraceAIController
{
    protected Single mDistance = 70f;
    protected Player mTargetPlayer;
    protected Boolean mPropByTime;

    public PursuiterController(CraftBase craft)
        : base(craft)
    {
    }

    public virtual void SetWarningDistance(Single distance)
    {
        mFrontMaxDistance = distance;
        mDistance = distance;
    }

    public virtual void SetTargetPlayer(Player player)
    {
        mTargetPlayer = player;
    }

    public virtual void IsPorpByTime(Boolean byTime)
    {
        mPropByTime = byTime;
    }

    protected override void PropNormal(Single deltaTime)
    {
        if (!mPropByTime)
        {
            PropByDistance(deltaTime);
            return;
        }
        PropByTime(deltaTime);
    }

    protected virtual void PropByDistance(Single deltaTime)
    {
        if (mCraftBase == null)
            return;
        Player player = mCraftBase.GetPlayer();
        if (player == null)
            return;
        if (mTargetPlayer == null)
            return;
        Prop aimingProp = player.GetAimingProp();
        CraftBase playerCraft = mTargetPlayer.GetPlayerCraft();
        if (playerCraft == null)
            return;
        Single num = Vector3.Distance(mCraftBase.GetPosition(), playerCraft.GetPosition());
        // While aiming, leaving the range within the aim period cancels the aim. Staying in range
        // past the period resets both timers and raises the ctrl-key-up trigger.
        if (aimingProp != null)
        {
            if (mEscapedTimeAim <= mThinkPeriodAim)
            {
                if (num >= mDistance)
                {
                    mEscapedTimeAim = 0f;
                    player.RemoveAimingProp();
                }
                else
                    mEscapedTimeAim += deltaTime;
            }
            else
            {
                mEscapedTimeAim = 0f;
                mEscapedTimeProp = 0f;
                mIsCtrlKeyUpTrigger = true;
            }
        }
        else if (mEscapedTimeProp > mThinkPeriodProp)
        {
            if (num < mDistance)
            {
                // When not aiming, once the prop period has passed and the target is in range, the
                // endless prop is used, with one stored first if none is held. The prop timer is
                // not reset here, only when an aim completes.
                if (mEndlessProp && player.GetStorePropCount(mEndlessPropTplID) <= 0)
                    player.AddStoreProp(mEndlessPropTplID, false);
                player.UseStoreProp(mEndlessPropTplID);
            }
        }
        else
        {
            mEscapedTimeProp += deltaTime;
        }
    }

}
