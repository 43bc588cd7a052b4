/*
 * Handles the login-time connection flow and the server's version-mismatch reply through a lazily
 * created singleton. Connections go through G.NetworkMgr to the game host when NetworkManager
 * reports a valid address, and to the directory host otherwise. On a mismatch the client is ended
 * and a dialog is built whose mObject holds the server info, so the private click callbacks can
 * read the website or server address back from it. OK opens that website, and for a forced close
 * the application then quits. Cancelling an optional update reconnects to the game host.
 */
using UnityEngine;

using System;

[Serializable]
public class LoginManager
{
	private static LoginManager mInstance;
	public LoginManager(){}
	/// <summary>
	/// Creates the shared instance on the first call; every later call returns that same object.
	/// </summary>
	public static LoginManager Instance()
	{
		if(mInstance == null)
		{
			mInstance = new LoginManager();
		}
		return mInstance;
	}
	
	/// <summary>
	/// Null server info is ignored. Otherwise the client is ended and the loading dialog cancelled
	/// before any dialog is built. The two forced cases pass null to SetConnectToDo, replacing the
	/// action ConnectServer stored, and show an alert with only OK. The optional case keeps that
	/// action and offers Cancel. An op type matching none of the branches leaves the client ended
	/// with no dialog shown.
	/// </summary>
	public virtual void VersionNotMatch(G2C_ServerInfo gcs)
	{
		if(gcs == null)
		{
			return;
		}
		G.NetworkMgr.EndClient();
		SystemCaller.Instance().CancelLoadingDialog();
		CallSysDialog kCSD = new CallSysDialog();
		kCSD.mTitle = GameMessageManager.Instance().GetString(1039);
		kCSD.mObject = gcs;
		int opType = gcs.GetOPType();
		
		if(opType == (int)G2C_ServerInfo.EXECUTE_OPTYPE.OP_FORCE_UPDATE || opType == (int)G2C_ServerInfo.EXECUTE_OPTYPE.OP_FORCE_UPDATE_WEBSITE)
		{
			G.NetworkMgr.SetConnectToDo(null);
			kCSD.mText = GameMessageManager.Instance().GetString(1118);
			kCSD.mOKText = GameMessageManager.Instance().GetString(1041);
			kCSD.mOKCallBack = OnUpdateVersionClick;
			SystemCaller.Instance().CreateAlertDialog(kCSD);
		}
		else if(opType == (int)G2C_ServerInfo.EXECUTE_OPTYPE.OP_OPTIONAL_UPDATE || opType == (int)G2C_ServerInfo.EXECUTE_OPTYPE.OP_OPTIONAL_UPDATE_WEBSITE)
		{
			kCSD.mText = GameMessageManager.Instance().GetString(1040);
			kCSD.mOKText = GameMessageManager.Instance().GetString(1041);
			kCSD.mCancelText = GameMessageManager.Instance().GetString(1117);
			kCSD.mOKCallBack = OnUpdateVersionClick;
			kCSD.mCancelCallBack = OnCancelUpdateVersionClick;
			SystemCaller.Instance().CreateSysDialog(kCSD);
		}
		else if(opType == (int)G2C_ServerInfo.EXECUTE_OPTYPE.OP_FORCE_CLOSE_WEBSITE)
		{
			G.NetworkMgr.SetConnectToDo(null);
			kCSD.mText = GameMessageManager.Instance().GetString(1118);
			kCSD.mOKText = GameMessageManager.Instance().GetString(1041);
			kCSD.mOKCallBack = OnQuitClick;
			SystemCaller.Instance().CreateAlertDialog(kCSD);
		}
	}
		
	public virtual void ConnectServer(ConnectToDo connectToDo)
	{
		ConnectServer(connectToDo, true);
	}
	
