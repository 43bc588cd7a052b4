/*
 * A weather effect whose particles live on a screen billboard, created through
 * G.ScreenBillboardMgr from the source path; the returned id is the only handle kept. Stop
 * destroys the billboard and resets the id to 0. Suspend and Resume look the billboard up by id on
 * every call and switch emission on its child emitters. The per-frame update does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class WEScreenParticle : WeatherEffect
{
    protected uint mScreenEffectID;

    public WEScreenParticle(string source) : base(source)
    {
    }

    protected override void InternalStart()
    {
        mScreenEffectID = G.ScreenBillboardMgr.CreateBillboard(mSource);
    }

    protected override void InternalStop()
    {
        G.ScreenBillboardMgr.DestroyBillboard(mScreenEffectID);
        mScreenEffectID = 0;
    }

    protected override void InternalSuspend()
    {
        // Each level is checked in turn, so a missing billboard, a destroyed object or a null
        // emitter array turns the call into a no-op.
        ScreenBillboard billBoard = G.ScreenBillboardMgr.GetScreenBillBoard(mScreenEffectID);
        if (billBoard != null)
        {
            if (billBoard.GetObject())
            {
                ParticleEmitter[] emitters = billBoard.GetObject().GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[];
                if (emitters != null)
                {
                    foreach (ParticleEmitter gameObject in emitters)
                    {
                        gameObject.emit = false;
                    }
                }
            }
        }
    }

    protected override void InternalResume()
    {
        // Mirrors InternalSuspend with the same lookups, but switches emission back on.
        ScreenBillboard billBoard = G.ScreenBillboardMgr.GetScreenBillBoard(mScreenEffectID);
        if (billBoard != null)
        {
            if (billBoard.GetObject())
            {
                ParticleEmitter[] emitters = billBoard.GetObject().GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[];
                if (emitters != null)
                {
                    foreach (ParticleEmitter gameObject in emitters)
                    {
                        gameObject.emit = true;
                    }
                }
            }
        }
    }
    protected override void InternalUpdate(float deltaTime, Camera cam)
    {
    }
}
