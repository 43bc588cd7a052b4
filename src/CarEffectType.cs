/*
 * Maps car effect enum values to their index in LIST; GetIndex scans linearly and returns -1 for
 * values that are not listed, so SpeedUp gives 0.
 */
using System;

[Serializable]
	public class CarEffectType {
    public CarEffectType() {
    }

    public static ECAR_EFFECT_TYPE[] LIST = new ECAR_EFFECT_TYPE[]{ECAR_EFFECT_TYPE.SpeedUp};

    public static int GetCount() {
        return LIST.Length;
    }

    public static int GetIndex(int type) {
        for (int i = 0; i < LIST.Length; i++) {
            if (type == (int)LIST[i]) {
                return i;
            }
        }
        return -1;
    }
}
