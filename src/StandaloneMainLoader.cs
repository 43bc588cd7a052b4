/*
 * Starts the standalone main controller only when none is running or queued; otherwise this loader
 * object destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class StandaloneMainLoader : MonoBehaviour
{
	public virtual void Awake()
	{
		if (G.GameCtrlMgr.GetCurGameCtrl() == null && G.GameCtrlMgr.GetNextGameCtrl() == null)
		{
			G.GameCtrlMgr.BeginNewGameCtrl(new GCStandaloneMain());
		}
		else
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
