/// <summary>
/// CameraObj makes an orthographic camera for Orthographic, and a perspective camera otherwise.
/// </summary>
public enum Camera_Type {
	Orthographic,
}
