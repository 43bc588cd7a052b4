/// <summary>
/// Game keys. Values 0..4 index GameKeyMapping and ScreenToGameKeyMapping; 1..4 are real keys.
/// </summary>
public enum EGameKey {
	None,
	Left,
	Right,
	Accelerate,
	Back,
}
