/// <summary>
/// Shared screen effects; values 0..2 index ScreenEffectManager's table.
/// </summary>
public enum EGlobalScreenEffect {
	WindLine,
	ReverseIcon,
	SmallMapBg,
}
