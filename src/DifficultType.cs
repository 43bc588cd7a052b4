/// <summary>
/// Difficulty types; Normal, the only member, is zero and the default.
/// </summary>
public enum DifficultType {
	Normal,
}
