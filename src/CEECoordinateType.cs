/// <summary>
/// The values of EffectCoordinateType (absolute, relative).
/// </summary>
public enum CEECoordinateType {
	GLOBAL,
	LOCAL,
}
