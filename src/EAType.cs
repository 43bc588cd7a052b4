/// <summary>
/// Co-effect actor types, the values of EffecctActorType written into the effect tables.
/// </summary>
public enum EAType {
	EAT_SceneEffect = 1,
	EAT_ScreenBillBoard,
	EAT_ScreenEffect,
	EAT_RunTime,
	EAT_PlayerCraft,
	EAT_PlayerCharacter,
	EAT_SceneObject,
	EAT_PlayerPet,
}
