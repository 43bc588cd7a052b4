/// <summary>
/// Executor type of a co-effect (RTTI_EAExecutorType0), the values of SceneRunTimeObjectType.
/// </summary>
public enum CoEffectActionExecutorType {
	CAET_SceneObject = 2,
}
