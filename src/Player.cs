/*
 * Represents one racer: it wraps an optional craft, character and pet, and forwards movement, pose
 * and animation calls to them, with many calls falling back to zero, identity or false when no
 * craft is set. Props move through a single stored slot filled by AddStoreProp and consumed by
 * UseStoreProp, a list of active props that Update prunes once they finish, and an aiming prop.
 * PurgeProps, called from Terminate, destroys all three. Missile and bomb targets come from rank
 * order through GetPropTargetByRankNext, and registered listeners hear about prop pickups and use.
 * SetProperty maps numeric property codes to actions such as adding a prop, invincibility and
 * aim-effect counting, while many virtual hooks here are empty or return fixed defaults.
 */
using UnityEngine;
using System.Collections.Generic;    // 用于List

[System.Serializable]
public class Player : INotifyRaceState
{

    // 道具信息类

    [System.Serializable]
    private class PropSet
    {
        /// <summary>
        /// Props are kept in arrival order: GetProp peeks at index 0 and PopProp removes it, so the
        /// oldest prop comes out first; both return null when the list is empty.
        /// </summary>
        private List<Prop> mProps;

        public PropSet()
        {
            mProps = new List<Prop>();
        }
        public virtual int GetPropCount()
        {
            return mProps.Count;
        }
        public virtual void AddProp(Prop prop)
        {
            // Null props are dropped silently, so GetPropCount counts only real entries.
            if (prop == null) return;
            mProps.Add(prop);
        }
        public virtual Prop GetProp()
        {
            if (mProps.Count <= 0)
                return null;

            return mProps[0];
        }
        public virtual Prop PopProp()
        {
            if (mProps.Count <= 0) return null;
            Prop prop = mProps[0];
            mProps.RemoveAt(0);
            return prop;
        }
        public virtual void ClearProps()
        {
            // Each prop goes to the prop manager for destruction before the list is emptied,
            // whereas PopProp hands a prop back without destroying it.
            for (int i = 0; i < mProps.Count; i++)
            {
                G.PropMgr.DestroyProp(mProps[i]);
            }
            mProps.Clear();
        }
    }

	public static float RemoteDistance = 4.0f;
    // 玩家信息

    protected int mPlayerId;         // 玩家ID
    protected LocalAvatar mLocalAvatar;        // 玩家头像
    protected RaceInfo mRaceInfo;  // 游戏规则信息

    protected CraftBase mPlayerCraft;  // 玩家座驾对象
    protected CharacterObject mPlayerCharacter;
    protected PetObject mPlayerPet;

    protected List<IPlayerUsePropNotify> mUsePropNotifyList;
    protected List<IPlayerGetPropNotify> mGetPropNotifyList;
    /// <summary>
    /// This is a counter, not a flag: SetIncollidable adds or subtracts one, and IsIncollidable is
    /// true while it is above zero.
    /// </summary>
    protected int mIncollidableCount;
    /// <summary>
    /// Holds only 0 or 1, written by SetInvincibleToProp, and IsInvincibleToProp tests it for &gt;
    /// 0.
    /// </summary>
    protected int mInvinsibleToPropCount;            // 玩家是不是对道具无敌
    protected bool mIsPropTriggerable;        // 玩家道具可否触发

    protected int mMoneyCount;

    protected PlayerActionRecorder mRecorder;

    protected bool mIsBeingWatched;

    /// <summary>
    /// Single stored-prop slot that holds at most one prop: AddStoreProp replaces it, UseStoreProp
    /// and PurgeProps clear it, and GetStorePropCount reports 1 or 0 from it.
    /// </summary>
    public Prop mStoreProps;
    /// <summary>
    /// Running props; UpdateProp destroys finished or null entries and removes them each frame.
    /// </summary>
    public List<Prop> mActiveProps;
    /// <summary>
    /// Set by UseStoreProp when a missile or bomb enters aiming instead of launching.
    /// </summary>
    public Prop mAimingProp;
    /// <summary>
    /// Id of the co-effect created by CreateInvincibleEffect; 0 means none is tracked.
    /// </summary>
    protected int mInvinsibleEffect;

    public float mRecDuration;              // 数据发送间隔
    public float mAvgRecDuration;
    public float mTotalRecDuration;
    public int mRecCount;

    public float mRecTime;

    /// <summary>
    /// The recorder, avatar, race info and both listener lists are created here, so later calls use
    /// them without null checks; craft, character and pet start null and need their setters.
    /// AddZoneDetector is virtual, so an override runs here before a subclass constructor body has
    /// assigned its own fields.
    /// </summary>
    public Player(int id)
    {
        mIsPropTriggerable = true;
        mActiveProps = new List<Prop>();
        mPlayerId = id;
        mRecorder = new PlayerActionRecorder();
        mLocalAvatar = new LocalAvatar();
        mRaceInfo = new RaceInfo();
        mPlayerCraft = null;
        mPlayerCharacter = null;
        mPlayerPet = null;
        mUsePropNotifyList = new List<IPlayerUsePropNotify>();
        mGetPropNotifyList = new List<IPlayerGetPropNotify>();
        AddZoneDetector();
    }

    // 玩家效果加成

