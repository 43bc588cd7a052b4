/*
 * Runs a countdown driven by Update deltas. Begin resets the timer and, when effects are shown,
 * creates a digit CoEffect through G.EffectMgr and plays a ding. While time remains, Update swaps
 * the digit and replays the ding each time the whole number changes. Once the countdown time is
 * reached, the digit stops, the over sound plays and OnFinishCountDown fires once; after the over
 * clip's length has also passed, End runs and OnFinishCountDownProcess fires.
 */
using System;
using CGameEncode;
using UnityEngine;

[Serializable]
public class FinishCountDown
{
    /// <summary>
    /// Default length in seconds, and also the base from which the shown digit is computed.
    /// </summary>
    private readonly float COUNT_DWON_TIME;
    private bool mIsBegin;
    private bool mIsShowEffect;
    private float mCountDownTime;
    private float mTickTime;
    /// <summary>
    /// Digit currently shown, counting down from 9.
    /// </summary>
    private int mCurNum;
    /// <summary>
    /// CoEffect id of the digit, or 0 when none is recorded.
    /// </summary>
    private int mEffectID;
    private Sound mSound;
    /// <summary>
    /// Ensures OnFinishCountDown fires only once per Begin.
    /// </summary>
    private bool mHasNotifyFinish;
    /// <summary>
    /// Moment the whole process ends: the countdown time plus the over clip's length.
    /// </summary>
    private float mEndNotifyTime;
    private INotifyFinishCountDown mNotify;
    
    public FinishCountDown(INotifyFinishCountDown notify)
    {
        COUNT_DWON_TIME = 10f;
        
        mIsBegin = false;
        mIsShowEffect = false;
        mCountDownTime = COUNT_DWON_TIME;
        mTickTime = 0;
        mCurNum = 0;
        mEffectID = 0;
        
        mSound = null;
        
        mHasNotifyFinish = false;
        mEndNotifyTime = 0;
        
        mNotify = notify;
    }
	
	public virtual void Update( float deltaTime )
	{
		if (!mIsBegin) return;
		
		mTickTime += deltaTime;

		if (!mHasNotifyFinish && mTickTime >= mCountDownTime)
		{
            EndAndNotify();
		}

        // When no over clip loads, this time equals the countdown time, so both notifications fire
        // in the same Update.
        if (mTickTime >= mEndNotifyTime)
        {
            EndProcessAndNotify();
        }
        else if (mIsShowEffect && mTickTime <= mCountDownTime && mCurNum != 0)
        {
            // With the default 10 s and mTickTime 3.2, FloorToInt(6.8) gives digit 6.
            int curNum = Mathf.FloorToInt(COUNT_DWON_TIME - mTickTime);
            if (mCurNum != curNum)
            {
                mEffectID = CreateEffect(curNum);
                mCurNum = curNum;
                // The previous ding is stopped before the new one starts.
                if (mSound != null) { mSound.Delete(); mSound = null; }
                mSound = G.SoundMgr.PlaySound(ESndGameSound.FinishCountDown_Ding);
            }
        }
	}

	public virtual  bool  IsBegin()
	{
		return mIsBegin;
	}

    public virtual bool IsShowEffect()
    {
        return mIsShowEffect;
    }
	
	public virtual  void  Begin( bool showEffect )
	{
        Begin(COUNT_DWON_TIME, showEffect);
	}

    public virtual void Begin(float time, bool showEffect)
    {
        mIsBegin = true;
        mIsShowEffect = showEffect;
        mCountDownTime = time;
        mTickTime = 0;
        // Starts on 9 to match the first digit that Begin creates.
        mCurNum = 9;

        if (mIsShowEffect)
        {
            mEffectID = CreateEffect(mCurNum);
            mSound = G.SoundMgr.PlaySound(ESndGameSound.FinishCountDown_Ding);        
        }
        
        mHasNotifyFinish = false;

        // If the over clip can't be loaded, the process ends right at the countdown time.
        AudioClip overClip = SoundManager.GetGameSound(ESndGameSound.FinishCountDown_Over);
        if (overClip)
            mEndNotifyTime = mCountDownTime + overClip.length;
        else
            mEndNotifyTime = mCountDownTime;
    }

	public virtual  void  End()
	{
		mIsBegin = false;

        StopEffectAndSound();
	}

    public virtual void StopEffectAndSound()
    {
        mIsShowEffect = false;
        if (mEffectID != 0)
        {
            DelEffect(mEffectID);
            mEffectID = 0;
        }

        if (mSound != null) { mSound.Delete(); mSound = null; }
    }

	// Internal
    private void EndAndNotify()
    {
        // Digit and ding stop first; mSound then holds the over sound, which End later stops.
        StopEffectAndSound();
        mSound = G.SoundMgr.PlaySound(ESndGameSound.FinishCountDown_Over);
        
        if (mNotify != null)
            mNotify.OnFinishCountDown();
            
        mHasNotifyFinish = true;
    }
    
    private void EndProcessAndNotify()
    {
        End();
        if (mNotify != null)
            mNotify.OnFinishCountDownProcess();
	}

    private int CreateEffect(int number)
    {
        // Only single digits have textures; any other number yields 0, meaning no effect.
        if (number < 0 || number > 9)
        {
            return 0;
        }

        CoEffectDesc desc = new CoEffectDesc();
        desc.mTemplateID = EffectFactory.OP_START_ID + (int)EffectFactory.EFffectOp.PLAY_FINISH_COUNT_DOWN;
        desc.mRTParamString.Add("RTTI_Node0", "0-9");
        desc.mRTParamString.Add("RTTI_Texture0", "Effect/Screen/FinishCountDown/" + Convert.ToString(number));

        return G.EffectMgr.CreateCoEffect(desc);
    }

    private void DelEffect(int effectID)
    {
        // Does nothing when no digit effect is recorded.
        if (mEffectID == 0)
            return;

        CoEffect effectCur = G.EffectMgr.GetCoEffect(effectID);

        if (effectCur != null)
        {
            G.EffectMgr.DestroyCoEffect(effectID);
        }
        effectID = 0;
    }
}
