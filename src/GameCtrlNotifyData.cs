using System;

/// <summary>
/// 游戏事件数据
/// </summary>
[System.Serializable]
public class GameCtrlNotifyData
{
    /// <summary>
    /// 通知参数
    /// </summary>
    public ParamTable   mParams;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="data">数据对象</param>
    public GameCtrlNotifyData(object data)
    {
        mParams = new ParamTable();
        // Every constructor stores under the same key "data"; read it back with the getter that
        // matches the constructor used.
        mParams.SetObject("data", data);
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="data">整形数据</param>
    public GameCtrlNotifyData(int data)
    {
        mParams = new ParamTable();
        mParams.SetInt("data", data);
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="data">整形无符号数据</param>
    public GameCtrlNotifyData(uint data)
    {
        mParams = new ParamTable();
        mParams.SetUInt("data", data);
    }

    /// <summary>
    /// 获得整形数据
    /// </summary>
    /// <returns>整形数据</returns>
    public virtual int GetIntData()
    {
        return (int)mParams.GetInt("data");
    }

    /// <summary>
    /// 获得整形无符号数据
    /// </summary>
    /// <returns>整形无符号数据</returns>
    public virtual int GetUIntData()
    {
        // The uint is cast to int, so values above 2147483647 wrap negative, e.g. 4294967295 gives
        // -1.
        return (int)mParams.GetUInt("data");
    }

    /// <summary>
    /// 获得对象数据
    /// </summary>
    /// <returns>对象数据</returns>
    public virtual object GetObjectData()
    {
        return mParams.GetObject("data");
    }
}
