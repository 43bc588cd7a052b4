using UnityEngine;
using System;

/// <summary>
/// The promotion message the game server pushes (G2C_PromoteMsg), shown once: as a toast when
/// its dialog type is 0, else as a dialog whose OK opens its link.
/// </summary>
[Serializable]
public class GamePusherManager
{
	private static GamePusherManager mInstance;
	private G2C_PromoteMsg mPushUnit;

	public static GamePusherManager Instance()
	{
		if(mInstance == null)
			mInstance = new GamePusherManager();
		return mInstance;
	}

	/// <summary>
	/// A message with its switch off withdraws the one held.
	/// </summary>
	public virtual void ReceivePushUnit(G2C_PromoteMsg msg)
	{
		mPushUnit = msg.ucSwitch != 0 ? msg : null;
	}

	/// <summary>
	/// Back in the menu after a match: shows the message if the page the player lands on is up.
	/// </summary>
	public virtual void GameShowPushUnit(string page)
	{
		UiPage uiPage = G.UiMgr.GetUiPage(page);
		if(uiPage && uiPage.IsVisible())
			ShowPushUnit();
	}

	public virtual void ShowPushUnit()
	{
		if(mPushUnit == null)
			return;
		G2C_PromoteMsg msg = mPushUnit;
		mPushUnit = null;
		if(msg.ucDialogType == 0)
		{
			SystemCaller.Instance().CreateToast(msg.GetContent());
			return;
		}
		CallSysDialog csd = new CallSysDialog();
		csd.mTitle = msg.GetTitle();
		csd.mText = msg.GetContent();
		csd.mOKText = GameMessageManager.Instance().GetString(1020);
		csd.mObject = msg.GetLink();
		if(string.IsNullOrEmpty(msg.GetLink()))
		{
			SystemCaller.Instance().CreateWarningDialog(csd);
			return;
		}
		csd.mCancelText = GameMessageManager.Instance().GetString(1066);
		csd.mOKCallBack = OpenLink;
		SystemCaller.Instance().CreateSysDialog(csd);
	}

	private bool OpenLink(object link)
	{
		SystemCaller.Instance().OpenWebSite(((string)link).Trim());
		return true;
	}
}
