/// <summary>
/// Replay types, the values of RepType.
/// </summary>
public enum ERepType {
	Race = 1,
}
