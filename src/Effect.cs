/*
 * Wraps a spawned effect GameObject with its stored local pose, lifetime counters and a timed
 * glide toward a target position. AttachTo reapplies the stored pose after parenting, so RotateTo
 * and MoveToImmediately update the stored values along with the transform. Update advances the
 * glide. ReBorn only resets mCurrentLifeTime to zero.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable]
public class Effect
{
    public int mID;
    public GameObject mNativeObj;
    public Vector3 mLocalPosition;
    public Quaternion mLocalRotation;
    public Vector3 mLocalScale;
    public float mLifeTime;
    public float mCurrentLifeTime;
    public bool mMoveToTarget;
    public Vector3 mTargetPosition;
    public float mMoveToTargetTime;
    public float mCurrentMoveToTargetTime;

    public Effect()
    {
        // The default glide duration is one second; MoveTo replaces it with 0.08 seconds.
        this.mMoveToTargetTime = 1f;
    }

    public virtual void Terminate()
    {
        this.mNativeObj.transform.parent = null;
    }

    public virtual void Update(float deltaTime)
    {
        this.MoveToTarget(deltaTime);
    }

    public virtual bool IsShow()
    {
        // A destroyed object reports as hidden.
        return (bool)this.mNativeObj && mNativeObj.active;
    }

    public virtual void AttachTo(Transform parent)
    {
        Transform transform = this.mNativeObj.transform;
        transform.parent = parent;
        transform.localPosition = this.mLocalPosition;
        transform.localRotation = this.mLocalRotation;
        transform.localScale = this.mLocalScale;
    }

    public virtual void SetShow(bool show)
    {
        // Does nothing once the object has been destroyed.
        if ((bool)this.mNativeObj) mNativeObj.SetActiveRecursively(show);
    }

    public virtual void MoveToImmediately(Vector3 pos)
    {
        this.mLocalPosition = pos;
        this.mNativeObj.transform.localPosition = mLocalPosition;
    }

    /// <summary>
    /// Only arms the glide. The position changes on later Update calls.
    /// </summary>
    public virtual void MoveTo(Vector3 pos)
    {
        this.mMoveToTarget = true;
        this.mCurrentMoveToTargetTime = 0;
        this.mMoveToTargetTime = 0.08f;
        this.mTargetPosition = pos;
    }

    public virtual void RotateTo(Vector3 normal)
    {
        this.mLocalRotation = ObjectBase.Vector3ToQuaternion(normal);
        this.mNativeObj.transform.localRotation = this.mLocalRotation;
    }

    public virtual void ReBorn()
    {
        this.mCurrentLifeTime = 0;
    }

    /// <summary>
    /// Blends from the current position on each step rather than from the start, so the motion
    /// eases in. With 0.08 seconds and steps of 0.02, t is 0.25, 0.5, 0.75 and then 1. The last
    /// step lands exactly on the target and ends the glide.
    /// </summary>
    public virtual void MoveToTarget(float deltaTime)
    {
        if (!this.mMoveToTarget) return;
        this.mCurrentMoveToTargetTime += deltaTime;
        float t = Mathf.Clamp(this.mCurrentMoveToTargetTime / this.mMoveToTargetTime, 0, 1f);
        Vector3 lhs  = this.mNativeObj.transform.localPosition * (1f - t) + this.mTargetPosition * t;
        this.mLocalPosition = lhs;
        this.mNativeObj.transform.localPosition = this.mLocalPosition;
        if (this.mCurrentMoveToTargetTime >= this.mMoveToTargetTime)
            this.mMoveToTarget = false;
    }
}
