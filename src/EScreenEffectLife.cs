/// <summary>
/// Alway is 0 and the default lifetime; LimitTime is 1.
/// </summary>
public enum EScreenEffectLife {
	Alway,
	LimitTime,
}
