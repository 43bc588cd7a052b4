/*
 * Weather zone for tag TWeaFire1, with all behaviour from TOTWeatherEx.
 */
using UnityEngine;
using System;

[Serializable]
public class TOTWeaFire : TOTWeatherEx
{
	public TOTWeaFire ()
	{
		mTag = "TWeaFire1";
	}
}
