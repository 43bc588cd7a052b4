/*
 * Base configuration lookup in which every typed getter returns null and Main does nothing, so
 * ConfigJS supplies the real answers.
 */
using System;

[Serializable]
public class Config
{
	public Config()
	{
	}
	
	public virtual CDFloat GetCDFloat(string key, string file)
	{
		return null;
	}
	
	public virtual CDString GetCDString(string key, string file)
	{
		return null;
	}
	
	public virtual CDTable GetCDTable(string key, string file)
	{
		return null;
	}
	
	public virtual CDArray GetCDArray(string key, string file)
	{
		return null;
	}

	public virtual void Main()
	{
	}
}
