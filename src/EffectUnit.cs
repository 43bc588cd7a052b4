/*
 * Drives one group of CarEffect objects together. Play and Stop reset each effect with ReBorn and
 * then show or hide it, calling SetShow only when the state differs, while Terminate ends every
 * effect and drops the array.
 */
using System;


[Serializable]
	public class EffectUnit {
    public virtual void Terminate() {
        if (mEffects == null) {
            return;
        }
        for (int i = 0; i < mEffects.Length; i++) {
            // Null slots are skipped in every loop, so a partly filled array is allowed.
            if (mEffects[i] != null) {
                mEffects[i].Terminate();
            }
        }
        // Nulling the array makes later Play, Stop or Terminate calls return at once.
        mEffects = null;
    }

    public virtual void Play() {
        if (mEffects == null) {
            return;
        }
        for (int i = 0; i < mEffects.Length; i++) {
            if (mEffects[i] != null) {
                mEffects[i].ReBorn();
                if (!mEffects[i].IsShow()) {
                    mEffects[i].SetShow(true);
                }
            }
        }
    }

    public virtual void Stop() {
        if (mEffects == null) {
            return;
        }
        for (int i = 0; i < mEffects.Length; i++) {
            if (mEffects[i] != null) {
                mEffects[i].ReBorn();
                if (mEffects[i].IsShow()) {
                    mEffects[i].SetShow(false);
                }
            }
        }
    }

    public int mEffectType;

    public CarEffect[] mEffects;
}
