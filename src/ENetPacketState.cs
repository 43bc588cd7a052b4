/// <summary>
/// Unready is 0 and the default; Ready is 1.
/// </summary>
public enum ENetPacketState {
	Unready,
	Ready,
}
