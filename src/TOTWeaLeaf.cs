/*
 * Weather zone for tag TWeaLeaf1, with all behaviour from TOTWeatherEx.
 */
using UnityEngine;
using System;

[Serializable]
public class TOTWeaLeaf : TOTWeatherEx
{
	public TOTWeaLeaf ()
	{
		mTag = "TWeaLeaf1";
	}
}
