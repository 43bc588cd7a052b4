/// <summary>
/// Layer numbers. Characters ride their craft, so they share its layer (Layer.DynamicObj, CraftObject).
/// </summary>
public enum ELayerID {
	CHARACTER = 12,
}
