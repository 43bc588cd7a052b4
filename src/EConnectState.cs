/// <summary>
/// Succeed is 0, so an unset connect state reads as Succeed.
/// </summary>
public enum EConnectState {
	Succeed,
	Fail,
}
