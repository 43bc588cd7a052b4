/*
 * Base weather with no behavior of its own; subclasses override the hooks. The tag-filtered
 * Suspend and Resume forward to the protected overloads when tagName is null or empty, or when it
 * equals mTagName, so an empty tag reaches every weather.
 */
using System;
using UnityEngine;

[Serializable]
public class Weather
{
    protected string mTagName;

    public Weather()
    {
        mTagName = string.Empty;
    }

    public virtual void Start()
    {
    }

    public virtual void Stop()
    {
    }

    public virtual void Suspend(string tagName)
    {
        if (!string.IsNullOrEmpty(tagName) && !mTagName.Equals(tagName))
        {
            return;
        }
        Suspend();
    }

    public virtual void Resume(string tagName)
    {
        if (!string.IsNullOrEmpty(tagName) && !mTagName.Equals(tagName))
        {
            return;
        }
        Resume();
    }

    protected virtual void Suspend()
    {
    }

    protected virtual void Resume()
    {
    }

    public virtual void Update(float deltaTime)
    {
    }

    public virtual void Main()
    {
    }
}
