/*
 * Paces an AI craft against the host player by scaling the time step handed to the car AI rather
 * than by pressing keys. Normally the step is deltaTime times mBanlanceSpeedPercent. When the host
 * gets more than mBehindMinDistance ahead, an add-speed mode starts, which raises the step up to a
 * ceiling built from mBehindPercent and the host controller's balance percent. The mode lasts
 * mAddSpeedTime seconds after the host was last that far ahead.
 */
using System;
using UnityEngine;

[Serializable]
public class TraceAIController : AiController
{
    public Single mBanlanceSpeedPercent;
    protected Single mBehindMinDistance;
    protected Single mBehindMaxDistance;
    protected Single mFrontMinDistance;
    protected Single mFrontMaxDistance;
    protected Single mBehindPercent;
    protected Single mFrontPercent;
    protected Single mAddSpeedTime;
    protected Single mAddSpeedTimePass;
    protected Boolean mIsAddSpeedMode;

    public TraceAIController(CraftBase craft)
        : base(craft)
    {
        mBanlanceSpeedPercent = 3.5f;
        mBehindMinDistance = 15f;
        mBehindMaxDistance = 30f;
        mFrontMinDistance = 10f;
        mFrontMaxDistance = 50f;
        mBehindPercent = 1.2f;
        mFrontPercent = 0.8f;
        mAddSpeedTime = 2f;
        // A prop think period between 15 and 17 seconds, drawn separately for each controller.
        mThinkPeriodProp = (UnityEngine.Random.Range(3f, 5f) + 12f);
    }

    public virtual void SetBehindPercent(Single percent)
    {
        mBehindPercent = percent;
    }

    public virtual void SetMotionAI(Single banlanceSpeedPercent, Single behindMinDistance, Single behindMaxDistance, Single behindPercent, Single frontMinDistance, Single frontMaxDistance, Single frontPercent)
    {
        mBanlanceSpeedPercent = banlanceSpeedPercent;
        mBehindMinDistance = behindMinDistance;
        mBehindMaxDistance = behindMaxDistance;
        mFrontMinDistance = frontMinDistance;
        mFrontMaxDistance = frontMaxDistance;
        mBehindPercent = behindPercent;
        mFrontPercent = frontPercent;
    }

    public virtual void SetPropAI(Single thinkPeriodProp, Single thinkPeriodAim, Boolean endlessProp, Int32 endlessPropTplID)
    {

        mThinkPeriodProp = thinkPeriodProp;
        mThinkPeriodAim = thinkPeriodAim;
        mEndlessProp = endlessProp;
        mEndlessPropTplID = endlessPropTplID;
    }

    public override void InitTarget()
    {
    }

    protected override void ThinkAboutMotion(Single deltaTime)
    {
        mCraftBase.GetCarAi().DeltaTime = AdjustSpeed(deltaTime);
        if (!mIsAddSpeedMode)
            return;
        mAddSpeedTimePass += deltaTime;
        // The mode ends once more than mAddSpeedTime seconds pass without AdjustSpeed renewing it.
        if (mAddSpeedTimePass <= mAddSpeedTime)
            return;
        mAddSpeedTimePass = 0f;
        mIsAddSpeedMode = false;
    }

    protected virtual Single AdjustSpeed(Single deltaTime)
    {
        Player hostPlayer = G.PlayerMgr.GetHostPlayer();
        if (hostPlayer == null)
            return deltaTime * mBanlanceSpeedPercent;
        // The rest-distance gap is negative when the host has less distance left, meaning the host
        // is ahead.
        Single num = hostPlayer.GetRaceInfo().GetRestDistance() - mCraftBase.GetPlayer().GetRaceInfo().GetRestDistance();
        if (num < -mBehindMinDistance)
        {
            mIsAddSpeedMode = true;
            mAddSpeedTimePass = 0;
        }
        if (!mIsAddSpeedMode)
            return deltaTime * mBanlanceSpeedPercent;
        TraceHostPlayerController traceHostPlayerController = (TraceHostPlayerController)(hostPlayer.GetPlayerCraft().GetController());
        if (null == traceHostPlayerController)
            return 0;
        Single num3 = traceHostPlayerController.mBanlanceSpeedPercent;
        Single num4 = 1f;
        if (num3 < mBanlanceSpeedPercent)
            num4 *= mBehindPercent;
        else
            num4 = num3 / mBanlanceSpeedPercent * mBehindPercent;
        // Example: with both balance percents at 3.5 and mBehindPercent at 1.2, the ceiling is
        // 1.2. A gap of -30 gives 30 / 15 = 2, which is clamped to 1.2, so the step is deltaTime *
        // 4.2.
        return deltaTime * Mathf.Clamp(Mathf.Abs(num) / mBehindMinDistance, 1f, num4) * mBanlanceSpeedPercent;
    }

    public override CarController CopyToCarController()
    {
        // No key state is set, because this controller moves the craft only through the car AI's
        // DeltaTime.
        CarController carController = new CarController();
        return carController;
    }
}
