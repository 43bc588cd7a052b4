/*
 * A weather effect that loads a particle prefab, keeps it around the camera, and sets its particle
 * velocity from the camera's motion. Start loads the object and prewarms each child emitter,
 * Suspend and Resume switch emission off and on, and Stop destroys the object. Update may only run
 * between Start and Stop, because it uses mGameObject.
 */
using System;
using UnityEngine;

[Serializable]
public class WESceneParticle : WeatherEffect
{
    protected GameObject mGameObject;
    protected float mSpeed;
    protected float mFactor;
    protected float mFactorX;
    protected float mFactorY;
    protected Vector3 mPrePosition;
    protected Vector3 mDeltaPos;
    private bool mHasPrePosition;

    /// <summary>
    /// speed times factorX and factorY gives a constant drift added every frame, while factor
    /// scales the part that comes from camera motion.
    /// </summary>
    public WESceneParticle(string source, float speed, float factor, float factorX, float factorY) : base(source)
    {
        mPrePosition = Vector3.zero;
        mDeltaPos = Vector3.zero;
        mSpeed = speed;
        mFactor = factor;
        mFactorX = factorX;
        mFactorY = factorY;
    }
    protected override void InternalStart()
    {
        mGameObject = ObjectLoader.LoadGameObject(mSource);
        // Reset here so that the first update after a start measures no camera movement.
        mHasPrePosition = false;
        mDeltaPos = Vector3.zero;

        ParticleEmitter[] emitters = mGameObject.GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[];
        foreach (ParticleEmitter gameObject in emitters)
        {
            // Advancing each emitter by one second fills the view with particles instead of
            // starting empty.
            gameObject.Simulate(1.0f);
        }

    }
    protected override void InternalStop()
    {
        GameObject.Destroy(mGameObject);
        mGameObject = null;
    }
    protected override void InternalSuspend()
    {
        ParticleEmitter[] emitters = mGameObject.GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[];
        foreach (ParticleEmitter gameObject in emitters)
        {
             gameObject.emit = false;
        }
    }
    protected override void InternalResume()
    {
        ParticleEmitter[] emitters = mGameObject.GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[];
        foreach (ParticleEmitter gameObject in emitters)
        {
            gameObject.emit = true;
        }
    }
    protected override void InternalUpdate(float deltaTime, Camera cam)
    {
        Vector3 position = cam.transform.position;
        // On the first frame the previous position is set to the current one, so the measured
        // movement is zero.
        if (!mHasPrePosition)
        {
            mPrePosition = position;
            mHasPrePosition = true;
        }
        Vector3 deltaPos = position - mPrePosition;
        mPrePosition = position;
        // Frames of 0.001 s or less count as no movement, which avoids a huge speed from a tiny
        // divisor. Moving 1 unit along x in 0.1 s gives a speed of (-5, 0, 0).
        Vector3 speed = deltaTime <= 0.001f ? Vector3.zero : -deltaPos/deltaTime*0.5f;
        // mDeltaPos eases toward -speed * 0.75 by a deltaTime share each frame. In the example
        // above it moves from 0 to 3.75 * 0.1 = 0.375 along x, so the particles sit ahead of the
        // camera's motion.
        mDeltaPos += (-speed * 0.75f - mDeltaPos) * deltaTime;
        mGameObject.transform.localPosition = position + mDeltaPos;
        Vector3 factor = speed * mFactor;
        // With speed -4, factorX 0.25 and factorY 1, the constant drift is (-1, -4, 0), added on
        // top of the camera-driven part.
        factor.x += mSpeed * mFactorX;
        factor.y += mSpeed * mFactorY;
        ParticleEmitter[] emitters = mGameObject.GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[];
        foreach (ParticleEmitter gameObject in emitters)
        {
            gameObject.localVelocity = factor;
        }
    }
}
