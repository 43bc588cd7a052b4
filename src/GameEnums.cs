/// <summary>
/// Defines the integer codes shared across the game for sounds, tutorial steps, effects, props,
/// zones, replay events, server messages and update actions. Members without an explicit value
/// count up from 0 by position, so inserting one shifts every later value. Some enums use powers of
/// two so values can be combined bitwise, and a few end in a Max member that serves as a count.
/// </summary>
public enum ESndGameSound {
	None,
	Drift,
	ResetTag,
	Finish,
	NotFinish,
	BeginCountDown_Ding,
	BeginCountDown_Over,
	FinishCountDown_Ding,
	FinishCountDown_Over,
	TaskBeginTips,
	TaskSucceed,
	Engine,
	N2o,
	MiniN2o,
	Collided,
	Key_Up,
	Key_Down,
	Key_Left,
	Key_Right,
	Key_PaSheng,
	PickProp,
	Prop_BaoZha,
	Prop_BeiMiaoZhun,
	Prop_DaoDanFeiXing,
	Prop_DaoDanShiFang,
	Prop_DiuShi,
	Prop_DiuShiRenHua,
	Prop_DiXiao,
	Prop_DunPai,
	Prop_MiaoZhun,
	Prop_XuanFengJiZhong,
	Prop_XuanFengShengyin,
	Prop_XuanFengShiFang,
	Prop_YaoZhu,
	Prop_ZhiMangShiFang,
	Prop_ZhiMangXiaoGuo,
	Zone_JianShuiHua,
	Popup_DiJiKaoJin,
	/// <summary>
	/// Max equals 38, the number of members before it, so it can size an array indexed by sound.
	/// </summary>
	Max,
}

public enum ESndUiSound {
	None,
	ButtonClick,
	ReturnClick,
	Select,
	Max,
}

public enum ETutorialStep {
	/// <summary>
	/// Numbering starts at 1, so default(ETutorialStep), which is 0, names no step.
	/// </summary>
	StepTalkBuyCar = 1,
	StepBuyCar = 2,
	StepUseCar = 3,
	StepTalkShop = 4,
	StepShopGoOn = 5,
	StepTalkStroy = 6,
	StepStroy = 7,
	StepInGameDirection = 8,
	StepInGameAcc = 9,
	StepInGameAttack = 10,
	StepInGameShadow = 11,
	StepInGameShield = 12,
	StepTutorialEnd = 13,
}

public enum EWHEEL_POS {
	FRONT,
	REAR,
	LEFT,
	RIGHT,
}

public enum EffecctActorType {
	EAT_None,
	EAT_SceneEffect,
	EAT_ScreenBillBoard,
	EAT_ScreenEffect,
	EAT_RunTimeObject,
	EAT_PlayerCraft,
	EAT_PlayerCharacter,
	EAT_SceneObject,
	EAT_PlayerPet,
}

public enum EffectCameraEffectType {
	ECET_SpeedUp = 1,
}

public enum EffectConditionType {
	ECT_None,
	ECT_HoldUpKey,
}

public enum EffectCoordinateType {
	ECT_Absoluted,
	ECT_Relative,
}

public enum EffectElementType {
	ET_None,
	ET_Visible,
	ET_ParticleAnim,
	ET_SkeletonAnim,
	ET_Attach,
	ET_AttachMultiClone,
	ET_MoveSelf,
	ET_MoveMultiClone,
	ET_Rotate,
	ET_PhsForce,
	ET_PhsVel,
	ET_PhsFreeze,
	ET_AimSingle,
	ET_Aimed,
	ET_ChangeTexture,
	ET_CameraEffect,
	ET_Trigger,
	ET_Property,
	ET_CreateSceneObject,
	ET_PlaySound,
	ET_ZoneEffect,
	ET_PopupTips,
	ET_JumpZone,
	ET_Reset,
	ET_PhsSlowDown,
	ET_PlayAnim,
	ET_CreateEffect,
	ET_Flash,
	ET_Condition,
	ET_CameraAnimation,
	ET_CloneEffect,
	ET_ShiftPickTexture,
	ET_PhsHighSky,
}

public enum EffectMoveTargetType {
	EMTT_ToDir,
	EMTT_ToActorDir,
	EMTT_ToPoint,
	EMTT_ToActorPoint,
	EMTT_ToActor,
	EMTT_FOLLOWCHECKPOINT,
	EMTT_ToActor2,
}

public enum EffectOffsetType {
	EOT_None,
	EOT_Space,
	EOT_Distance,
}

public enum G2C {
	BEGIN = 10000,
	SERVER_INFO = 10001,
	UPLOAD_SCORE = 10002,
	TOP_LIST = 10003,
	GET_LOTTERY_CHEST_INFO = 10004,
	OPEN_LOTTERY_CHEST = 10005,
	GET_RANK_INFO = 10006,
	GET_CLIENT_SWITCH = 10007,
	/// <summary>
	/// Value 10008 has no member; END is 10012, one above the last message code.
	/// </summary>
	G2C_GET_PROMOTE_MSG = 10009,
	G2C_UPLOAD_CHESTBAG = 10010,
	G2C_UPLOAD_IAP = 10011,
	END = 10012,
}

