using UnityEngine;

/// <summary>
/// 获得道具上拎特效
/// </summary>
[System.Serializable]
public class GetItemEffect : CarEffect
{
    /// <summary>
    /// 构造函数
    /// </summary>
    public GetItemEffect()
    {

    }

    /// <summary>
    /// 指定是否显示
    /// </summary>
    public override void SetShow(bool show)
    {
        // Same as the base: toggles the whole hierarchy only when an object is set.
        if (mNativeObj)
            mNativeObj.SetActiveRecursively(show);
    }
}
