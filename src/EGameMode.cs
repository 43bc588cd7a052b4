/// <summary>
/// Game modes; None is 0, so an unset mode reads as None.
/// </summary>
public enum EGameMode {
	None,
	Standalone,
	Online,
}
