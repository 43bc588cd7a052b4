/// <summary>
/// Initial pipeline state of a prop, on PropPipelineStatus's scale: eActive can still aim, eRunning
/// goes straight to processing.
/// </summary>
public enum PropPipelineState {
	eActive = 0,
	eRunning = PropPipelineStatus.PROCESSING,
}
