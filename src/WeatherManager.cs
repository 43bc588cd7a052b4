/*
 * Owns the weathers of a scene and passes each call on to all of them in list order. Initialize
 * must run once before use, since the constructor leaves the list empty, and calling it again adds
 * a second set. EnterScene and ExitScene simply call Start and Stop. On Start, each weather checks
 * for itself whether its tag is present in the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WeatherManager
{
    private List<Weather> mWeathers;

    public WeatherManager()
    {
        mWeathers=new List<Weather>();
    }

    public virtual void Initialize()
    {
        mWeathers.Add(new WFSnow());
        mWeathers.Add(new WFLeaf());
        mWeathers.Add(new WFFire());
        mWeathers.Add(new WFFlower());
    }

    public virtual void EnterScene()
    {
        Start();
    }

    public virtual void ExitScene()
    {
        Stop();
    }

    public virtual void Start()
    {
        foreach (Weather weather in mWeathers)
        {
            weather.Start();
        }
    }

    public virtual void Stop()
    {
        foreach (Weather weather in mWeathers)
        {
            weather.Stop();
        }
    }

    /// <summary>
    /// A null or empty tagName suspends every weather; otherwise only the weather with that tag
    /// reacts.
    /// </summary>
    public virtual void Suspend(string tagName)
    {
        foreach (Weather weather in mWeathers)
        {
            weather.Suspend(tagName);
        }
    }

    public virtual void Resume(string tagName)
    {
        foreach (Weather weather in mWeathers)
        {
            weather.Resume(tagName);
        }
    }

    public virtual void Update(float deltaTime)
    {
        foreach (Weather weather in mWeathers)
        {
            weather.Update(deltaTime);
        }
    }

    public virtual void Main()
    {
    }
}
