using System;

/// <summary>
/// One level row of config/CarPhy/&lt;carId&gt;.csv. Speeds are shares of the car's step speed: a car
/// at SPEED_UP 1 runs AIBase.BalanceSpeed units per step second, and its step runs MAX_SPEED
/// times faster than real time.
/// </summary>
[Serializable]
public class CarParam
{
	public float MAX_SPEED;
	/// <summary>SPEED_UP gained (or lost) per second.</summary>
	public float SPEED_UP_DELTA;
	/// <summary>SPEED_UP reached while boosting.</summary>
	public float MAX_SPEED_UP;
	/// <summary>Heading change in degrees per step second at full lock.</summary>
	public float LEFT_RIGHT_SHOW_MAX_ANGLE_DELTA;
}
