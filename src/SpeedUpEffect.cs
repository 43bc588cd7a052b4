/*
 * Fades the speed-up line in instead of showing it at full strength. Init takes the LineRenderer
 * material once SetNative runs, and each Update while the effect is shown runs the CarEffect
 * lifetime step and then raises the material color toward opaque white.
 */
using UnityEngine;

/// <summary>
/// 速度上拎特效
/// </summary>
[System.Serializable]
public class SpeedUpEffect : CarEffect
{
    /// <summary>
    /// 渐现时间
    /// </summary>
    private const float FadeInTime = 0.5f;
    /// <summary>
    /// 当前计时
    /// </summary>
    private float mTimePass;
    /// <summary>
    /// 渐变颜色对像
    /// </summary>
    private Material mFadeMaterial;
    /// <summary>
    /// 渐变颜色进度
    /// </summary>
    private Color mFadeColor;

    /// <summary>
    /// 构造函数
    /// </summary>
    public SpeedUpEffect()
    {
        mFadeColor = new Color(1.0f, 1.0f, 1.0f, 0);
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public override void Terminate()
    {
        base.Terminate();
        mFadeMaterial = null;
    }

    /// <summary>
    /// 恢复播放
    /// </summary>
    public override void ReBorn()
    {
        base.ReBorn();
        // The fade resets only while the effect is hidden, so replaying a visible effect restarts
        // its lifetime but keeps its current fade.
        if (!IsShow())
        {
            mTimePass = 0;
            mFadeColor.a = 0;
            if (mFadeMaterial)
                mFadeMaterial.SetColor("_Color", mFadeColor);
        }
    }

    /// <summary>
    /// 计算更新当前特效
    /// </summary>
    /// <param name="deltaTime">计算间隔</param>
    public override void Update(float deltaTime)
    {
        if (!IsShow())
            return;
        base.Update(deltaTime);
        FadeIn(deltaTime);
    }

    /// <summary>
    /// 初始化事件
    /// </summary>
    protected override void Init()
    {
        if (!mNativeObj)
            return;
        LineRenderer nativeLine = mNativeObj.GetComponentInChildren<LineRenderer>() as LineRenderer;
        if (!nativeLine)
            return;
        mFadeMaterial = nativeLine.material;
        // DontSave keeps Unity from saving this material with the scene or unloading it as an
        // unused asset.
        mFadeMaterial.hideFlags = HideFlags.DontSave;
    }

    /// <summary>
    /// 特效渐现
    /// </summary>
    /// <param name="deltaTime">计算间隔</param>
    private void FadeIn(float deltaTime)
    {
        if (!mFadeMaterial)
            return;
        mTimePass += deltaTime;
        // Lerps from the current color, not from transparent, so alpha climbs fast: with 0.1 s
        // frames it goes 0.2, 0.52 and 0.81, and it reaches full white once mTimePass reaches 0.5.
        mFadeColor = Color.Lerp(mFadeColor, Color.white, mTimePass / FadeInTime);
        if (mFadeMaterial)
            mFadeMaterial.SetColor("_Color", mFadeColor);
    }
}
