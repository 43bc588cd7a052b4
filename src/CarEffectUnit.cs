/*
 * Serializable holder for an array of EffectUnit entries, with no logic.
 */
using System;


[Serializable]
	public class CarEffectUnit {
    public EffectUnit[] mUnits;
}
