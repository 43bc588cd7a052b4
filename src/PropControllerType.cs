/// <summary>
/// Who uses or is targeted by a prop; the values of SceneRunTimeObjectType.
/// </summary>
public enum PropControllerType {
	ePlayer = 1,
}
