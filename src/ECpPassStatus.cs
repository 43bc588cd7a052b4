/// <summary>
/// NoPass is 0, so an unset pass status reads as NoPass.
/// </summary>
public enum ECpPassStatus {
	NoPass,
	PositivePass,
	NegativePass,
}
