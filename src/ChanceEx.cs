using UnityEngine;
using System;

/// <summary>
/// Random hits in parts per million: HitTarget(400000) succeeds 40% of the time.
/// Uses UnityEngine.Random, so a set seed repeats the draws.
/// </summary>
public static class ChanceEx
{
	public static bool HitTarget(int chance)
	{
		return UnityEngine.Random.Range(0, 1000000) < chance;
	}
}
