/*
 * Weather zone for tag TWeaFlower1, with all behaviour from TOTWeatherEx.
 */
using UnityEngine;
using System;

[Serializable]
public class TOTWeaFlower : TOTWeatherEx
{
	public TOTWeaFlower ()
	{
		mTag = "TWeaFlower1";
	}
}
