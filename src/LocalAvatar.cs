/*
 * Serializable holder for a name and an integer role; the virtual get/set pairs can be overridden,
 * but the public fields can also be changed directly.
 */
using System;

/*
 * 角色信息, RT_LOCAL 的各个角色自己使用
 * 
 */

[System.Serializable]
public class LocalAvatar
{
    public string mName;
    public int mRole;
    #region --构造函数
    public LocalAvatar()
    {
    }
    #endregion

    #region --方法--
    public virtual string GetName()
    {
        return mName;
    }
    public virtual void SetName(string name)
    {
        mName = name;
    }
    public virtual int GetRole()
    {
        return mRole;
    }
    public virtual void SetRole(int role)
    {
        mRole = role;
    }

    #endregion
}
