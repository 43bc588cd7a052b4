/*
 * Lazily created single instance whose only working method picks a quality level from the CPU core
 * count; the other setup methods have empty bodies.
 */
using UnityEngine;
using System;

#region QualitySettingManager
[Serializable]
public class QualitySettingManager
{
	static private QualitySettingManager mInstance = null;
	
	static public QualitySettingManager Instance()
	{
		if(mInstance == null) mInstance = new QualitySettingManager();
		return mInstance;
	}
	
	public virtual void SetAnisotropicFiltering(AnisotropicFiltering af)
	{
	}
	
	public virtual void InitQuality()
	{
	}
	
	public virtual void CheckQuality()
	{
	}
	
	public virtual void UpdateTextureAnisoLevel()
	{
		// More than one core selects Fast, a single core Fastest.
		if(SystemInfo.processorCount > 1)
			QualitySettings.currentLevel = QualityLevel.Fast;
		else
			QualitySettings.currentLevel = QualityLevel.Fastest;
	}
	
	public virtual void Main() { }	// just to edit
}
#endregion
