/// <summary>
/// Dialog button sets numbered 0..3; an unset value reads as OK.
/// </summary>
public enum EMsgDlg {
	OK,
	OKCANCEL,
	YESNO,
	YESNOCANCEL,
}
