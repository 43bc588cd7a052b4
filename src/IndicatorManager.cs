using UnityEngine;
using System;

[Serializable]
public class IndicatorManager
{
	private static IndicatorManager mInstance;

	public static IndicatorManager Instance()
	{
		if(mInstance == null)
			mInstance = new IndicatorManager();
		return mInstance;
	}

	/// <summary>
	/// Places the level's indicators (prefab Indicator/&lt;settingName&gt;) in the scene; null when the
	/// level has none.
	/// </summary>
	public virtual Indicator LoadIndicator(string settingName)
	{
		GameObject obj = ObjectLoader.LoadGameObject("Indicator/" + settingName);
		return obj ? obj.GetComponent(typeof(Indicator)) as Indicator : null;
	}
}
