/// <summary>
/// Event type passed to OnButtonClick; UiButton sends 0 for a push.
/// </summary>
public enum EUI_EVENT_CALLBACK {
	ON_PUSHED,
}
