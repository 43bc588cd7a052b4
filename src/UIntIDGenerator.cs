using System;
using System.Threading;

/// <summary>
/// Hands out 1, 2, 3... safely across threads.
/// </summary>
[Serializable]
public class UIntIDGenerator
{
	uint mLastID;

	public virtual uint New()
	{
		return Interlocked.Increment(ref mLastID);
	}
}
