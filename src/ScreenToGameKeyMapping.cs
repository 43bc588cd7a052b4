/*
 * Maps each game key to an on-screen button in a five-slot array indexed by the EGameKey value;
 * SetFromMapping copies another mapping slot by slot and ignores null.
 */
using UnityEngine;

public class ScreenToGameKeyMapping {

    private EScreenKey[] mKeyCodeList = null;

    public ScreenToGameKeyMapping() {
        // All slots begin as EScreenKey.None, and an EGameKey whose value is outside 0 to 4 throws
        // IndexOutOfRangeException.
        mKeyCodeList = new EScreenKey[5];
        for(int i=0; i<mKeyCodeList.Length; ++i)
            mKeyCodeList[i] = EScreenKey.None;
    }

    //设置当前的映射表
    public void SetFromMapping(ScreenToGameKeyMapping other) {
        if(other != null) {
            for(int i=0; i<mKeyCodeList.Length; ++i) {
                mKeyCodeList[i] = other.mKeyCodeList[i];
            }
        }
    }

    //设置映射
    //EGameKey 游戏按键
    //EScreenKey  屏幕按键
    public void SetKey(EGameKey gameKey, EScreenKey keyCode) {
        mKeyCodeList[(int)gameKey] = keyCode;
    }

    public EScreenKey GetKey(EGameKey gameKey) {
        return mKeyCodeList[(int)gameKey];
    }
}
