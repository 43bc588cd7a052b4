/*
 * Routes config lookups to a backend taken from a dictionary keyed by config type. Initialize must
 * run before any lookup, or every getter returns null. A second call throws, since Dictionary.Add
 * rejects the existing JS key. Terminate empties the map, so lookups return null until Initialize
 * runs again.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ConfigManager
{
	protected Dictionary<ConfigType, Config> mConfigs;
	public ConfigManager()
	{
		mConfigs = new Dictionary<ConfigType, Config>();
	}
	public virtual void ConfigMgr()
	{
	}
	public virtual bool Initialize()
	{
		var a = new ConfigJS();
		mConfigs.Add(ConfigType.JS, a);
		return true;
	}
	public virtual bool Terminate()
	{
		mConfigs.Clear();
		return true;
	}
	public virtual CDFloat GetCDFloat(string key, string file)
	{
		return mConfigs.ContainsKey(GetConfigType(file))? 
		mConfigs[GetConfigType(file)].GetCDFloat(key, file):null;
	}
	public virtual CDString GetCDString(string key, string file)
	{
		return mConfigs.ContainsKey(GetConfigType(file))? 
		mConfigs[GetConfigType(file)].GetCDString(key, file):null;
	}
	public virtual CDTable GetCDTable(string key, string file)
	{
		return mConfigs.ContainsKey(GetConfigType(file))? 
		mConfigs[GetConfigType(file)].GetCDTable(key, file):null;
	}
	public virtual CDArray GetCDArray(string key, string file)
	{
		return mConfigs.ContainsKey(GetConfigType(file))? 
		mConfigs[GetConfigType(file)].GetCDArray(key, file):null;
	}
	/// <summary>
	/// Every file maps to JS here; each getter calls this twice, once to check and once to index,
	/// so an override must give the same answer both times.
	/// </summary>
	protected virtual ConfigType GetConfigType(string file)
	{
		return ConfigType.JS;
	}
	public virtual void Main()
	{
	}
}
