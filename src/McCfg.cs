/*
 * Builds the parameter table that McDirector.Initialize reads: an "ID", a "Name", a "Duration" and
 * a "Keys" array with one table per camera key. The parameterless constructor uses ID -1.
 */
using System;

[Serializable]
public class McCfg 
{
    private PDTable mParam;

    //================================================================================
    // 构造函数
    //================================================================================
    public McCfg()
    {
        mParam = new PDTable();
        mParam.SetInt("ID", -1);
    }

    public McCfg(int id)
    {
        mParam = new PDTable();
        mParam.SetInt("ID", id);
    }

    //================================================================================
    // 接口
    //================================================================================
    public virtual void SetName(string name)
    {
        mParam.SetString("Name", name);
    }

    public virtual void SetDuration(float time)
    {
        mParam.SetFloat("Duration", time);
    }

    public virtual PDTable GetParam() { return mParam; }

    /// <summary>
    /// The "Keys" array is created on the first call and reused afterwards. Each call appends an
    /// empty table, which the caller fills with fields such as "Type", "StartTime" and "Duration"
    /// for McKey.
    /// </summary>
    public virtual PDTable AddKey()
    {
        PDArray keyArray = null;
        if (mParam.HasValue("Keys"))
            keyArray = mParam.GetArray("Keys");
        else
            keyArray = mParam.AddArray("Keys");
        return keyArray.AddTable();
    }
}
