/*
 * Answers typed configuration lookups from three factory objects built in the constructor. Each
 * getter picks one factory by comparing the file argument with a fixed name. It then returns that
 * factory's entry for the key from the collection matching the requested type. A file name
 * matching none of the three, or a key absent from the chosen factory, gives null, the same as the
 * base Config.
 */
using System;

[Serializable]
public class ConfigJS : Config
{
	protected EffectFactory mEffectFactory;
	protected PropFactory mPropFactory;
	protected SceneObjectFactory mSOFactory;

	public ConfigJS()
	{
		mEffectFactory = new EffectFactory();
		mPropFactory = new PropFactory();
		mSOFactory = new SceneObjectFactory();
	}
	
	public override CDFloat GetCDFloat(string key, string file)
	{
		// Exact, case-sensitive ordinal comparison; a null file throws NullReferenceException
		// before any lookup.
		if (file.Equals("EffectFactory"))
		{
			if (mEffectFactory.mCDFloats.ContainsKey(key))
			{
				return mEffectFactory.mCDFloats[key];
			}
		}
		else if (file.Equals("PropFactory"))
		{
			if (mPropFactory.mCDFloats.ContainsKey(key))
			{
				return mPropFactory.mCDFloats[key];
			}
		}
		else if (file.Equals("SceneObjectFactory"))
		{
			if (mSOFactory.mCDFloats.ContainsKey(key))
			{
				return mSOFactory.mCDFloats[key];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Same dispatch as GetCDFloat, over each factory's string entries.
	/// </summary>
	public override CDString GetCDString(string key, string file)
	{
		if (file.Equals("EffectFactory"))
		{
			if (mEffectFactory.mCDStrings.ContainsKey(key))
			{
				return mEffectFactory.mCDStrings[key];
			}
		}
		else if (file.Equals("PropFactory"))
		{
			if (mPropFactory.mCDStrings.ContainsKey(key))
			{
				return mPropFactory.mCDStrings[key];
			}
		}
		else if (file.Equals("SceneObjectFactory"))
		{
			if (mSOFactory.mCDStrings.ContainsKey(key))
			{
				return mSOFactory.mCDStrings[key];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Same dispatch as GetCDFloat, over each factory's table entries.
	/// </summary>
	public override CDTable GetCDTable(string key, string file)
	{
		if (file.Equals("EffectFactory"))
		{
			if (mEffectFactory.mCDTables.ContainsKey(key))
			{
				return mEffectFactory.mCDTables[key];
			}
		}
		else if (file.Equals("PropFactory"))
		{
			if (mPropFactory.mCDTables.ContainsKey(key))
			{
				return mPropFactory.mCDTables[key];
			}
		}
		else if (file.Equals("SceneObjectFactory"))
		{
			if (mSOFactory.mCDTables.ContainsKey(key))
			{
				return mSOFactory.mCDTables[key];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Same dispatch as GetCDFloat, over each factory's array entries.
	/// </summary>
	public override CDArray GetCDArray(string key, string file)
	{
		if (file.Equals("EffectFactory"))
		{
			if (mEffectFactory.mCDArrays.ContainsKey(key))
			{
				return mEffectFactory.mCDArrays[key];
			}
		}
		else if (file.Equals("PropFactory"))
		{
			if (mPropFactory.mCDArrays.ContainsKey(key))
			{
				return mPropFactory.mCDArrays[key];
			}
		}
		else if (file.Equals("SceneObjectFactory"))
		{
			if (mSOFactory.mCDArrays.ContainsKey(key))
			{
				return mSOFactory.mCDArrays[key];
			}
		}
		return null;
	}
}
