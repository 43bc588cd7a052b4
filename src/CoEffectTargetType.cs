/// <summary>
/// Move targets, the values of EffectMoveTargetType (MoveTargetType in the effect tables).
/// </summary>
public enum CoEffectTargetType {
	DIR,
	ACTOR,
	POINT,
	ACTOR_POINT,
	BIND_POINT,
}
