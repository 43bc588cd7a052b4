/// <summary>
/// Win is 0, so an unset platform reads as Win; Android is 1.
/// </summary>
public enum EPlatform {
	Win,
	Android,
}
