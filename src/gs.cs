/// <summary>
/// Prop ids as Player uses them.
/// </summary>
public static class gs
{
	/// <summary>
	/// Prop template ids, the values of PropFactory.PropType.
	/// </summary>
	public enum InWhichType {
		ePropLightSpeed = 1,	// N2O
		ePropMissile = 2,		// DaoDan
		ePropInvincible = 3,	// HuDun
		ePropNoCollision = 4,	// YingZi
		ePropBobm = 5,			// AIDaoDan
	}

	/// <summary>
	/// Mutex types of a prop template, the values of PropMutexType: eSame is PMT_CompatibleSelfType.
	/// </summary>
	public enum InMutexType {
		eSame = 1,
	}
}
