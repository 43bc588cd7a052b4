using System;

/// <summary>
/// 车辆特效
/// </summary>
[System.Serializable]
public class CarEffect
{
    /// <summary>
    /// 主体特效对象
    /// </summary>
    public UnityEngine.GameObject mNativeObj;
    /// <summary>
    /// 父节点
    /// </summary>
    public UnityEngine.Transform mParent;
    /// <summary>
    /// 局部坐标
    /// </summary>
    public UnityEngine.Vector3 mLocalPosition;
    /// <summary>
    /// 局部旋转角度
    /// </summary>
    public UnityEngine.Quaternion mLocalRotation;
    /// <summary>
    /// 局部缩放倍率
    /// </summary>
    public UnityEngine.Vector3 mLocalScale;
    /// <summary>
    /// 特效生命
    /// </summary>
    public float mLifeTime;
    /// <summary>
    /// 特效当前已存活时间
    /// </summary>
    public float mCurrentLifeTime;

    /// <summary>
    /// 构造函数
    /// </summary>
    public CarEffect()
    {
        // Only scale needs a non-zero default; position is left at zero.
        mLocalScale = UnityEngine.Vector3.one;
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public virtual void Terminate()
    {
        SetShow(false);
        // Detaches without destroying; mNativeObj must be set or this throws.
        mNativeObj.transform.parent = null;
    }

    /// <summary>
    /// 指定原生特效对象
    /// </summary>
    /// <param name="obj">特效对象</param>
    public virtual void SetNative(UnityEngine.GameObject obj)
    {
        mNativeObj = obj;
        // Init runs after the object is stored so that overrides can read mNativeObj.
        Init();
    }

    /// <summary>
    /// 获得是否显示
    /// </summary>
    public virtual bool IsShow()
    {
        return mNativeObj && mNativeObj.active;
    }

    /// <summary>
    /// 恢复播放
    /// </summary>
    public virtual void ReBorn()
    {
        // Only the timer is reset; visibility is not changed.
        mCurrentLifeTime = 0;
    }

    /// <summary>
    /// 更新计算
    /// </summary>
    /// <param name="deltaTime">计算间隔</param>
    public virtual void Update(float deltaTime)
    {
        if (!IsShow())
            return;
        // The limit is checked before time is added, so hiding comes one update late: with
        // lifetime 1.0 and 0.4 per update, it hides once the timer has reached 1.2.
        if (mCurrentLifeTime >= mLifeTime)
            SetShow(false);
        mCurrentLifeTime += deltaTime;
    }

    /// <summary>
    /// 指定是否显示
    /// </summary>
    public virtual void SetShow(bool show)
    {
        if (mNativeObj)
            mNativeObj.SetActiveRecursively(show);
    }

    /// <summary>
    /// 挂接特效到车辆某个结点上
    /// </summary>
    /// <param name="parent">父节点</param>
    public virtual void AttachTo(UnityEngine.Transform parent)
    {
        UnityEngine.Transform _effect = mNativeObj.transform;
        mParent = parent;
        // The parent is set first so the local values below are relative to the new parent.
        _effect.parent = mParent;
        _effect.localPosition = mLocalPosition;
        _effect.localRotation = mLocalRotation;
        _effect.localScale = mLocalScale;
    }


    /// <summary>
    /// 初始化
    /// </summary>
    protected virtual void Init()
    {

    }

    /// <summary>
    /// 逻辑入口
    /// </summary>
    public virtual void Main()
    {
    }
}
