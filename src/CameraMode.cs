/// <summary>
/// Names three camera modes, Free, Player and Movie, numbered 0 to 2.
/// </summary>
public enum CameraMode {
	Free,
	Player,
	Movie,
}
