/// <summary>
/// Executor and target types of a co-effect, the values of SceneRunTimeObjectType.
/// </summary>
public enum ActorType {
	Player = 1,
	ScObject = 2,
}