    public virtual int GetBaseScore()
    {
        if (mRecorder == null)
            return 0;

        // The score comes from the recorder, which combines the selected car's stats with the
        // money and item-use tallies this class feeds it.
        return mRecorder.GetRecorderScore();
    }

    public virtual void UpdateUseItemCount()
    {
        mRecorder.UpdateUseItem();
    }

    public virtual PlayerActionRecorder GetRecorder()
    {
        return mRecorder;
    }

    public virtual void UpdateHitHinder()
    {
        mRecorder.UpdateHitHinder();
    }

    /// <summary>
    /// The amount goes into the money total, but the recorder counts only one pickup per call:
    /// AddMoney(50) raises mMoneyCount by 50 and the recorder's count by 1.
    /// </summary>
    public virtual void AddMoney(int money)
    {
        mMoneyCount += money;
        mRecorder.UpdateMoneyCount();
    }

    public virtual int GetMoney()
    {
        return mMoneyCount;
    }

    public virtual void MakePropTriggerable(bool on)
    {
        mIsPropTriggerable = on;
    }

    public virtual bool IsPropTriggerable()
    {
        return mIsPropTriggerable;
    }

    /// <summary>
    /// Every held prop is destroyed first, then the RemoveZoneDetector hook runs as the counterpart
    /// of AddZoneDetector in the constructor.
    /// </summary>
    public virtual void Terminate()
    {
        PurgeProps();
        RemoveZoneDetector();
    }

    public virtual Vector4 GetCurrentTerrainColor()
    {
        if (mPlayerCraft == null)
            return Vector4.zero;

        return mPlayerCraft.GetCurrentTerrainColor();
    }

    protected virtual void AddZoneDetector()
    {
    }

    protected virtual void RemoveZoneDetector()
    {
    }

    /** 删除 AimingProp 的时候使用 */
    public virtual void RemoveAimingProp()
    {
    }

    // 玩家座驾对象访问接口

    public virtual bool IsEnable()
    {
        if (mPlayerCraft == null)
            return false;

        return mPlayerCraft.IsEnable();
    }
    /// <summary>
    /// Enables the craft logic and also toggles its object's active state through the ObjectBase
    /// view; without a craft it does nothing.
    /// </summary>
    public virtual void SetEnable(bool enable)
    {
        if (mPlayerCraft != null)
        {
            mPlayerCraft.SetEnable(enable);
            ((ObjectBase)mPlayerCraft).SetActive(enable);
        }
    }
    public virtual int GetPlayerId()
    {
        return mPlayerId;
    }
    public virtual LocalAvatar GetLocalAvatar()
    {
        return mLocalAvatar;
    }
    public virtual void SetPlayerPet(PetObject pet)
    {
        mPlayerPet = pet;
    }
    public virtual void SetPlayerCharacter(CharacterObject character)
    {
        mPlayerCharacter = character;
    }
    public virtual CharacterObject GetPlayerCharacter()
    {
        return mPlayerCharacter;
    }
    public virtual ECharAnim GetPlayingCharacterAnim()
    {
        if (mPlayerCharacter == null)
            return ECharAnim.none;

        return mPlayerCharacter.GetPlayingAnimation();
    }
    /// <summary>
    /// Returns false here; IsPlayingCharAime is the variant that queries the character.
    /// </summary>
    public virtual bool IsPlayCharacterAnim(ECharAnim anim)
    {
        return false;
    }
    public virtual void PlayCharacterAnim(ECharAnim anim)
    {
        if (mPlayerCharacter != null)
        {
			mPlayerCharacter.PlayAnimation(anim);
        }
    }
	public virtual void PlayCharacterAnimSmooth(ECharAnim anim)
	{
		if (mPlayerCharacter != null)
		{
			mPlayerCharacter.PlayAnimationSmooth(anim);
		}
	}
	/// <summary>
	/// The craft must be a CraftObject; the cast throws if another CraftBase type is attached.
	/// </summary>
	public virtual void PlayCraftAnimSmooth(ECraftAnim anim)
	{
		if (mPlayerCraft != null)
		{
			((CraftObject)mPlayerCraft).PlayAnimationSmooth(anim);
		}
	}
	/// <summary>
	/// Integer overloads cast to the enum unchecked, so any int passes through even when no named
	/// member matches.
	/// </summary>
	public virtual void PlayCharacterAnimSmooth(int anim)
	{
		if (mPlayerCharacter != null)
		{
			mPlayerCharacter.PlayAnimationSmooth((ECharAnim)anim);
		}
	}
	public virtual void PlayCraftAnimSmooth(int anim)
	{
		if (mPlayerCraft != null)
		{
			((CraftObject)mPlayerCraft).PlayAnimationSmooth((ECraftAnim)anim);
		}
	}
	public virtual void StopCharacterAnimSmooth(ECharAnim anim)
	{
		if (mPlayerCharacter != null)
		{
			mPlayerCharacter.StopAnimation(anim);
		}
	}
    public virtual void StopCraftAnim(ECraftAnim anim)
    {
        if (mPlayerCraft != null)
        {
            ((CraftObject)mPlayerCraft).StopAnimation(anim);
        }
    }
	public virtual void StopCharacterAnim(int anim)
	{
		if (mPlayerCharacter != null)
		{
			mPlayerCharacter.StopAnimation(anim);
		}
	}
	public virtual void StopCraftAnimSmooth(int anim)
	{
		if (mPlayerCraft != null)
		{
			((CraftObject)mPlayerCraft).StopAnimation(anim);
		}
	}
    public virtual bool IsPlayingCharAime(ECharAnim anim)
    {
        if (mPlayerCharacter == null)
        {
            return false;
        }
        return mPlayerCharacter.IsPlayingAnimation2(anim);
    }
    /// <summary>
    /// The craft must be non-null, because it is immediately linked back to this player.
    /// </summary>
    public virtual void SetPlayerCraft(CraftBase craft)
    {
        mPlayerCraft = craft;
        mPlayerCraft.SetPlayer(this);
    }
    public virtual CraftBase GetPlayerCraft()
    {
        return mPlayerCraft;
    }
    /// <summary>
    /// Both character and craft must be set or nothing happens, so call this after
    /// SetPlayerCharacter and SetPlayerCraft.
    /// </summary>
    public virtual void AttachCharacterToCraft()
    {
        if (mPlayerCharacter != null && mPlayerCraft != null)
            mPlayerCharacter.AttachToCraftObject((CraftObject)mPlayerCraft);
    }
    /// <summary>
    /// Unlike GetPosition, there is no null check here, so a craft must be set.
    /// </summary>
    public virtual Vector3 GetPlayerCraftPosition()
    {
        return mPlayerCraft.GetPosition();
    }
    public virtual RaceInfo GetRaceInfo()
    {
        return mRaceInfo;   
    }
    public virtual void SetRaceCurrentLapTime(float time)
    {
        mRaceInfo.mCurLapTime = time;
    }
    public virtual void SetRaceBestLapTime(float time)
    {
        mRaceInfo.mBestLapTime = time;
    }
    public virtual void SetRaceCurrentLap(int lap)
    {
        mRaceInfo.mCurLap = lap;
    }
    public virtual void SetRaceCurrentCheckPoint(int id)
    {
        mRaceInfo.mCurCheckPointID = id;
    }
    public virtual void SetRaceIsFinished(bool isFinish, float totalTime)
    {
        mRaceInfo.SetFinish(isFinish);
        mRaceInfo.SetTotalFinishTime(totalTime);
    }
    public virtual bool GetRaceIsFinished()
    {
        return mRaceInfo.mIsFinish;
    }
    /// <summary>
    /// Derived from IsHost, so in this class it returns false.
    /// </summary>
    public virtual bool IsBeingWatched()
    {
        return IsHost();
    }
    public virtual void SetBeingWatched(bool on)
    {
        mIsBeingWatched = on;
    }

