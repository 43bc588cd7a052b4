/// <summary>
/// Notifications to a game controller; none are sent yet.
/// </summary>
public enum EGameCtrlNotify {
}
