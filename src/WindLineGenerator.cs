/*
 * Shows and hides the wind-line screen effect on the player's camera as a craft's displayed speed
 * crosses SHOW_SPEED. BeginShow records the craft and its current speed. Update compares each new
 * speed with the previous one and reacts only to a crossing. EndShow removes the effect at once
 * and drops the craft.
 */
using System;
using UnityEngine;

[Serializable]
public class WindLineGenerator
{
    private readonly float SHOW_SPEED = 200.0f;
    private CraftBase mCraft;
    private float mLastSpeed;

    public WindLineGenerator()
    {
    }

    public virtual void BeginShow(CraftBase craft)
    {
        mCraft = craft;
        // Because the starting point is the current speed, a craft already at 200 or more does not
        // trigger the show until it drops below 200 and rises again.
        mLastSpeed = mCraft.GetCurShowSpeed();
    }

    public virtual void EndShow()
    {
        HideEffect();
        mCraft = null;
    }
    
    public virtual void Update()
    {
        if (mCraft == null)
        {
            return;
        }
        float temp_speed = mCraft.GetCurShowSpeed();
        // Rising from 190 to 210 shows the effect, and falling from 210 to 190 hides it. Staying
        // on one side, as 210 to 220 or 100 to 150, does nothing. A speed of exactly 200 counts as
        // above.
        if (mLastSpeed >= SHOW_SPEED || temp_speed < SHOW_SPEED)
        {
            if (mLastSpeed < SHOW_SPEED || temp_speed >= SHOW_SPEED)
            {
            }
            else
            {
                AnimHideEffect();
            }
        }
        else
        {
            AnimShowEffect();
        }
        // The speed is stored every frame, so each crossing is acted on only once.
        mLastSpeed = temp_speed;
    }

    private void AnimShowEffect()
    {
        // The player camera, its Camera and its ScreenCamera must all be found; if any is missing,
        // nothing happens.
        PlayerCamera playerCamera = G.CameraMgr.GetPlayerCamera();
        if (playerCamera == null)
        {
            return;
        }
        Camera camera = playerCamera.GetCamera();
        if (!camera)
        {
            return;
        }
        ScreenCamera screenCamera = G.ScreenEffectMgr.GetScreenCamera(camera);
        if (screenCamera == null)
        {
            return;
        }
        SEWindLine se = G.ScreenEffectMgr.GetGlobalEffect(EGlobalScreenEffect.WindLine) as SEWindLine;
        // If the effect is not yet on this camera, its pass time is reset and it is added before
        // AnimShow. Otherwise AnimShow is simply called on the attached effect.
        if (!screenCamera.ContainEffect(se))
        {
            se.ResetPassTime();
            screenCamera.AddEffect(se);
            se.AnimShow();
        }
        else 
        {
            se.AnimShow();
        }
    }

    private void AnimHideEffect()
    {
        PlayerCamera playerCamera = G.CameraMgr.GetPlayerCamera();
        if (playerCamera == null)
        {
            return;
        }
        Camera camera = playerCamera.GetCamera();
        if (!camera)
        {
            return;
        }
        ScreenCamera screenCamera = G.ScreenEffectMgr.GetScreenCamera(camera);
        if (screenCamera == null)
        {
            return;
        }
        SEWindLine se = G.ScreenEffectMgr.GetGlobalEffect(EGlobalScreenEffect.WindLine) as SEWindLine;
        // Hiding only animates an effect that this camera already has.
        if (screenCamera.ContainEffect(se))
        {
            se.AnimHide();
        }
    }

    private void HideEffect()
    {
        PlayerCamera playerCamera = G.CameraMgr.GetPlayerCamera();
        if (playerCamera == null)
        {
            return;
        }
        Camera camera = playerCamera.GetCamera();
        if (!camera)
        {
            return;
        }
        ScreenCamera screenCamera = G.ScreenEffectMgr.GetScreenCamera(camera);
        if (screenCamera == null)
        {
            return;
        }
        // Unlike AnimHideEffect, this removes the effect from the camera immediately and then
        // clears the global instance.
        screenCamera.DelEffect(G.ScreenEffectMgr.GetGlobalEffect(EGlobalScreenEffect.WindLine));
        G.ScreenEffectMgr.ClearGlobalEffect(EGlobalScreenEffect.WindLine);
    }

    public virtual void Main()
    {
    }
}
