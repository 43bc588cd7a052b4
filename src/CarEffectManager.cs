/*
 * Builds and drives per-player car effects. InitEffects asks the player manager for every player,
 * builds an effect unit group for each through CreateEffectToPlayer, stores it in mDictCarEffect
 * under the player id, and then Precreated runs each group once through Play and Stop. After that,
 * Update ticks every CarEffect each frame unless the game control mode is NotPlaying, and
 * PlayEffect or StopEffect start or stop one unit picked by effect type. Clear terminates every
 * unit and empties the dictionary, so InitEffects must run again before any effect can be played.
 * As built here, only host players receive a unit: the twin tail speed-up effect.
 */
using System.Collections.Generic;

/// <summary>
/// 车辆特效管理
/// </summary>
[System.Serializable]
public class CarEffectManager
{
    /// <summary>
    /// 特效挂接根节点路径
    /// </summary>
    public const string mEffectRootStr = "Scene Root/ROOT/carbone/MODE/effect/";
    /// <summary>
    /// 单实例
    /// </summary>
    private static CarEffectManager mInstance;
    /// <summary>
    /// 玩家特效字典
    /// </summary>
    private Dictionary<int, CarEffectUnit> mDictCarEffect;

    /// <summary>
    /// 构造函数
    /// </summary>
    public CarEffectManager()
    {
        // Keyed by player id, with one entry only for players that got at least one effect unit;
        // players without one have no key, so PlayEffect and StopEffect ignore them.
        mDictCarEffect = new Dictionary<int, CarEffectUnit>();
    }

    /// <summary>
    /// 创建单实例
    /// </summary>
    public static CarEffectManager Instance()
    {
        // Created lazily on the first call and then returned on every later call.
        if (mInstance == null)
            mInstance = new CarEffectManager();
        return mInstance;
    }

    /// <summary>
    /// 清除全部特效
    /// </summary>
    public virtual void Clear()
    {
        // Units are terminated before the dictionary is emptied, because once Clear runs nothing
        // here holds them any more.
        foreach (int playerId in mDictCarEffect.Keys)
        {
            if (mDictCarEffect[playerId] != null && mDictCarEffect[playerId].mUnits != null)
            {
                for (int i = 0; i < mDictCarEffect[playerId].mUnits.Length; i++)
                {
                    mDictCarEffect[playerId].mUnits[i].Terminate();
                }
            }
        }
        mDictCarEffect.Clear();
    }

	/// <summary>
    /// 播放指定车辆特效
    /// </summary>
    /// <param name="playerId">玩家Id</param>
    /// <param name="effectType">特效类型(CarEffectType.cs)</param>
    public virtual void PlayEffect( int playerId, int effectType )
	{
        //播放指定特效
        if (mDictCarEffect.ContainsKey(playerId))
        {
            if (mDictCarEffect[playerId].mUnits == null)
                return;
            // CarEffectType.GetIndex turns the effect type into a slot in mUnits; any result
            // outside 0 to Length-1 is ignored instead of throwing.
            int getIndex = CarEffectType.GetIndex(effectType);
            if (getIndex < 0 || getIndex >= mDictCarEffect[playerId].mUnits.Length)
                return;
            mDictCarEffect[playerId].mUnits[getIndex].Play();
        }
	}

	/// <summary>
    /// 停止播放指定车辆特效
    /// </summary>
    /// <param name="playerId">玩家Id</param>
    /// <param name="effectType">特效类型(CarEffectType.cs)</param>
    public virtual void StopEffect( int playerId, int effectType )
	{
        if (mDictCarEffect.ContainsKey(playerId))
        {
            if (mDictCarEffect[playerId].mUnits == null)
                return;
            // Uses the same index mapping and bounds check as PlayEffect, so a type that
            // PlayEffect accepts is stopped at the same slot.
            int getIndex = CarEffectType.GetIndex(effectType);
            if (getIndex < 0 || getIndex >= mDictCarEffect[playerId].mUnits.Length)
                return;
            mDictCarEffect[playerId].mUnits[getIndex].Stop();
        }
	}

    /// <summary>
    /// 创建特效
    /// </summary>
    public virtual void InitEffects()
    {
        // A null player array leaves the dictionary unchanged and also skips Precreated.
        Player[] Players = G.PlayerMgr.GetAllPlayerArray();
        if (Players == null)
            return;
        // A player that gets units replaces any earlier entry under its id, so running InitEffects
        // twice rebuilds entries rather than adding duplicates.
        for (int i = 0; i < Players.Length; ++i)
            CreateEffectToPlayer(Players[i]);
        Precreated();
    }

