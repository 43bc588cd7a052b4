/// <summary>
/// Holds a single config kind, JS, which is also the zero default.
/// </summary>
public enum ConfigType {
	JS,
}
