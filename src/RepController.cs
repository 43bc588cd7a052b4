/*
 * Drives a craft from a stored replay: InitTarget starts and readies replay mRepID for the craft's
 * player, and each control update advances it by deltaTime.
 */
using System;

[Serializable]
public class RepController : ControllerBase
{
    protected CraftBase mCraftBase;
    protected Int32 mRepID;

    public RepController(CraftBase craft, Int32 rep)
    {
        mCraftBase = craft;
        mRepID = rep;
    }

    public override void InitTarget()
    {
        G.RepMgr.StartPlay(mRepID);
        G.RepMgr.ReadyToPlay(mRepID, mCraftBase.GetPlayer());
    }

    protected override void HandleControll(Single deltaTime)
    {
        G.RepMgr.Play(mRepID, deltaTime, mCraftBase.GetPlayer());
    }
}
