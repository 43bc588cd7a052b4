/*
 * Serializable game-control data that carries one page name, which defaults to an empty string.
 */
using UnityEngine;
using System;

[Serializable]
public class GCD_StandaloneMain : GameCtrlData
{
	///////////////////////
	public string	mOpenPageName;

	///////////////////////
	public GCD_StandaloneMain()				{		mOpenPageName = string.Empty;		}
	
};
