/// <summary>
/// Kinds of config value; Undefined, being zero, is the default of an unset field.
/// </summary>
public enum ConfigDataType {
	Undefined,
	Float,
	String,
	Table,
	Array,
}
