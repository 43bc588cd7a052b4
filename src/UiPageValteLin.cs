/*
 * A page subclass whose constructor and Main override both do nothing.
 */
using System;
using UnityEngine;


[Serializable]
public class UiPageValteLin : UiPage
{

	public UiPageValteLin()
	{
	}


	public override void Main()
	{
	}

}
