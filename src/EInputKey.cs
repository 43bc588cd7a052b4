/// <summary>
/// Keys a page can bind (UiPageGameKey); none are defined yet.
/// </summary>
public enum EInputKey {
}
