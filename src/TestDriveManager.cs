using UnityEngine;
using System;

/// <summary>
/// Test drive: after a story race lost with the player's own car, the next try of that race lends
/// the car of the car bag (12003), once, while the player does not own it.
/// </summary>
[Serializable]
public class TestDriveManager
{
	public const int TEST_CAR_ID = 12003;
	private static TestDriveManager mInstance;
	private CareerChildData mTestData;
	private bool mCurrentTestDrive;

	public static TestDriveManager Instance()
	{
		if(mInstance == null)
			mInstance = new TestDriveManager();
		return mInstance;
	}

	/// <summary>
	/// True while the race being run uses the lent car.
	/// </summary>
	public virtual bool GetCurrentCanTestDrive()
	{
		return mCurrentTestDrive;
	}

	/// <summary>
	/// The lent car for this race, or 0 when the race gets none.
	/// </summary>
	public virtual int GetTestCarId(CareerChildData ccd)
	{
		mCurrentTestDrive = ccd != null && ccd == mTestData && !GarageManager.Instance().IsBuyCar(TEST_CAR_ID);
		return mCurrentTestDrive ? TEST_CAR_ID : 0;
	}

	/// <summary>
	/// Called after a lost story race: a loss with the player's own car earns a test drive.
	/// </summary>
	public virtual void BeginDetect(CareerChildData ccd)
	{
		if(!mCurrentTestDrive)
			mTestData = ccd;
	}

	/// <summary>
	/// Called after every story race: a test drive just run is used up.
	/// </summary>
	public virtual void ResetTestDrive()
	{
		if(mCurrentTestDrive)
			mTestData = null;
		mCurrentTestDrive = false;
	}
}
