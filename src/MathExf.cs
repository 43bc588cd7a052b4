/*
 * Blends start toward end by t along easing curves; t is used as given, not clamped to 0..1.
 */
using UnityEngine;
using System;

/// <summary>
/// Easing curves from start to end, t running 0..1 (Penner's equations).
/// </summary>
public static class MathExf
{
	public static float EaseLinear(float start, float end, float t)
	{
		return start + (end - start) * t;
	}

	public static float EaseInQuad(float start, float end, float t)
	{
		return start + (end - start) * t * t;
	}

	public static Vector3 EaseOutQuad(Vector3 start, Vector3 end, float t)
	{
		return start + (end - start) * (t * (2 - t));
	}

	public static float EaseInExpo(float start, float end, float t)
	{
		// At t=0 the factor is 2^-10, so the result sits about 0.1 percent of the way from start.
		return start + (end - start) * Mathf.Pow(2, 10 * (t - 1));
	}

	public static float EaseOutExpo(float start, float end, float t)
	{
		// At t=1 the factor is 1-2^-10, just short of end.
		return start + (end - start) * (1 - Mathf.Pow(2, -10 * t));
	}
}
