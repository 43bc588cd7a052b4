/*
 * Inspector-filled clip tables. SoundManager copies each class's public fields, in the order
 * GetFields returns them, into an array indexed by the matching enum value. Field order must
 * therefore line up with the enum, and the field count with the array size in SoundManager: 5, 38
 * and 4 here.
 */
using UnityEngine;

[System.Serializable]
public class SndBgMusic {
    
    /// <summary>
    /// Readonly fields are not serialized, so this slot always stays null.
    /// </summary>
    public readonly AudioClip None;
    public AudioClip MainMenu;
    public AudioClip Music1;
    public AudioClip Music2;
    public AudioClip Music3;
    public SndBgMusic(){}
}

[System.Serializable]
public class SndGameSound {
    /// <summary>
    /// With None there are 38 fields, which is the size LoadGameSound allocates.
    /// </summary>
    public readonly AudioClip None;
    public AudioClip Drift;
    public AudioClip ResetTag;
    public AudioClip Finish;
    public AudioClip NotFinish;
    public AudioClip BeginCountDown_Ding;
    public AudioClip BeginCountDown_Over;
    public AudioClip FinishCountDown_Ding;
    public AudioClip FinishCountDown_Over;
    public AudioClip TaskBeginTips;
    public AudioClip TaskSucceed;
    public AudioClip Engine;
    public AudioClip N2o;
    public AudioClip MiniN2o;
    public AudioClip Collided;
    public AudioClip Key_Up;
    public AudioClip Key_Down;
    public AudioClip Key_Left;
    public AudioClip Key_Right;
    public AudioClip Key_PaSheng;
    
    public AudioClip PickProp;
    public AudioClip Prop_BaoZha;
    public AudioClip Prop_BeiMiaoZhun;
    public AudioClip Prop_DaoDanFeiXing;
    public AudioClip Prop_DaoDanShiFang;
    public AudioClip Prop_DiuShi;
    public AudioClip Prop_DiuShiRenHua;
    public AudioClip Prop_DiXiao;
    public AudioClip Prop_DunPai;
    public AudioClip Prop_MiaoZhun;
    public AudioClip Prop_XuanFengJiZhong;
    public AudioClip Prop_XuanFengShengyin;
    public AudioClip Prop_XuanFengShiFang;
    public AudioClip Prop_YaoZhu;
    public AudioClip Prop_ZhiMangShiFang;
    public AudioClip Prop_ZhiMangXiaoGuo;
    
    public AudioClip Zone_JianShuiHua;
    public AudioClip Popup_DiJiKaoJin;
    
    public SndGameSound(){}
}

[System.Serializable]
public class SndUiSound
{
    /// <summary>
    /// Four fields including None, matching the array of 4 in LoadUiSound.
    /// </summary>
    public readonly AudioClip None;
    public AudioClip ButtonClick;
    public AudioClip ReturnClick;
    public AudioClip Select;
    public SndUiSound() { }
}
