/// <summary>
/// Stages of a prop's pipeline, compared in order with Prop.mCurrentPipelineState: 0 is not started,
/// then aiming, then processing.
/// </summary>
public static class PropPipelineStatus
{
	public const int AIMING = 1;
	public const int PROCESSING = 2;
}
