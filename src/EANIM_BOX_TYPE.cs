/// <summary>
/// Fade is 0 and the default value; Flash is 1.
/// </summary>
public enum EANIM_BOX_TYPE {
	Fade,
	Flash,
}
