/// <summary>
/// Self is 0 and the default; Host is 1.
/// </summary>
public enum EDisconnectReason {
	Self,
	Host,
}
