/// <summary>
/// Dialog buttons numbered 0..3; an unset button reads as OK.
/// </summary>
public enum EMsgDlgBtn {
	OK,
	YES,
	NO,
	CANCEL,
}
