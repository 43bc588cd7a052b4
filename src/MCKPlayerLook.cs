/*
 * A camera key that moves the main camera toward where the player camera would place itself for a
 * given player's craft. The target is found by briefly switching the camera manager to
 * player-camera mode, stepping that camera, reading its position and switching back to movie mode.
 * Activate does this once and InternalUpdate repeats it each tick, so the target follows a moving
 * craft. The position is eased out quadratically from the start point recorded at activation.
 */
using System;
using UnityEngine;


[Serializable]
public class MCKPlayerLook : McKey 
{
    protected int mPlayerId;
    protected Vector3 mStartPoint;
    protected Vector3 mTargetPos;

    //================================================================================
    // 构造函数，初始化函数
    //================================================================================
    public MCKPlayerLook()
    {
        mStartPoint = Vector3.zero;
        mTargetPos = Vector3.zero;
        mMcType = McKeyType.PlayerLook;
    }

    public override bool InternalInit(PDTable cfgTable)
    {
        mPlayerId = cfgTable.GetInt("PlayerId");
        return true;
    }

    public override void Activate()
    {
        Camera cam = GetCamera();
        if (cam)
            mStartPoint = cam.transform.position;

        Player player = GetPlayer(mPlayerId);
        if (player != null)
        {
            G.CameraMgr.BeginPlayerCamera(player.GetPlayerCraft().GetNative());
            PlayerCamera playerCam = G.CameraMgr.GetPlayerCamera();
            // Activate has no delta parameter, so the frame's Time.deltaTime steps the player
            // camera here.
            playerCam.Update(Time.deltaTime);
            mTargetPos = playerCam.GetCamera().transform.position;
            // Each BeginPlayerCamera is paired with EndPlayerCamera and then BeginMovieCamera
            // before the method returns.
            G.CameraMgr.EndPlayerCamera();
            G.CameraMgr.BeginMovieCamera();
        }

        if ((mDuration == 0) && cam)
            cam.transform.position = mTargetPos;
    }

    public override void InternalUpdate(float deltaTime)
    {
        // A zero duration was already handled by the jump in Activate. A null player or a missing
        // camera leaves the camera where it is.
        if (mDuration <= 0)
            return;

        Player player = GetPlayer(mPlayerId);
        if (player == null)
            return;

        Camera cam = GetCamera();
        if (!cam)
            return;

        G.CameraMgr.BeginPlayerCamera(player.GetPlayerCraft().GetNative());
        PlayerCamera playerCam = G.CameraMgr.GetPlayerCamera();
        playerCam.Update(deltaTime);
        mTargetPos = playerCam.GetCamera().transform.position;
        G.CameraMgr.EndPlayerCamera();
        G.CameraMgr.BeginMovieCamera();

        // Clamp01 keeps the ease between its end points when the last tick overshoots the
        // duration.
        cam.transform.position = MathExf.EaseOutQuad(mStartPoint, mTargetPos, Mathf.Clamp01((mEscapedTime + deltaTime) / mDuration));
    }
}
