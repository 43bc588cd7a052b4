using System;
using UnityEngine;

[Serializable]
public class StandaloneLoader : LoaderBase
{
	/// <summary>
	/// This starts the logo, which hands over to the standalone main menu. If the controller manager
	/// is missing, it only logs an error.
	/// </summary>
	public override void Load()
	{
		if (G.GameCtrlMgr == null)
		{
			Debug.LogError("Can not load GameCtrlManager");
		}
		else
		{
			G.GameCtrlMgr.BeginNewGameCtrl(new GCLogo());
		}
	}

	public override void Main()
	{
	}
}
