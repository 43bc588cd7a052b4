using System;

/// <summary>
/// Aim target kinds as bit flags (the AimTargetType of effect tables); the values match
/// SceneRunTimeObjectType.
/// </summary>
[Flags]
public enum CEEActorType {
	PLAYER = 1,
	SCENCE_OBJ = 2,
}