    public virtual bool IsHost()
    {
        return false;
    }
    public virtual bool IsShadow()
    {
        return false;
    }
    public virtual bool IsRemote()
    {
        return false;
    }
    public virtual bool IsReplay()
    {
        return false;
    }

    /// <summary>
    /// Velocity is rotated by the inverse of GetDeRollRotation and its z is taken as forward speed.
    /// That rotation is identity here, so a velocity of (3, 0, 4) gives 4; overriding
    /// GetDeRollRotation changes the frame.
    /// </summary>
    public virtual float GetCurForwardSpeed()
    {
        return (Quaternion.Inverse(GetDeRollRotation()) * GetVelocity()).z;
    }

    public virtual Vector3 GetVelocity()
    {
        if (mPlayerCraft == null)
            return Vector3.zero;

        return mPlayerCraft.GetVelocity();
    }

    public virtual Vector3 GetRotVelocity()
    {
        return Vector3.zero;
    }

    public virtual Vector3 GetForce()
    {
        return Vector3.zero;
    }

    public virtual float GetCurSpeed()
    {
        if (mPlayerCraft == null) return 0;
        return mPlayerCraft.GetCurSpeed();
    }

    public virtual float GetCurShowSpeed()
    {
        if (mPlayerCraft == null) return 0;

        return mPlayerCraft.GetCurShowSpeed();
    }

    public virtual bool IsAI()
    {
        return false;
    }

    public virtual Vector3 GetDirection()
    {
        if (mPlayerCraft == null)
            return Vector3.zero;

        // Forward normal comes from the craft's ObjectBase view, or the zero vector without a
        // craft.
        return ((ObjectBase)mPlayerCraft).GetForwardNormal();
    }

    public virtual Vector3 GetRight()
    {
        return Vector3.right;
    }

    public virtual Quaternion GetDeRollRotation()
    {
        return Quaternion.identity;
    }

    public virtual Vector3 GetPosition()
    {
        if (mPlayerCraft == null)
            return Vector3.zero;

        return mPlayerCraft.GetPosition();
    }

    public virtual Quaternion GetRotation()
    {
        if (mPlayerCraft == null)
            return Quaternion.identity;

        return mPlayerCraft.GetRotation();
    }

    public virtual float GetRollTobase()
    {
        if (mPlayerCraft == null) return 0;

        return mPlayerCraft.GetRollTobase();
    }
    public virtual int GetPing()
    {
        return 0;
    }
    public virtual void SetVelocity(Vector3 vel)
    {
        if (mPlayerCraft != null)
            mPlayerCraft.SetVelocity(vel);
    }

