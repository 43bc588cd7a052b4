/*
 * Keeps a fixed stack of up to 25 saved GUI matrices, so code can change GUI.matrix and restore it
 * afterwards. Initialize must fill the slots before use. A push beyond the limit logs an error,
 * but the counter still rises so that later pops stay paired.
 */
using System;
using UnityEngine;


[Serializable]
public class UiScaleSetup
{
	[Serializable]
	public class State
	{
		public Matrix4x4 mScaleMat;

		public State()
		{
		}


		public virtual void PushState()
		{
			mScaleMat = GUI.matrix;
		}


		public virtual void PopState()
		{
			GUI.matrix = mScaleMat;
		}

	}

	private const int MAX_STATE = 25;
	private static State[] mScaleState = new State[25];
	private static int mCurState = -1;

	public UiScaleSetup()
	{
	}


	public static void Initialize()
	{
		int index = 0;
		while (index < MAX_STATE)
		{
			mScaleState[index] = new State();
			index = checked(index + 1);
		}
		mCurState = -1;
	}


	public static void PushState()
	{
		mCurState = checked(mCurState + 1);
		if (mCurState >= 0)
		{
			if (mCurState < MAX_STATE)
			{
				mScaleState[mCurState].PushState();
				return;
			}
		}
		Debug.LogError("PushState overflow!!!");
	}


	public static void PopState()
	{
		// Levels above the limit restore nothing but still count down, and a pop on an empty stack
		// logs an error.
		if (mCurState >= 0)
		{
			if (mCurState < MAX_STATE)
			{
				mScaleState[mCurState].PopState();
			}
			mCurState = checked(mCurState - 1);
		}
		else
		{
			Debug.LogError("PushState and PopState not match pair!!!");
		}
	}


	public virtual void Main()
	{
	}

}
