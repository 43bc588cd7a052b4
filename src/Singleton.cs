using System;

/// <summary>
/// One lazily created instance of T per type, made on the first Instance() call.
/// </summary>
[Serializable]
public class Singleton<T> where T : new()
{
	static T mInstance;

	public static T Instance()
	{
		if (mInstance == null)
			mInstance = new T();
		return mInstance;
	}
}