    public virtual void SetPosition(Vector3 pos)
    {
        if (mPlayerCraft != null)
            mPlayerCraft.SetPosition(pos);
    }

    public virtual void SetOnceOnlyForce(Vector3 vec)
    {
        if (mPlayerCraft != null)
        {
            mPlayerCraft.SetOnceOnlyForce(vec);
        }
    }

    public virtual void SetRotation(Quaternion qua)
    {
        if (mPlayerCraft != null)
            ((ObjectBase)mPlayerCraft).SetRotation(qua);
    }

    public virtual void SetTargetRotation(Quaternion qua, float deltaTime)
    {
    }

    /// <summary>
    /// Per-frame order: the craft moves first, then finished props are pruned, then the shadow and
    /// finish hooks run and see the pruned list.
    /// </summary>
    public virtual void Update(float deltaTime)
    {
        if (mPlayerCraft != null)
            mPlayerCraft.Update(deltaTime);
        UpdateProp();
        UpdateShadow();
        UpdateFinish(deltaTime);
    }

    public virtual void UpdateFinish(float deltaTime)
    {
    }

    public virtual void UpdateShadow()
    {
    }

    protected virtual void UpdateController(float deltaTime)
    {
    }

    protected virtual void UpdateSampleReport(float deltaTime)
    {
    }

    /// <summary>
    /// The stored prop is terminated and the change hook notified, then every active prop and the
    /// aiming prop go to the prop manager, leaving all three slots empty.
    /// </summary>
    public virtual void PurgeProps()
    {
        if (mStoreProps != null)
            mStoreProps.Terminate();

        mStoreProps = null;
        OnStorePropChange();

        for (int i = 0; i < mActiveProps.Count; i++)
            G.PropMgr.DestroyProp(mActiveProps[i]);

        mActiveProps.Clear();

        G.PropMgr.DestroyProp(mAimingProp);

        mAimingProp = null;
    }

    /// <summary>
    /// templateID picks the branch, and mStoreProps is only inspected on the missile/bomb branch.
    /// It returns false, keeping the stored prop, when nothing is stored or a branch refuses; other
    /// paths clear the slot and return true, including unknown ids that fall to default.
    /// </summary>
    public virtual bool UseStoreProp(int templateID)
    {
        if (mStoreProps == null)
            return false;


        switch (templateID)
        {
            case (int)gs.InWhichType.ePropLightSpeed:
                // Speed-up fires only when the craft AI is not already boosting, has control
                // enabled and has not lost control; otherwise the prop stays stored.
                if ((GetPlayerCraft().GetCarAi().IsSpeedUp == false)
            && (GetPlayerCraft().GetCarAi().EnableControl == true)
            && (GetPlayerCraft().GetCarAi().LostControl == false))
                {
                    GetPlayerCraft().SpeedUp();
                }
                else
                    return false;
                break;
            case (int)gs.InWhichType.ePropNoCollision:
                // Usable only while the craft still collides; during an active no-collision state
                // it is refused and stays stored.
                if (GetPlayerCraft().CanCollision())
                {
                    GetPlayerCraft().SetCanCollision(false);
                }
                else
                    return false;
                break;
            case (int)gs.InWhichType.ePropInvincible:
                {
                    // The bool result is ignored, and the slot is cleared below whether or not an
                    // effect was created.
                    CreateInvincibleEffect();
                }
                break;
            case (int)gs.InWhichType.ePropMissile:  // 导弹
            case (int)gs.InWhichType.ePropBobm:
                Prop prop = mStoreProps;

                if (prop == null)
                    return false;

                // Refused when an eSame-mutex prop with this template is already active, or, for
                // missiles, when GetPropTargetByRankNext returns 0.
                if (!CheckPropCompatible(prop))
                    return false;

                if (!CheckPropTargetAvailable(prop))
                    return false;

                // Listeners are told before the prop launches or starts aiming, using the target
                // id the prop holds at this point.
                NotifyUsePropNotify(prop.GetTemplate().mID, prop.GetTargetID());
                
                OnStorePropChange();

                // A prop that can start aiming becomes the aiming prop instead of joining the
                // active list; the stored slot is still cleared after the switch.
                if (IsPropAbleToStartAim(prop))
                {
                    mAimingProp = prop;
                    break;
                }

                // The host launches unless it holds rank 1. Any other player launches only when
                // the host is its next-ranked target and it is not rank 1; otherwise the prop
                // leaves the slot without being activated here.
                if (IsHost())
                {
                    if (G.PlayerRankMgr.GetPlayerRank(GetPlayerId()) != 1)
                    {
                        AddActiveProp(prop);
                    }
                }
                else
                {
                    if (G.PlayerMgr.GetHostPlayer().GetPlayerId() == GetPropTargetByRankNext()
                        && (1 != G.PlayerRankMgr.GetPlayerRank(GetPlayerId())))
                        AddActiveProp(prop);
                }

                break;
            default:
                break;
        }

        mStoreProps = null;
        OnStorePropChange();
        return true;
    }

    public virtual int GetStorePropCount(int templateID)
    {
        // templateID is ignored: the result is 1 whenever any prop is stored, since the slot holds
        // one prop.
        return mStoreProps != null ? 1 : 0;
    }

