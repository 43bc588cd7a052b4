/*
 * Weather zone for tag TWeaSnow1, with all behaviour from TOTWeatherEx.
 */
using UnityEngine;
using System;

[Serializable]
public class TOTWeaSnow : TOTWeatherEx
{
	public TOTWeaSnow ()
	{
		mTag = "TWeaSnow1";
	}
}
