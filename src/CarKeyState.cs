using System;

/// <summary>
/// Steering the car applied this frame, read by the player camera: HorizontalKeyDown is the raw
/// input (-1 left .. 1 right), Horizontal follows it smoothly.
/// </summary>
[Serializable]
public class CarKeyState
{
	public float Horizontal;
	public float HorizontalKeyDown;
}
