/*
 * Holds game-control values in a ParamTable under string keys, and each getter and setter passes
 * its key straight through, so a missing key behaves however ParamTable decides.
 */
using System;

/// <summary>
/// 游戏控制数据
/// </summary>
[System.Serializable]
public class GameCtrlData
{
    public ParamTable mParams;

    public GameCtrlData()
    {
        mParams = new ParamTable();
    }

    public virtual void SetIntValue(string key, int val)
    {
        mParams.SetInt(key, val);
    }

    public virtual int GetIntValue(string key)
    {
        return mParams.GetInt(key);
    }

    public virtual void SetObject(string key, object obj)
    {
        mParams.SetObject(key, obj);
    }

    public virtual object GetObject(string key)
    {
        return mParams.GetObject(key);
    }
}