    public virtual Prop GetAimingProp()
    {
        return mAimingProp;
    }

    public virtual bool CreateMissile()
    {
        // A player at rank 1 gets no missile.
        if (1 == G.PlayerRankMgr.GetPlayerRank(GetPlayerId()))
        return false;

        PropDesc desc = new PropDesc();
        desc.mTemplateID = (int)gs.InWhichType.ePropMissile;
        desc.mExecutorType = (int)PropControllerType.ePlayer;
        desc.mExecutorID = mPlayerId;
        desc.mInitialPipelineState = (int)PropPipelineState.eActive;
        // The missile goes straight into the active list in eActive state, bypassing the stored
        // slot, and AddActiveProp picks its target.
        Prop prop = G.PropMgr.CreateProp(desc);

        if (prop == null)
            return false;

        AddActiveProp(prop);
        return true;
    }

    /// <summary>
    /// Builds a prop owned by this player and puts it in the single slot, replacing any current
    /// one; nothing changes if the manager returns null. The 0.5 pickup effect, attached to the car
    /// body, appears only for the host with showEffect set, and then the change hook runs and
    /// get-prop listeners receive the template id.
    /// </summary>
    public virtual void AddStoreProp(int templateID, bool showEffect)
    {
        PropDesc desc = new PropDesc();
        desc.mTemplateID = templateID;
        desc.mExecutorType = (int)PropControllerType.ePlayer;
        desc.mExecutorID = mPlayerId;
        desc.mInitialPipelineState = (int)PropPipelineState.eActive;

        Prop prop = G.PropMgr.CreateProp(desc);

        if (prop == null)
            return;

        mStoreProps = prop;


        if (showEffect && IsHost())
        {
            int fx = G.EffectMgr.CreateLifeTimeEffect("getMoney", Vector3.zero, Vector3.zero, 0.5f);
            Effect effect = G.EffectMgr.GetEffect(fx);

            if (effect != null)
            {
                effect.AttachTo(((CraftObject)GetPlayerCraft()).GetCarBodyNode());
            }
        }


        OnStorePropChange();

        NotifyGetPropNotify(prop.GetTemplate().mID);
    }

    /// <summary>
    /// Invincibility is handled as an effect rather than a prop and returns early. Other templates
    /// start in eRunning state, and the targetType and targetID given here are overwritten by
    /// AddActiveProp(Prop).
    /// </summary>
    public virtual void AddActiveProp(int templateID, int targetType, int targetID)
    {
        if ((int)gs.InWhichType.ePropInvincible == templateID)
        {
            CreateInvincibleEffect();
            return;
        }

        PropDesc desc = new PropDesc();
        desc.mTemplateID = templateID;
        desc.mExecutorType = (int)PropControllerType.ePlayer;
        desc.mExecutorID = mPlayerId;
        desc.mTargetType = targetType;
        desc.mTargetID = targetID;
        desc.mInitialPipelineState = (int)PropPipelineState.eRunning;

        Prop prop = G.PropMgr.CreateProp(desc);

        if (prop == null)
            return;

        AddActiveProp(prop);
    }

    /// <summary>
    /// The target type is forced to player; missiles and bombs target GetPropTargetByRankNext and
    /// every other prop targets this player. StartProcess runs after targeting, and every prop
    /// except light speed plays the use-item animation.
    /// </summary>
    public virtual void AddActiveProp(Prop prop)
    {
        mActiveProps.Add(prop);
        prop.SetTargetType((int)PropControllerType.ePlayer);

        if ((prop.GetTemplate().mID == (int)gs.InWhichType.ePropMissile)
            || (prop.GetTemplate().mID == (int)gs.InWhichType.ePropBobm))
            prop.SetTargetID((uint)GetPropTargetByRankNext());
        else
            prop.SetTargetID((uint)GetPlayerId());

        prop.StartProcess();

        if (prop.GetTemplate().mID != (int)gs.InWhichType.ePropLightSpeed)
            PlayCharacterAnimSmooth(ECharAnim.useitem);
    }

    protected virtual bool CheckPropTargetAvailable(Prop prop)
    {
        return !((prop.GetTemplate().mID == (int)gs.InWhichType.ePropMissile)
            && (GetPropTargetByRankNext() == 0));
    }

    /// <summary>
    /// Walks the rank list downward from index curRank - 1 and returns the first id that is not
    /// this player's. With rank 3 and three entries, index 2 is checked first, and if it is this
    /// player, index 1 is returned. The result is 0 when nothing qualifies, such as rank 1 whose
    /// index 0 is itself, or a rank outside the list bounds.
    /// </summary>
    protected virtual int GetPropTargetByRankNext()
    {
        int curRank = G.PlayerRankMgr.GetPlayerRank(GetPlayerId());
        List<Player> players = G.PlayerRankMgr.GetRankPlayerList();
        for (int i = curRank - 1; i >= 0 && i < players.Count; --i)
        {
            if (players[i].GetPlayerId() != GetPlayerId())
                return players[i].GetPlayerId();
        }

        return 0;
    }

