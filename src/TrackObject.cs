/*
 * Wraps a track's root transform and caches its children named "ground" and "start", exposing them
 * and the start pose so other code can place things on the track. The constructor calls
 * Initialize, and calling Initialize again rebinds the object to another root.
 */
using System;
using UnityEngine;

[Serializable]
public class TrackObject
{
    private Transform mNativeTrack;
    private Transform mObjGround;
    private Transform mObjStart;

    public TrackObject(Transform gameObject)
    {
        Initialize(gameObject);
    }

    public virtual void Initialize(Transform gameObject)
    {
        mNativeTrack = gameObject;
        // Transform.Find looks up a child by name or path below the root; if no child matches, the
        // field is left null.
        mObjGround = mNativeTrack.Find("ground");
        mObjStart = mNativeTrack.Find("start");
    }

    public virtual Transform GetNativeTrack()
    {
        return mNativeTrack;
    }

    public virtual GameObject GetNativeTrackObject()
    {
        return GetNativeTrack().gameObject;
    }

    public virtual Transform GetGround()
    {
        return mObjGround;
    }

    public virtual GameObject GetObjGround()
    {
        return GetGround().gameObject;
    }

    public virtual Transform GetStart()
    {
        return mObjStart;
    }

    public virtual Vector3 GetStartPosition()
    {
        return GetStart().position;
    }

    public virtual Quaternion GetStartRotation()
    {
        return GetStart().rotation;
    }

    public virtual void Main()
    {
    }
}
