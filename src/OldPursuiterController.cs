/*
 * Drives a pursuer craft that chases one target player along the checkpoint graph. Each motion
 * think clears the keys and measures the gap to the target. Only when either craft's current
 * checkpoint changes does it run an A*-style search over checkpoint children, which fills
 * mTargetCheckPoints with the checkpoints between the two. A short path switches to Pursuit, which
 * steers straight at the target, and a long one stays Normal. A gap above mResetLimit moves the
 * pursuer to a checkpoint location near the target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PathPoint
{
    public Int32 mID;
    public Int32 mParentID;
    public Single mG;
    public Single mH;

    public PathPoint()
    {
        mParentID = -1;
    }
}

[Serializable]
public class OldPursuiterController : AiController
{
    [Serializable]
    public enum StatusType
    {
        Normal,
        Pursuit
    }

    public Single mResetLimit;
    public Single mResetDistance;
    /// <summary>
    /// Pursuit is chosen when the path has at most this many intermediate checkpoints.
    /// </summary>
    public Int32 mStatusShiftCPCount;
    protected UInt32 mTargetID;
    /// <summary>
    /// Intermediate checkpoint IDs from this craft's checkpoint to the target's, in travel order,
    /// excluding both ends.
    /// </summary>
    protected List<Int32> mTargetCheckPoints;
    /// <summary>
    /// Checkpoint IDs stored when a change was last seen; the path is rebuilt only when one of them
    /// differs.
    /// </summary>
    protected Int32 mPrevTargetCheckPoint;
    protected Int32 mPrevThisCheckPoint;
    public Single mAcclerateLimit;
    /// <summary>
    /// Gap to the target: measured along the path when one exists, otherwise as a straight line.
    /// </summary>
    protected Single mCurrentDistance;
    protected Int32 mStatus;

    public OldPursuiterController(CraftBase craft)
        : base(craft)
    {
        mResetLimit = 150.0f;
        mResetDistance = 30.0f;
        mStatusShiftCPCount = 2;
        mTargetCheckPoints = new List<Int32>();
        mAcclerateLimit = 40.0f;
        mThinkPeriodMotion = 0.1f;
        mThinkPeriodProp = 13.0f;
        mThinkPeriodAim = 3.0f;
        mEndlessProp = true;
        mEndlessPropTplID = 1;
    }

    public override void SetTarget(UInt32 id)
    {
        mTargetID = id;
    }

    protected override void ThinkAboutMotion(Single deltaTime)
    {
        // Keys are cleared first, so only flags set by this frame's motion logic stay down.
        ResetMotionControl();
        CalculateRelativeData();
        if (mStatus == (Int32)StatusType.Normal)
            MotionNormal();
        else
            MotionPursue();
        // Runs after the mode logic, so a reset can happen in either status.
        MotionCommon();
    }

    protected override List<CheckPoint> GetTargetCheckPoints()
    {
        List<CheckPoint> list = new List<CheckPoint>();
        // Returns at most mAICPCount path checkpoints, as clones, skipping IDs that have no
        // checkpoint data.
        for (Int32 i = 0; i < mAICPCount; i++)
        {
            if (i >= mTargetCheckPoints.Count)
                break;
            CheckPoint cpData = G.AIMgr.GetCpData(mTargetCheckPoints[i]);
            if (cpData == null)
                continue;
            list.Add(cpData.Clone());
        }
        return list;
    }

    protected virtual void CalculateRelativeData()
    {
        Player player = G.PlayerMgr.GetPlayer((Int32)mTargetID);
        if (player == null)
        {
            mStatus = (Int32)StatusType.Normal;
            return;
        }
        // Distance is measured before the IDs and path below are updated, so on a frame where a
        // checkpoint changes it still uses the previous path.
        CalculateDistance();
        RaceInfo raceInfo = mCraftBase.GetPlayer().GetRaceInfo();
        Int32 cpid = player.GetRaceInfo().GetCurCheckPointID();
        Int32 cpid2 = raceInfo.GetCurCheckPointID();
        // Both checkpoints match the stored IDs, so the stored path and status stay.
        if (cpid == mPrevTargetCheckPoint && cpid2 == mPrevThisCheckPoint)
            return;
        mPrevTargetCheckPoint = cpid;
        mPrevThisCheckPoint = cpid2;
        FindPath();
        // Example: with mStatusShiftCPCount 2, a path of 0, 1 or 2 intermediate checkpoints gives
        // Pursuit, and 3 or more gives Normal.
        mStatus = (mTargetCheckPoints.Count <= mStatusShiftCPCount) ? (Int32)StatusType.Pursuit : (Int32)StatusType.Normal;
    }

    protected virtual void CalculateDistance()
    {
        Player player = G.PlayerMgr.GetPlayer((Int32)mTargetID);
        if (player == null)
            return;
        Player player2 = mCraftBase.GetPlayer();
        if (player2 == null)
            return;
        if (mTargetCheckPoints.Count <= 0)
        {
            mCurrentDistance = (player.GetPosition() - player2.GetPosition()).magnitude;
            return;
        }
        CheckPoint cpData = G.AIMgr.GetCpData(mPrevThisCheckPoint);
        if (cpData == null)
            return;
        CheckPoint cpData2 = G.AIMgr.GetCpData(mPrevTargetCheckPoint);
        if (cpData2 == null)
            return;
        // num sums the rest-distance steps along the chain, while num2 and num3 adjust for where
        // each craft sits relative to its own checkpoint.
        Single num = 0;
        Single num2 = 0;
        Single num3 = 0;
        Single num4 = cpData.mRestDistance;
        for (Int32 i = 0; i < mTargetCheckPoints.Count; i++)
        {
            CheckPoint cpData3 = G.AIMgr.GetCpData(mTargetCheckPoints[i]);
            if (cpData3 == null)
                continue;
            // Example: rest distances of 500 at this checkpoint, 450 and 400 on the path, and 380
            // at the target's give 50 + 50 + 20 = 120 once the final step is added after the loop.
            num += Mathf.Abs(num4 - cpData3.mRestDistance);
            num4 = cpData3.mRestDistance;
            if (i == 0)
            {
                // If the first path checkpoint follows this craft's checkpoint, the craft's offset
                // from that checkpoint is subtracted; if it precedes it, the offset is added.
                if (cpData.IsNext(mTargetCheckPoints[i]))
                    num2 = -cpData.GetDistance(player2.GetPosition());
                else if (cpData.IsPrev(mTargetCheckPoints[i]))
                    num2 = cpData.GetDistance(player2.GetPosition());
            }
            if (i == mTargetCheckPoints.Count - 1)
            {
                // The same sign rule applies to the target at its checkpoint, judged against the
                // last path checkpoint.
                if (cpData2.IsNext(mTargetCheckPoints[i]))
                    num3 = -cpData2.GetDistance(player.GetPosition());
                else if (cpData2.IsPrev(mTargetCheckPoints[i]))
                    num3 = cpData2.GetDistance(player.GetPosition());
            }
        }
        num += Mathf.Abs(num4 - cpData2.mRestDistance);
        num += num2 + num3;
        mCurrentDistance = num;
    }

    protected virtual Single GetSqrDistance(Int32 s, Int32 t)
    {
        CheckPoint cpData = G.AIMgr.GetCpData(s);
        if (cpData == null)
            return 0f;
        CheckPoint cpData2 = G.AIMgr.GetCpData(t);
        if (cpData2 == null)
            return 0f;
        // This is a squared distance, so the path cost sums the square of each hop. Missing data
        // for either ID counts as zero.
        return (cpData2.mPoint - cpData.mPoint).sqrMagnitude;
    }

    protected virtual Int32 GetMinPointId(Dictionary<Int32, PathPoint> list)
    {
        // Picks the open node with the lowest mG + mH. Ties keep the first node met, and 0 is
        // returned if every sum is at least 100000000.
        Single num = 100000000f;
        Int32 result = 0;
        foreach (KeyValuePair<Int32, PathPoint> current in list)
        {
            Single num2 = current.Value.mG + current.Value.mH;
            if (num2 < num)
            {
                num = num2;
                result = current.Key;
            }
        }
        return result;
    }

    protected virtual List<Int32> GetChildren(Int32 id)
    {
        CheckPoint cpData = G.AIMgr.GetCpData(id);
        if (cpData == null)
            return null;
        return cpData.GetChildren();
    }

    protected virtual Boolean IsIncluded(Dictionary<Int32, PathPoint> list, Int32 id)
    {
        return list.ContainsKey(id);
    }

    protected virtual void ExtractPath(Int32 startPointId, Int32 endPointId, Int32 currentPointId, Dictionary<Int32, PathPoint> closeList, Dictionary<Int32, PathPoint> openList)
    {
        // Walks parent links from currentPointId back toward the start, appending each parent
        // except the start and the end, so the list is built goal-first. It stops at the start or
        // at a negative id.
        if (currentPointId < 0 || currentPointId == startPointId)
            return;
        Int32 num;
        // The goal is still in the open list when it is reached, while every parent was expanded
        // and so sits in the closed list.
        if (openList.ContainsKey(currentPointId))
        {
            num = openList[currentPointId].mParentID;
            if (num != endPointId && num != startPointId)
            {
                mTargetCheckPoints.Add(num);
                ExtractPath(startPointId, endPointId, num, closeList, openList);
            }
        }
        else if (closeList.ContainsKey(currentPointId))
        {
            num = closeList[currentPointId].mParentID;
            if (num != endPointId && num != startPointId)
            {
                mTargetCheckPoints.Add(num);
                ExtractPath(startPointId, endPointId, num, closeList, openList);
            }
        }
    }

    protected virtual Boolean FindPath()
    {
        // The search starts at this craft's checkpoint with the target's checkpoint as the goal;
        // dictionary is the open list and dictionary2 the closed list.
        mTargetCheckPoints.Clear();
        Dictionary<Int32, PathPoint> dictionary = new Dictionary<Int32, PathPoint>();
        Dictionary<Int32, PathPoint> dictionary2 = new Dictionary<Int32, PathPoint>();
        PathPoint pathPoint = new PathPoint();
        pathPoint.mID = mPrevThisCheckPoint;
        PathPoint pathPoint2 = new PathPoint();
        pathPoint2.mID = mPrevTargetCheckPoint;
        pathPoint.mG = 0;
        pathPoint.mH = GetSqrDistance(pathPoint.mID, pathPoint2.mID);
        dictionary.Add(pathPoint.mID, pathPoint);
        while (dictionary.Count > 0)
        {
            Int32 minPointId = GetMinPointId(dictionary);
            // Reversing turns the goal-first walk into travel order. If the start equals the goal,
            // the list stays empty.
            if (minPointId == pathPoint2.mID)
            {
                ExtractPath(pathPoint.mID, pathPoint2.mID, pathPoint2.mID, dictionary2, dictionary);
                mTargetCheckPoints.Reverse();
                return true;
            }
            PathPoint pathPoint3 = dictionary[minPointId];
            dictionary.Remove(minPointId);
            dictionary2.Add(minPointId, pathPoint3);
            List<Int32> children = GetChildren(minPointId);
            if (children != null)
            {
                for (Int32 i = 0; i < children.Count; i++)
                {
                    Int32 num = children[i];
                    if (IsIncluded(dictionary2, num))
                        continue;
                    if (!IsIncluded(dictionary, num))
                    {
                        PathPoint pathPoint4 = new PathPoint();
                        pathPoint4.mID = num;
                        pathPoint4.mParentID = pathPoint3.mID;
                        pathPoint4.mG = pathPoint3.mG + GetSqrDistance(num, pathPoint3.mID);
                        pathPoint4.mH = GetSqrDistance(num, pathPoint2.mID);
                        dictionary.Add(num, pathPoint4);
                    }
                    else
                    {
                        // An open node takes a new parent only when the route through the current
                        // node is cheaper.
                        Single num2 = pathPoint3.mG + GetSqrDistance(num, pathPoint3.mID);
                        if (num2 < dictionary[num].mG)
                        {
                            dictionary[num].mParentID = pathPoint3.mID;
                            dictionary[num].mG = num2;
                        }
                    }
                }
            }
        }
        // The open list ran out before reaching the goal, so mTargetCheckPoints stays empty.
        return false;
    }

    protected virtual void MotionCommon()
    {
        if (mCurrentDistance > mResetLimit)
            ResetToTarget();
    }

    protected virtual void ResetToTarget()
    {
        Player player = G.PlayerMgr.GetPlayer((Int32)mTargetID);
        if (player == null)
            return;
        Player player2 = mCraftBase.GetPlayer();
        if (player2 == null)
            return;
        // Both the location and its checkpoint ID are taken from the target with -30 passed, and
        // the pursuer is reset there.
        Vector3 cPLocation = player.GetCPLocation(-30f, false);
        Int32 cPID = player.GetCPID(-30f, false);
        G.RaceHandlerMgr.ResetPlayer(player2, cPLocation, cPID);
    }

    protected virtual void MotionPursue()
    {
        // Holds accelerate when the pursuer is farther than mAcclerateLimit, even if steering is
        // skipped below because a player is missing.
        if (mCurrentDistance > mAcclerateLimit)
            mIsUpKeyDown = true;
        Player player = G.PlayerMgr.GetPlayer((Int32)mTargetID);
        if (player == null)
            return;
        Player player2 = mCraftBase.GetPlayer();
        if (player2 == null)
            return;
        Vector3 position = player.GetPosition();
        Vector3 position2 = player2.GetPosition();
        Vector3 vector = position - position2;
        vector.Normalize();
        Vector3 right = player2.GetRight();
        // This is the dot product of the pursuer's right vector with the unit direction to the
        // target, so a positive value means the target is to the right. Example: a target dead
        // ahead gives about 0, which is under 0.01, so neither steering key is pressed.
        Single num = Vector3.Dot(right, vector);
        if (Mathf.Abs(num) > 0.01f)
        {
            if (num > 0)
                mIsRightKeyDown = true;
            else
                mIsLeftKeyDown = true;
        }
    }
}