public enum McKeyType {
	Unknow,
	MovePos,
	PlayerLook,
}

public enum POS_TYPE {
	HEAD,
	FACE,
	SUIT,
	CRAFT,
}

public enum PhsType {
	Real,
	Fake,
	Remote,
	AI,
}

public enum PlayerPropertyType {
	PPT_None,
	PPT_AddStoreProp,
	PPT_MakeInvincible,
	PPT_BlindOthers,
	PPT_NotifyPropActive,
	PPT_DeactivateProp,
	PPT_MakeIncollidable,
	PPT_NotifyAttacking,
}

public enum PromoteMsgType {
	OK = 1,
	OpenLink = 2,
}

public enum PropForbidTriggerCondition {
	/// <summary>
	/// Values are single bits, so conditions can be OR-ed, for example 1 | 4 gives 5; without a
	/// Flags attribute such a combination prints as a number.
	/// </summary>
	PFTC_None = 0,
	PFTC_InAccel = 1,
	PFTC_OneExists = 2,
	PFTC_MyOneExists = 4,
}

public enum PropForceStopCondition {
	PFSC_None,
	PFSC_InAccel,
}

public enum PropMutexPriority {
	PMP_Compatible,
	PMP_Monopolization,
	PMP_Overwhelming,
}

public enum PropMutexType {
	PMT_None,
	PMT_CompatibleSelfType,
}

public enum PropPipelineType {
	PPT_None,
	PPT_Aim,
	PPT_Process,
	/// <summary>
	/// PPT_Aim and PPT_Process get 1 and 2 implicitly; a member added after PPT_Process would get 3
	/// and overlap both bits.
	/// </summary>
	NEED_AIM = PPT_Aim,	// the bit Prop tests in mPipelineType
}

public enum PropTargetType {
	PTT_None,
	PTT_MySelf,
	PTT_ToAim,
	PTT_RankFirst,
	PTT_MyRankNext,
	PTT_All,
}

public enum RepEventType {
	/// <summary>
	/// Single-bit values, so one event mask can hold Motion and Reset together as 3.
	/// </summary>
	None = 0,
	Motion = 1,
	Reset = 2,
	FinishRace = 4,
}

public enum RepType {
	None,
	Race,
}

public enum SOEventType {
	SOET_Terminate,
	SOET_Trigger,
}

public enum SceneObjectType {
	SOT_None,
	SOT_PropGiver,
	SOT_PropEffector,
	SOT_TaskEffector,
	SOT_ZoneEffector,
	/// <summary>
	/// Alias with value 1, so a switch cannot carry both labels and ToString on 1 may return either
	/// name.
	/// </summary>
	PROP_BOX = SOT_PropGiver,
}

public enum SceneRunTimeObjectType {
	SRTOT_None = 0,
	SRTOT_Player = 1,
	SRTOT_SceneObject = 2,
	SRTOT_Pet = 4,
	/// <summary>
	/// 65535 sets all sixteen low bits, covering Player, SceneObject, Pet and any further bit up to
	/// 32768.
	/// </summary>
	SRTOT_ALL = 65535,
}

public enum ZoneEffectAttachType {
	ZEAT_None,
	ZEAT_Actor,
	ZEAT_Terrain,
}

public enum ZoneEffectTriggerType {
	Enter,
	Touch,
}

public enum ZoneTargetType {
	/// <summary>
	/// Host, AI and Remote are separate bits, so a mask of 3 selects host and AI together.
	/// </summary>
	None = 0,
	Host = 1,
	AI = 2,
	Remote = 4,
}

public enum ZoneType {
	None,
	WaterSurface,
	AccelerateOnce,
	AcceleratePersist,
	ResetDelay,
	ResetImme,
	MiniN2OOnce,
	GravityPersist,
	AcceleratePersistHeavy,
	ResetImmeTouch,
	HighSkyCamera,
	/// <summary>
	/// Max is 11, the count of zone types including None.
	/// </summary>
	Max,
}

public enum _MsgCode {
	/// <summary>
	/// Success is 1 and failures start at 1000, so 0 matches no code.
	/// </summary>
	MC_SUCCESS = 1,
	MC_SERVER_INFO_FAIL = 1000,
	MC_UPLOAD_SCORE_FAIL = 1001,
	MC_TOP_LIST_FAIL = 1002,
	MC_OPEN_LC_NO_AWARD = 1003,
	MC_GAME_VERSION_NOMATCH = 1004,
	MC_GET_CLIENT_SWITCH_FAIL = 1005,
	MC_GET_PROMOTE_FAIL = 1006,
}

public enum _OP_TYPE {
	InvalidVersion,
	NoneUpdate,
	RemindUpdate,
	ForceUpdate,
	ForceQuit,
}

public enum _SPCode {
	SP_MM = 1,
}