    /// <summary>
    /// 主循环
    /// </summary>
    public virtual void Update( float deltaTime )
    {
        // While the mode is NotPlaying, no effect ages, so lifetimes stay frozen during that mode.
        if (EGameCtrlMode.NotPlaying == G.GameCtrlMgr.GetCurMode())
            return;
        foreach (int playerId in mDictCarEffect.Keys)
        {
            if (mDictCarEffect[playerId] != null && mDictCarEffect[playerId].mUnits != null)
            {
                for (int i = 0; i < mDictCarEffect[playerId].mUnits.Length; i++)
                {
                    if (mDictCarEffect[playerId].mUnits[i].mEffects != null)
                    {
                        for (int j = 0; j < mDictCarEffect[playerId].mUnits[i].mEffects.Length; j++)
                        {
                            if (mDictCarEffect[playerId].mUnits[i].mEffects[j] != null)
                            {
                                // CarEffect.Update hides an effect once its elapsed time has
                                // reached mLifeTime, and it checks this before adding deltaTime.
                                // With mLifeTime 1 and 0.25 s frames, the elapsed time goes 0.25,
                                // 0.5, 0.75, 1.0, and the effect is hidden on the fifth shown
                                // frame.
                                mDictCarEffect[playerId].mUnits[i].mEffects[j].Update(deltaTime);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 预创建特效
    /// </summary>
    private void Precreated()
    {
        foreach (int playerId in mDictCarEffect.Keys)
        {
            if (mDictCarEffect[playerId] != null && mDictCarEffect[playerId].mUnits != null)
            {
                for (int i = 0; i < mDictCarEffect[playerId].mUnits.Length; i++)
                {
                    if (mDictCarEffect[playerId].mUnits[i].mEffects != null)
                    {
                        // Calling Play and then Stop at once sends each unit through its start and
                        // stop path once, right after creation, and leaves it stopped.
                        mDictCarEffect[playerId].mUnits[i].Play();
                        mDictCarEffect[playerId].mUnits[i].Stop();
                    }
                }
            }
        }

        // 预加载FeiDanBaoZha后销毁
        UnityEngine.GameObject goFeidanboom = ObjectLoader.LoadGameObject("Effect/Prop/FeiDanBaoZha/FeiDanBaoZha");
        if (goFeidanboom)
        {
            UnityEngine.Object.Destroy(goFeidanboom);
        }

        // 预加载DunPai后销毁
        UnityEngine.GameObject goDunPai = ObjectLoader.LoadGameObject("Effect/Prop/DunPai/DunPai");
        if (goDunPai)
        {
            UnityEngine.Object.Destroy(goDunPai);
        }

        // 预加载FeiDanBaoZha后销毁
        goFeidanboom = ObjectLoader.LoadGameObject("Effect/Prop/FeiDanBaoZha/FeiDanBaoZha");
        if (goFeidanboom)
        {
            UnityEngine.Object.Destroy(goFeidanboom);
        }
    }

    /// <summary>
    /// 为玩家创建特效
    /// </summary>
    /// <param name="player">玩家</param>
    private void CreateEffectToPlayer(Player player)
    {
        //获得玩家车辆
        if (player == null)
            return;
        // Players without a craft get no entry.
        CraftObject craftObject = player.GetPlayerCraft();
        if (craftObject == null)
            return;
        List<EffectUnit> listUnits = new List<EffectUnit>();
        EffectUnit effectUnit = null;
        //创建加速光圈
        if (player.IsHost())
        {
            // Only the host gets the speed-up unit; if it fails to build, the list stays empty and
            // the method returns without touching the dictionary.
            effectUnit = CreateSpeedUpEffect(craftObject);
            if (effectUnit != null)
                listUnits.Add(effectUnit);
        }

        CarEffectUnit effectUnitEx = null;
        if (listUnits.Count > 0)
        {
            effectUnitEx = new CarEffectUnit();
            effectUnitEx.mUnits = listUnits.ToArray();
        }
        else
        {
            return;
        }
        int playerId = player.GetPlayerId();
        // Overwrites an existing entry for the same id, because Add would throw on a duplicate
        // key.
        if (mDictCarEffect.ContainsKey(playerId))
            mDictCarEffect[playerId] = effectUnitEx;
        else
            mDictCarEffect.Add(playerId, effectUnitEx);
    }
    /// <summary>
    /// 创建加速光圈
    /// </summary>
    /// <param name="craftObject">车辆</param>
    private EffectUnit CreateSpeedUpEffect(CraftObject craftObject)
    {
        if (craftObject == null)
            return null;
        EffectUnit effectUnit = new EffectUnit();
        effectUnit.mEffectType = 1;
        // Slot 0 holds the left tail effect and slot 1 the right one; both must be filled for the
        // unit to be returned.
        SpeedUpEffect[] effects = new SpeedUpEffect[2];
        // Node paths are mEffectRootStr plus the node name, so a car model without that node under
        // that root gets no effect on that side.
        UnityEngine.Transform _attachNode = craftObject.FindNode(mEffectRootStr + "N2O_L_TAIL");
        UnityEngine.GameObject _effect = null;
        if (_attachNode)
        {
            _effect = ObjectLoader.LoadGameObject("CarEffect/jiasuweideng");
            if (_effect)
            {
                effects[0] = new SpeedUpEffect();
                effects[0].SetNative(_effect);
                // Hidden before attaching so the effect stays invisible until something shows it;
                // its lifetime is set to AIBase.ACC_TIME.
                effects[0].SetShow(false);
                effects[0].mLifeTime = AIBase.ACC_TIME;
                // AttachTo parents the object to the tail node and applies the stored local
                // position, rotation and scale; the position and rotation are left unset here, and
                // the scale is one from the CarEffect constructor.
                effects[0].AttachTo(_attachNode);
            }
        }
        UnityEngine.Transform _attachNode1 = craftObject.FindNode(mEffectRootStr + "N2O_R_TAIL");
        if (_attachNode1)
        {
            _effect = ObjectLoader.LoadGameObject("CarEffect/jiasuweideng");
            if (_effect)
            {
                effects[1] = new SpeedUpEffect();
                effects[1].SetNative(_effect);
                effects[1].SetShow(false);
                effects[1].mLifeTime = AIBase.ACC_TIME;
                effects[1].AttachTo(_attachNode1);
            }
        }
        // Returns null unless both sides were built, so a car with only one tail node gets no
        // speed-up unit at all.
        if (effects[0] != null && effects[1] != null)
        {
            effectUnit.mEffects = effects;
            return effectUnit;
        }
        else
        {
            return null;
        }
    }

	/// <summary>
    /// 逻辑入口
    /// </summary>
    public virtual void Main()
	{

	}
}
