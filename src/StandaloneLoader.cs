using System;
using UnityEngine;

[Serializable]
public class StandaloneLoader : LoaderBase
{
	/// <summary>
	/// This starts the standalone main controller. If the controller manager is missing, it only
	/// logs an error.
	/// </summary>
	public override void Load()
	{
		if (G.GameCtrlMgr == null)
		{
			Debug.LogError("Can not load GameCtrlManager");
		}
		else
		{
			G.GameCtrlMgr.BeginNewGameCtrl(new GCStandaloneMain());
		}
	}

	public override void Main()
	{
	}
}
