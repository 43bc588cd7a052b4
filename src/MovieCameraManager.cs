/*
 * Owns the running McDirector instances, keyed by ids from a counter that starts at 1. New
 * directors wait in mMcDirectorCacheList and join mMcDirectorList at the start of the next Update,
 * which then ticks the unfinished ones and terminates and removes the finished ones.
 * OnDestroyScene terminates and drops both sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class MovieCameraManager
{
    private int mIdGenerator;
    private Dictionary<int, McDirector> mMcDirectorList;
    private Dictionary<int, McDirector> mMcDirectorCacheList;

    //================================================================================
    // 构造函数，初始化，销毁函数
    //================================================================================
    public MovieCameraManager()
    {
        mMcDirectorList = new Dictionary<int, McDirector>();
        mMcDirectorCacheList = new Dictionary<int, McDirector>();
    }

    /// <summary>
    /// Returns 0 when initialization fails, a value no created director gets, since ids are
    /// pre-incremented from 0.
    /// </summary>
    public virtual int CreateMcDirector(McCfg cfg)
    {
        McDirector director = new McDirector();
        if (!director.Initialize(cfg))
        {
            director.Terminate();
            director = null;
            return 0;
        }

        mMcDirectorCacheList.Add(++mIdGenerator, director);
        return mIdGenerator;
    }

    public virtual void OnDestroyScene()
    {
        foreach (KeyValuePair<int, McDirector> it in mMcDirectorList)
            it.Value.Terminate();
        mMcDirectorList.Clear();

        foreach (KeyValuePair<int, McDirector> it in mMcDirectorCacheList)
            it.Value.Terminate();
        mMcDirectorCacheList.Clear();
    }

    //================================================================================
    // 每帧运行函数
    //================================================================================
    public virtual void Update(float deltaTime)
    {
        // Directors created while this Update ticks go into the cache instead of the dictionary
        // being enumerated, so they start on the following Update.
        foreach (KeyValuePair<int, McDirector> it in mMcDirectorCacheList)
            mMcDirectorList.Add(it.Key, it.Value);
        mMcDirectorCacheList.Clear();

        // Finished ids are collected first because removing from a Dictionary while enumerating it
        // throws. A director that finishes inside its Tick is removed only on the next Update.
        List<int> waitDelList = new List<int>();
        foreach (KeyValuePair<int, McDirector> it in mMcDirectorList)
        {
            McDirector director = it.Value;
            if (director.IsFinished())
                waitDelList.Add(it.Key);
            else
                director.Tick(deltaTime);
        }
        for (int i = waitDelList.Count - 1; i >= 0; --i)
        {
            mMcDirectorList[waitDelList[i]].Terminate();
            mMcDirectorList.Remove(waitDelList[i]);
        }
    }

    public virtual bool IsFinished()
    {
        if ((mMcDirectorList.Count <= 0) && (mMcDirectorCacheList.Count <= 0))
            return true;
        return false;
    }
	
	public virtual void Main() {}
}
