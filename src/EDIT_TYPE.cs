/// <summary>
/// Normal, the only member, is zero and the default value.
/// </summary>
public enum EDIT_TYPE {
	Normal,
}
