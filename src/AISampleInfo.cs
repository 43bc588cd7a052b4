using UnityEngine;
using System;

/// <summary>
/// One point of a car's timed trace; mTime is in step seconds (distance / AIBase.BalanceSpeed).
/// </summary>
[Serializable]
public class AISampleInfo
{
	public float mTime;
	public Vector3 mPosition;
	public Quaternion mRotation;
}