	/// <summary>
	/// Both branches store the action and optionally show the loading dialog; they differ only in
	/// the host they connect to. The one-argument overload always shows the dialog.
	/// </summary>
	public virtual void ConnectServer(ConnectToDo connectToDo, bool showDialog)
	{
		if(NetworkManager.IsVaildAddr())
		{
			if(showDialog)
			{
				SystemCaller.Instance().CreateLoadingDialog();
			}
			G.NetworkMgr.SetConnectToDo(connectToDo);
			G.NetworkMgr.ConnectWebGameHost();
		}
		else
		{
			if(showDialog)
			{
				SystemCaller.Instance().CreateLoadingDialog();
			}
			G.NetworkMgr.SetConnectToDo(connectToDo);
			G.NetworkMgr.ConnectWebDirHost();
		}
	}
	
	/// <summary>
	/// Uses the same address test but stores the action through SetThiefConnectToDo and never shows
	/// a loading dialog. Without a valid address it also falls back to the directory host.
	/// </summary>
	public virtual void ConnectServerThief(ConnectToDo connectToDo)
	{
		if(NetworkManager.IsVaildAddr())
		{
			G.NetworkMgr.SetThiefConnectToDo(connectToDo);
			G.NetworkMgr.ConnectThief();
		}
		else
		{
			G.NetworkMgr.SetThiefConnectToDo(connectToDo);
			G.NetworkMgr.ConnectWebDirHost();
		}
	}

	/// <summary>
	/// Shows an alert whose only button calls Quit.
	/// </summary>
	public virtual void ShutDown()
	{
		CallSysDialog kCSD = new CallSysDialog();
		
		kCSD.mTitle = GameMessageManager.Instance().GetString(1039);
		kCSD.mText = GameMessageManager.Instance().GetString(1119);
		kCSD.mOKText = GameMessageManager.Instance().GetString(1020);
		kCSD.mOKCallBack = Quit;
		
		SystemCaller.Instance().CreateAlertDialog(kCSD);
		
	}
	
	private bool Quit(object obj)
	{
		Application.Quit();
		return true;
	}
	
	/// <summary>
	/// obj is the dialog's mObject. If it is not server info or has no website, only a loading
	/// dialog with message 1022 is shown and the application does not quit. Every path returns
	/// true.
	/// </summary>
	private bool OnQuitClick(object obj)
	{
		G2C_ServerInfo kInfo = obj as G2C_ServerInfo;
		if(kInfo == null)
		{
			SystemCaller.Instance().ShowLoadingDialog(GameMessageManager.Instance().GetString(1022));
			return true;
		}
		string webSite = kInfo.GetWebSite();
		
		if(string.IsNullOrEmpty(webSite))
		{
			SystemCaller.Instance().ShowLoadingDialog(GameMessageManager.Instance().GetString(1022));
			return true;
		}

		SystemCaller.Instance().OpenWebSite(webSite.Trim());
		Application.Quit();	
		
		return true;
	}
	
	/// <summary>
	/// Same checks as OnQuitClick, but the application keeps running after the website opens.
	/// </summary>
	private bool OnUpdateVersionClick(object obj)
	{
		G2C_ServerInfo kInfo = obj as G2C_ServerInfo;
		if(kInfo == null)
		{
			SystemCaller.Instance().ShowLoadingDialog(GameMessageManager.Instance().GetString(1022));
			return true;
		}
		string webSite = kInfo.GetWebSite();
		
		if(string.IsNullOrEmpty(webSite))
		{
			SystemCaller.Instance().ShowLoadingDialog(GameMessageManager.Instance().GetString(1022));
			return true;
		}
		
		SystemCaller.Instance().OpenWebSite(webSite.Trim());
		
		return true;
	}
	
	/// <summary>
	/// Sets the game server address from the server info and connects to the game host. A
	/// non-server-info object does nothing.
	/// </summary>
	private bool OnCancelUpdateVersionClick(object obj)
	{
		G2C_ServerInfo kInfo = obj as G2C_ServerInfo;
		if(kInfo == null)
		{
			return true;
		}
		
		NetworkManager.SetGSAddr(kInfo.GetServerInfo());
		G.NetworkMgr.ConnectWebGameHost();
		return true;
	}
	
	public virtual void Main ()
	{
	
	}
}
