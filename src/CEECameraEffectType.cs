/// <summary>
/// The values of EffectCameraEffectType.
/// </summary>
public enum CEECameraEffectType {
	SPEED_UP = 1,
}
