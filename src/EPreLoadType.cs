using System;

/// <summary>
/// Bit flags of the preload categories passed to ObjectLoader.ShowPreLoad.
/// </summary>
[Flags]
public enum EPreLoadType {
	Common = 1,
	Speed = 2,
	Prop = 4,
	Task = 8,
}