    public virtual bool CreateInvincibleEffect()
    {
        // While already invincible, nothing is created and the result is false. Otherwise two
        // co-effects start, one targeting this player with its id kept for DestroyInvincibleEffect
        // and one with this player as executor, and one item use is counted;
        // mInvinsibleToPropCount is not set here.
        if (!IsInvincibleToProp())
        {

            CoEffectDesc desc = new CoEffectDesc();
            desc.mTemplateID = EffectFactory.OP_START_ID + 11;    // fx for operation effect.
            desc.mRTParamInt.Add("RTTI_EATargetType0", (int)PropControllerType.ePlayer);
            desc.mRTParamUInt.Add("RTTI_EATargetID0", (uint)GetPlayerId());
            mInvinsibleEffect = G.EffectMgr.CreateCoEffect(desc);

            CoEffectDesc desc1 = new CoEffectDesc();
            desc1.mTemplateID = EffectFactory.PROP_START_ID + 2;       // fx for prop effect.
            desc1.mRTParamUInt.Add("RTTI_EAExecutorID0", (uint)GetPlayerId());
            G.EffectMgr.CreateCoEffect(desc1);
            UpdateUseItemCount();
            return true;
        }

        return false;
    }

    protected virtual CoEffect GetInvincibleEffect()
    {
        return G.EffectMgr.GetCoEffect(mInvinsibleEffect);
    }

    /// <summary>
    /// The tracked effect is force-finished if the manager still has it, and the id is then
    /// dropped.
    /// </summary>
    protected virtual void DestroyInvincibleEffect()
    {
        CoEffect effect = GetInvincibleEffect();
        if (effect != null)
            effect.ForceFinish();

        mInvinsibleEffect = 0;
    }

    /// <summary>
    /// This is not a counter: enabling sets 1, while disabling sets 0 and ends the invincible
    /// effect, so one disable cancels any number of enables.
    /// </summary>
    public virtual void SetInvincibleToProp(bool enable)
    {
        if (enable)
            mInvinsibleToPropCount = 1;
        else
        {
            DestroyInvincibleEffect();
            mInvinsibleToPropCount = 0;
        }
    }

    public virtual bool IsInvincibleToProp()
    {
        return mInvinsibleToPropCount > 0;
    }

    /// <summary>
    /// Each enable must be balanced by a disable: two enables and one disable leave a count of 1,
    /// still incollidable. Extra disables push the count below zero, and it then stays false until
    /// enables lift it above zero.
    /// </summary>
    public virtual void SetIncollidable(bool enable)
    {
        if (enable)
            mIncollidableCount++;
        else
            mIncollidableCount--;
    }

    public virtual bool IsIncollidable()
    {
        return mIncollidableCount > 0;
    }

    protected virtual void UpdateProp()
    {
        // Indices are collected first and removed in reverse so earlier ones stay valid; with
        // marks at 1 and 3, index 3 is removed before index 1. Null entries are also passed to
        // DestroyProp.
        List<int> toBeRemove = new List<int>();
        for (int i = 0; i < mActiveProps.Count; i++)
        {
            Prop prop = mActiveProps[i];
            if (prop == null || prop.IsFinished())
            {
                G.PropMgr.DestroyProp(prop);
                toBeRemove.Add(i);
            }
        }
        for (int i = toBeRemove.Count - 1; i >= 0; --i)
            mActiveProps.RemoveAt(toBeRemove[i]);
    }

    protected virtual bool IsPropUsableInRace()
    {
        return true;
    }

    protected virtual void TickAimingProp()
    {

    }

    protected virtual bool CheckPropCompatible(Prop prop)
    {
        if (prop == null)
            return false;

        PropTemplate propTempl = prop.GetTemplate();
        if (propTempl == null)
            return false;

        // Only eSame templates are checked, and such a prop is refused while any active prop
        // shares its template id; other mutex types pass.
        if (propTempl.mMutexType == (int)gs.InMutexType.eSame)
        {
            for (int i = 0; i < mActiveProps.Count; i++)
            {
                Prop p = mActiveProps[i];
                if (p != null)
                {
                    PropTemplate pTempl = p.GetTemplate();
                    if (pTempl != null)
                    {
                        if (pTempl.mID == propTempl.mID)
                            return false;
                    }
                }
            }
        }

        return true;
    }

    protected virtual bool IsPropAbleToStartAim(Prop prop)
    {
        return prop.StartAim();
    }

    protected virtual bool IsPropAbleToEndAim(Prop prop)
    {
        return prop.EndAim();
    }

    protected virtual void OnStorePropChange()
    {

    }

