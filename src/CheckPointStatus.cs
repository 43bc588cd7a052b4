/*
 * Holds two front flags and a pass status for a checkpoint, starting false and NoPass.
 */
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class CheckPointStatus
{
	public bool mPrevFront;
	public bool mCurFront;
	public ECpPassStatus mPassStatus;
	public CheckPointStatus()
	{
		mPrevFront = false;
		mCurFront = false;
		mPassStatus = ECpPassStatus.NoPass;
	}
}
