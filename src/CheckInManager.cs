/*
 * Grants an online-time reward once an hour has passed, keeping the last check-in time in player
 * settings as seconds counted from TimeHelper's origin. The constructor reads the stored value and
 * moves it to the present if it lies in the future, and UpdateEnterTime records the present only
 * when nothing was stored yet. CheckEnterReward gives a random prop with a dialog once the hour
 * has passed, then restarts the hour. CheckLeaveGame shows a quit prompt that tells how many
 * minutes remain until the next reward.
 */
using System;
using UnityEngine;

[Serializable]
public class CheckInManager : Singleton<CheckInManager>
{
	readonly string FINAL_ENTER_GAME_TIME = "CheckIn_LastEnterGameTime";
	/// <summary>
	/// 3600 seconds.
	/// </summary>
	readonly int RECHECK_TIME_INTERVAL = 1 * 60 * 60;	//60 minutes (second) * 60 = 60 minutes;

	uint mLastCheckInTime;
	
	public CheckInManager()
	{
		mLastCheckInTime = PlayerSettingsManager.Instance().GetUInt(FINAL_ENTER_GAME_TIME);

		if ((int)mLastCheckInTime > (long)TimeHelper.GetTotalSecondsFromOrg())//error input, this time > current time
		{
			mLastCheckInTime = (uint)TimeHelper.GetTotalSecondsFromOrg();
			PlayerSettingsManager.Instance().SetUInt(FINAL_ENTER_GAME_TIME, mLastCheckInTime);			
		}
	}

	public virtual void UpdateEnterTime()
	{
		//Last check time is invalid
		if (mLastCheckInTime == 0)
		{
			mLastCheckInTime = (uint)TimeHelper.GetTotalSecondsFromOrg();
			PlayerSettingsManager.Instance().SetUInt(FINAL_ENTER_GAME_TIME, mLastCheckInTime);
		}
	}
	
    //Receive Reward
	public virtual void CheckEnterReward()
	{
		// Zero means no time has been recorded, so no reward is checked until UpdateEnterTime
		// stores one.
		if (mLastCheckInTime == 0)
			return;

		long currentTime = TimeHelper.GetTotalSecondsFromOrg();
		long lastTime = (int)mLastCheckInTime;
		// With a last time of 1000 and a current time of 4700, 3700 seconds have passed, which is
		// at least 3600, so the reward is given.
		if ((currentTime - lastTime) >= RECHECK_TIME_INTERVAL)
		{
			//give the reward add dialog set 
			Reward();

			mLastCheckInTime = (uint)TimeHelper.GetTotalSecondsFromOrg();
			PlayerSettingsManager.Instance().SetUInt(FINAL_ENTER_GAME_TIME, mLastCheckInTime);
		}		
	}

	//leave game
    public virtual void CheckLeaveGame()
	{
		int remainTimeInMinute = 0;
		uint currentTime = (uint)TimeHelper.GetTotalSecondsFromOrg();
		if ((int)currentTime > (int)mLastCheckInTime)
			remainTimeInMinute = (int)((RECHECK_TIME_INTERVAL - (long)(int)(currentTime - mLastCheckInTime)) / 60);

		CallSysDialog msg = new CallSysDialog();
		msg.mTitle = GameMessageManager.Instance().GetString(1039);
		if( remainTimeInMinute <= 0 )
			msg.mText = GameMessageManager.Instance().GetString(1139);
		else
			msg.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1138), remainTimeInMinute);
		
		// The dialog's OK button quits the application through QuitGame.
		msg.mOKCallBack = QuitGame;

		UipRemindCheckIn uip = (UipRemindCheckIn)G.UiMgr.GetUiPage(typeof(UipRemindCheckIn));
		// The dialog is set up only if the page exists and is not already showing.
		if (uip && !uip.IsVisible())
			uip.SetupDialog(msg);
	}

	//领取在线时间的奖励
	void Reward()
	{
        // A random value from 0 to 1 is mapped to a prop id by PropFactory.
        int rand = PropFactory.GetPropID(UnityEngine.Random.Range(0f, 1f));
        // The integer Random.Range excludes its upper bound, so this adds 0 to 2 and the count is
        // 2 to 4.
        int num = 2 + UnityEngine.Random.Range(0, 3);
        PlayerInfoManager.Instance().PropAddition(rand, num);

        CallSysDialog msg = new CallSysDialog();
        msg.mTitle = GameMessageManager.Instance().GetString(1136);
        msg.mText = StringEx.ComposeString(GameMessageManager.Instance().GetString(1137), new System.Object[] { PlayerInfoManager.Instance().GetPropName(rand), num });

        SystemCaller.Instance().CreateWarningDialog(msg);
	}
	/*----------------------------Delegate---------------------------*/
	bool QuitGame(System.Object obj)
	{
		Application.Quit();
		return true;
	}

	public virtual void Main()
	{
	}
}