    /// <summary>
    /// Numeric command dispatcher: template ids arrive as floats and are truncated to int, and flag
    /// codes treat 0 as false and other values as true, except NOTIFY_ATTACKING, where 0 means
    /// show. Unknown codes are ignored.
    /// </summary>
    public virtual void SetProperty(int pType, float pValue)
    {
        switch (pType)
        {
            case (int)PLAYER_PROPERTY.PLAYER_PROP_ADD_A_PROP:
                AddStoreProp((int)pValue, true);
                break;
            case (int)PLAYER_PROPERTY.PLAYER_PROP_BE_INVINSIBLE:
                SetInvincibleToProp(pValue == 0 ? false : true);
                break;
            case (int)PLAYER_PROPERTY.PLAYER_PROP_HIDDEN_EFFECT:
                BlindOthers();
                break;
            case (int)PLAYER_PROPERTY.PLAYER_PROP_ACTIVATE_PROP:
                NotifyPropActive(pValue);
                break;
            case (int)PLAYER_PROPERTY.PLAYER_PROP_DEACTIVATE_PROP:
                DeactivateProp((int)pValue);
                break;
            case (int)PLAYER_PROPERTY.PLAYER_PROP_INCOLLIDABLE:
                SetIncollidable(pValue == 0 ? false : true);
                break;
            case (int)PLAYER_PROPERTY.PLAYER_PROP_NOTIFY_ATTACKING:
                NotifyAttacking(pValue == 0 ? true : false);
                break;
            default:
                return;
        }       
    }

    /// <summary>
    /// Shared by NotifyAttacking and ChangeAimState: a count of aim notifications and the id of the
    /// one co-effect shown while that count is 1.
    /// </summary>
    int mAimedNum = 0;
    int mAimedEffectID = 0;
    /// <summary>
    /// Runs for the host only: show true lowers the count and false raises it. The effect is
    /// created on the move from 0 to 1 when no id is held, and finished on the move from 1 to 0; a
    /// move such as 1 to 2 changes only the count.
    /// </summary>
    protected virtual void NotifyAttacking(bool show)
    {
        if(IsHost())
        {
            int oldAimedNum = mAimedNum;
            mAimedNum += show ? -1 : 1;

            if(oldAimedNum == 0 && mAimedNum == 1 && mAimedEffectID == 0)
            {   
                CoEffectDesc desc = new CoEffectDesc();
                desc.mTemplateID = EffectFactory.AIM_START_ID + 3;          // fx for effect.
                desc.mRTParamInt.Add("RTTI_EATargetType0", (int)PropControllerType.ePlayer);
                desc.mRTParamUInt.Add("RTTI_EATargetID0", (uint)GetPlayerId());
                mAimedEffectID = G.EffectMgr.CreateCoEffect(desc);
            }

            if(oldAimedNum == 1 && mAimedNum == 0)
            {
                CoEffect coEff = G.EffectMgr.GetCoEffect(mAimedEffectID);
                if (coEff != null)
                    coEff.ForceFinish();

                mAimedEffectID = 0;
            }
        }
    }

    /// <summary>
    /// Asks each active prop with this template to finish; UpdateProp removes it from the list
    /// later.
    /// </summary>
    protected virtual void DeactivateProp(int propType)
    {
        for (int i = 0; i < mActiveProps.Count; i++)
        {
            Prop prop = mActiveProps[i];
            if (prop.GetTemplate().mID == propType)
                prop.ForceToFinish();
        }
    }

    protected virtual void NotifyPropActive(float propTemplateID)
    {
        G.PropActiveMgr.NotifyPropActive(this, propTemplateID);
    }

    // Use prop notification

    public virtual void RegisterUsePropNotify(IPlayerUsePropNotify usePropNotify)
    {
        // Duplicate registrations are ignored by reference comparison, so each listener is called
        // once per notification.
        for (int i = 0; i < mUsePropNotifyList.Count; i++)
            if (mUsePropNotifyList[i] == usePropNotify)
                return;

        mUsePropNotifyList.Add(usePropNotify);
    }

    public virtual void UnRegisterUsePropNotify(IPlayerUsePropNotify usePropNotify)
    {
        mUsePropNotifyList.Remove(usePropNotify);
    }

    public virtual void NotifyUsePropNotify(int templateID, int targetID)
    {
        for (int i = 0; i < mUsePropNotifyList.Count; i++)
            mUsePropNotifyList[i].OnUseProp(templateID, targetID);
    }

    public virtual void RegisterGetPropNotify(IPlayerGetPropNotify getPropNotify)
    {
        for (int i = 0; i < mGetPropNotifyList.Count; i++)
            if (mGetPropNotifyList[i] == getPropNotify)
                return;

        mGetPropNotifyList.Add(getPropNotify);
    }

    public virtual void UnRegisterGetPropNotify(IPlayerGetPropNotify getPropNotify)
    {
        mGetPropNotifyList.Remove(getPropNotify);
    }

    public virtual void NotifyGetPropNotify(int templateID)
    {
        for (int i = 0; i < mGetPropNotifyList.Count; i++)
            mGetPropNotifyList[i].OnGetProp(templateID);
    }

    /// <summary>
    /// Only invincibility is readable, as 1 or 0; every other code returns 0.
    /// </summary>
    public virtual float GetProperty(int pType)
    {
        switch (pType)
        {
            case (int)PLAYER_PROPERTY.PLAYER_PROP_BE_INVINSIBLE:
                return IsInvincibleToProp() ? 1 : 0;
        }
        return 0;
    }

    /// <summary>
    /// Uses the craft's transform against the current checkpoint and falls back to the raw position
    /// when no level is loaded; a craft must be set.
    /// </summary>
    public virtual Vector3 GetCPLocation(float distance, bool random)
    {
        Vector3 position = ((ObjectBase)GetPlayerCraft()).GetNative().position;

        Level curLevel = G.LevelMgr.GetCurrentLevel();
        if (curLevel != null)
        {
            return curLevel.GetLocationFromCheckPoint(GetRaceInfo().mCurCheckPointID, position, distance, random);
        }
        else
        {
            return position;
        }
    }

