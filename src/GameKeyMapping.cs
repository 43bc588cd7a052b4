/*
 * Maps each game key to a keyboard KeyCode in a five-slot array indexed by the EGameKey value;
 * SetFromMapping copies another mapping slot by slot and ignores null.
 */
using UnityEngine;

public class GameKeyMapping {

    private KeyCode[] mKeyCodeList = null;

    public GameKeyMapping() {
        // Every slot starts as KeyCode.None, which GetKeyName shows as "(None)"; an EGameKey whose
        // value falls outside 0 to 4 throws on any lookup.
        mKeyCodeList = new KeyCode[5];

        for(int i=0; i<mKeyCodeList.Length; ++i)
            mKeyCodeList[i] = KeyCode.None;
    }

    //设置当前的映射表
    public void SetFromMapping(GameKeyMapping other) {
        if(other != null) {
            for(int i=0; i<mKeyCodeList.Length; ++i) {
                mKeyCodeList[i] = other.mKeyCodeList[i];
            }
        }
    }

    //设置映射
    public void SetKey(EGameKey gameKey, KeyCode keyCode) {
        mKeyCodeList[(int)gameKey] = keyCode;
    }

    //获取映射
    public KeyCode GetKey(EGameKey gameKey) {
        return mKeyCodeList[(int)gameKey];
    }

    //获取映射的按键
    public string GetKeyName(EGameKey gameKey) {
        return InputDefine.GetKeyName(mKeyCodeList[(int)gameKey]);
    }
}
