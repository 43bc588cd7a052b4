/// <summary>
/// On-screen keys. InputManager sizes its state arrays by the member count and accepts 1..4.
/// </summary>
public enum EScreenKey {
	None,
	Left,
	Right,
	Accelerate,
	Back,
}
