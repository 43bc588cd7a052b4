/// <summary>
/// FreezeType of the effect tables: a missile hit freezes control (1), the sprite confuses it (2).
/// </summary>
public enum CEEFreezeType {
	PHS_FREEZE,
	PHS_CONTROL_FREEZE,
	PHS_CONTROL_CONFUSE,
}
