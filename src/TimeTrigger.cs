/*
 * Maps distance to a repeat interval, from a static range table or a linear function, and counts
 * time toward it per instance. Callers advance an instance with Update, poll IsReady and then call
 * Trigger. Trigger clears the latched flag and counts the firing. The static settings are shared
 * by all instances.
 */
using System;
using UnityEngine;

[Serializable]
public class TimeTrigger
{
	private static float DurationMin = 0.2f;
	private static float DurationMax = 1f;
	private static bool UseTriggerFunc = false;
	//{distmin, distmax, duration}
	private static Vector3[] TriggerMap = new Vector3[]{
		new Vector3(0f, 100f, 0.2f),
		new Vector3(100f, 200f, 0.33f),
		new Vector3(200f, 10000f, 1f)
	};
	private static float TriggerFuncFactor = 50f;
	public static void SetTriggerModeFunc(bool on)
	{
		UseTriggerFunc = on;
	}

	public static void SetTriggerMap(int index, int pos, float v)
	{
		if(index < 0 || index >= TriggerMap.Length)
			return;

		if(pos < 0 || pos >= 3)
			return;

		// pos 0, 1 and 2 select distmin, distmax and duration through the Vector3 indexer.
		TriggerMap[index][pos] = v;
	}

	public static float GetTriggerMap(int index, int pos)
	{
		if(index < 0 || index >= TriggerMap.Length)
			return 0f;
		
		if(pos < 0 || pos >= 3)
			return 0f;
		
		return TriggerMap[index][pos];
	}

	public static void SetTriggerFunc(float v)
	{
		TriggerFuncFactor = v;
	}

	public static float GetTriggerFunc()
	{
		return TriggerFuncFactor;
	}

	public static float GetDuration(float dist)
	{
		return UseTriggerFunc ? GetDurationByFunc(dist) : GetDurationByMap(dist);
	}

	private static float GetDurationByMap(float dist)
	{
		for(int i = 0; i < TriggerMap.Length; i++)
		{
			// Ranges are half-open, e.g. distance 150 matches the second row and gives 0.33, while
			// 100 falls into the second row rather than the first.
			if(dist >= TriggerMap[i].x && dist < TriggerMap[i].y)
			{
				return Mathf.Clamp(TriggerMap[i].z, DurationMin, DurationMax);
			}
		}
		// Distances matching no row, such as negative values or 10000 and above, get the shortest
		// interval.
		return DurationMin;
	}
	
	private static float GetDurationByFunc(float dist)
	{
		float func = Mathf.Clamp(TriggerFuncFactor, 0.001f, 10000f);
		// With factor 50, distance 25 gives 0.5 and an interval of 0.6; any distance of 50 or more
		// gives the maximum of 1.
		float facDura = Mathf.Clamp(dist / func, 0f, 1f);
		return Mathf.Lerp(DurationMin, DurationMax, facDura);
	}

	public TimeTrigger ()
	{
		mDuration = 0.2f;
	}
	
	public virtual void SetDistance(float d)
	{
		mDistance = d;
	}
	
	public virtual float GetDistance()
	{
		return mDistance;
	}

	public virtual void SetDuration(float dur)
	{
		mDuration = dur;
	}

	public virtual int GetTotalTime()
	{
		return mTotalTriggerTime;
	}
	
	public virtual float GetDuration()
	{
		return mDuration;
	}
	
	public virtual void Update(float deltaTime)
	{
		mCurrentTime += deltaTime;
		if(mCurrentTime >= mDuration)
		{
			mIsReadyToTrigger = true;
			// The counter restarts from zero, not from the overshoot. The ready flag stays set
			// across later updates until Trigger clears it.
			mCurrentTime = 0;
		}
	}
	
	public virtual bool IsReady()
	{
		return mIsReadyToTrigger;
	}
	
	public virtual void Trigger()
	{
		mIsReadyToTrigger = false;
		mTotalTriggerTime++;
	}
	
	private float mDuration;
	private float mCurrentTime;
	private bool mIsReadyToTrigger;
	private int mTotalTriggerTime;
	private float mDistance;
}
