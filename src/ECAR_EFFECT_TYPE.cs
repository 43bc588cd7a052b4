/// <summary>
/// Car effect types; CraftBase plays SpeedUp as type 1.
/// </summary>
public enum ECAR_EFFECT_TYPE {
	SpeedUp = 1,
}