    /// <summary>
    /// Unlike GetCPLocation and GetCPID, a missing craft or transform is guarded here and yields
    /// identity.
    /// </summary>
    public virtual Quaternion GetCPRotation(float distance, bool random)
    {    
        CraftBase craft = GetPlayerCraft();

        if (craft == null)
        {
            return Quaternion.identity;
        }

        if (((ObjectBase)craft).GetNative() == null)
        {
            return Quaternion.identity;
        }
        Vector3 position = ((ObjectBase)craft).GetNative().position;

        Level curLevel = G.LevelMgr.GetCurrentLevel();
        if (curLevel != null)
        {
            return curLevel.GetRotationFromCheckPoint(GetRaceInfo().GetCurCheckPointID(), position, distance, random);
        }
        else
        {
            return Quaternion.identity;
        }
    }

    /// <summary>
    /// Returns 0 when no level is loaded.
    /// </summary>
    public virtual int GetCPID(float distance, bool random)
    {
        Vector3 position = ((ObjectBase)GetPlayerCraft()).GetNative().position;

        Level curLevel = G.LevelMgr.GetCurrentLevel();
        if (curLevel != null)
        {
            return curLevel.GetCPIDFromCheckPoint(GetRaceInfo().mCurCheckPointID, position, distance, random);
        }
        else
        {
            return 0;
        }
    }

    public virtual void BlindOthers()
    {

    }

    /// <summary>
    /// Compares remaining race distance with each other player, and 10000 is returned when the list
    /// is null or holds no other player. With own 500 and others 450 and 620, abs gives gaps of 50
    /// and 120, so 50; signed gives -50 and 120, so -50.
    /// </summary>
    public virtual float GetNearestDistance(bool abs)
    {
        float nearestDistance = 10000;
        List<Player> playerList = G.PlayerMgr.GetAllPlayerList();
        if (playerList == null)
        {
            return nearestDistance;
        }
        for (int i = 0; i < playerList.Count; ++i)
        {
            Player otherPlayer = playerList[i];
            if (otherPlayer == this)
            {
                continue;
            }

            float deltaDis = otherPlayer.GetRaceInfo ().mRestDistance - mRaceInfo.mRestDistance;
            deltaDis = abs == true ? Mathf.Abs(deltaDis) : deltaDis;
            if (nearestDistance > deltaDis)
            {
                nearestDistance = deltaDis;
            }
        }
        return nearestDistance;
    }

	public virtual int GetRoomPos()
	{
		return 0;
	}

	public virtual void NRS_RaceStart()
	{

	}
	
	public virtual void NRS_RaceEnd()
	{
	
	}
	
	public virtual void NRS_UpdatePlayerList()
	{
	
	}

    /// <summary>
    /// Uses the same counter as NotifyAttacking but is not limited to the host: nonzero state
    /// raises it and zero lowers it. A different aim effect is created on 0 to 1 and destroyed
    /// through the manager on 1 to 0.
    /// </summary>
    public virtual void ChangeAimState(byte state)
    {
        int oldAimedNum = mAimedNum;
        mAimedNum += (state != 0 ? 1 : -1);

        if (oldAimedNum == 0 && mAimedNum == 1)
        {
            CoEffectDesc desc = new CoEffectDesc();
            desc.mTemplateID = EffectFactory.AIM_START_ID + 1;          // fx for aim effect.
            desc.mRTParamInt.Add("RTTI_EATargetType0", (int)PropControllerType.ePlayer);
            desc.mRTParamUInt.Add("RTTI_EATargetID0", (uint)GetPlayerId());
            mAimedEffectID = G.EffectMgr.CreateCoEffect(desc);
        }

        if (oldAimedNum == 1 && mAimedNum == 0)
        {
            G.EffectMgr.DestroyCoEffect(mAimedEffectID);
            mAimedEffectID = 0;
        }
    }

	public virtual void SendSample()
	{
	}

	public virtual void StartFinish()
	{
	}

    /// <summary>
    /// Runs only once, needs a craft with a transform, and copies the avatar name at this moment,
    /// so a later SetName does not change the label.
    /// </summary>
    public virtual void CreateDisplayName()
    {
        if (mDisplayName != null)
            return;

        mDisplayName = new ObjectText("Effect/Craft/Name", "Effect/Craft/NameBlack");

        Transform nativeTransform = ((ObjectBase)GetPlayerCraft()).GetNative();
        mDisplayName.SetTarget(nativeTransform, new Vector2(0, 30));
        mDisplayName.SetText(mLocalAvatar.mName);
    }

    /// <summary>
    /// Does nothing until CreateDisplayName has built the label.
    /// </summary>
    public virtual void DisplayName(bool on)
    {
        if (mDisplayName == null)
            return;

        mDisplayName.Show(on);

    }

    ObjectText mDisplayName;
    void UpdateName()
    {
        if (mDisplayName == null)
            return;

        mDisplayName.Update();
    }

    public virtual void Main()
    {
    }
}
