/*
 * Base class for one visual part of a weather. Each public call forwards to a matching protected
 * Internal hook, which subclasses override to load, stop, pause, resume and update their effect.
 * The base hooks are empty, and mSource holds the source string that subclasses load from.
 */
using System;
using UnityEngine;
[Serializable]
public class WeatherEffect
{
    protected string mSource;

    public WeatherEffect(string source)
    {
        mSource = string.Empty;
        mSource = source;
    }

    public virtual void Start()
    {
        InternalStart();
    }

    public virtual void Stop()
    {
        InternalStop();
    }

    public virtual void Suspend()
    {
        InternalSuspend();
    }

    public virtual void Resume()
    {
        InternalResume();
    }

    public virtual void Update(float deltaTime, Camera cam)
    {
        InternalUpdate(deltaTime, cam);
    }

    protected virtual void InternalStart()
    {
    }

    protected virtual void InternalStop()
    {
    }

    protected virtual void InternalSuspend()
    {
    }

    protected virtual void InternalResume()
    {
    }

    protected virtual void InternalUpdate(float deltaTime, Camera cam)
    {
    }
}
