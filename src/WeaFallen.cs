/*
 * Runs a list of weather effects as one weather, which starts only when the scene holds an object
 * tagged mTagName. mIsStarted gates the other calls: Stop, Suspend, Resume and Update do nothing
 * until a successful Start, and a second Start is ignored until Stop runs. Subclasses fill
 * mTagName and mEffects in their constructors.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeaFallen : Weather
{
    protected bool mIsStarted;
    protected List<WeatherEffect> mEffects;

    public WeaFallen()
    {
        mEffects=new List<WeatherEffect>();
    }

    public override void Start()
    {
        if (mIsStarted)
        {
            return;
        }
        // FindWithTag returns only active objects, so the tagged marker must be active when Start
        // runs.
        GameObject testOpen = GameObject.FindWithTag(mTagName);
        if(testOpen == null)
        {
            return;
        }

        for (int i = 0; i < mEffects.Count; ++i)
        {
            mEffects[i].Start();
        }
        mIsStarted = true;
    }

    public override void Stop()
    {
        if (!mIsStarted)
            return;
        foreach (WeatherEffect fff in mEffects)
        {
            fff.Stop();
        }
        mIsStarted = false;
    }

    protected override void Suspend()
    {
        if (!mIsStarted)
            return;
        for (int i = 0; i < mEffects.Count; ++i)
        {
            mEffects[i].Suspend();
        }
    }
    
    protected override void Resume()
    {
        if (!mIsStarted)
            return;

        for (int i = 0; i < mEffects.Count; ++i)
        {
            mEffects[i].Resume();
        }
    }

    public override void Update(float deltaTime)
    {
        if (!mIsStarted)
        {
            return;
        }

        for (int i = 0; i < mEffects.Count; ++i)
        {
            // Every effect receives Camera.main, the camera tagged MainCamera.
            mEffects[i].Update(deltaTime, Camera.main);
        }
    }
}
