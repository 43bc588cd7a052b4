using UnityEngine;
using System;

/// <summary>
/// What the title page starts: the first load's work, and the connection to the game server.
/// </summary>
[Serializable]
public class FirstManager
{
	private static FirstManager mInstance;
	private bool mFirstLoaded;

	public static FirstManager Instance()
	{
		if(mInstance == null)
			mInstance = new FirstManager();
		return mInstance;
	}

	/// <summary>
	/// Once a run, when the title page first shows: the device SDK starts, the return time is
	/// stamped if none is, and the hourly return reward is paid if due.
	/// </summary>
	public virtual void FirstLoadToDo()
	{
		if(mFirstLoaded)
			return;
		mFirstLoaded = true;
		SystemCaller.Instance().InitSDK();
		Singleton<CheckInManager>.Instance().UpdateEnterTime();
		Singleton<CheckInManager>.Instance().CheckEnterReward();
	}

	/// <summary>
	/// The title's tap: connects the thief client (through the directory server the first time)
	/// and asks for the client switches.
	/// </summary>
	public virtual void ConnectToServer()
	{
		CheatManager.Instance().RequestCheat();
	}
}
