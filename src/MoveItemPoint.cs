using UnityEngine;

/// <summary>
/// Data record for one moving item's path, filled field by field by MoveItemPointReader and read
/// back through getters. It holds the start, end and direction vectors, the respawn delay and the
/// speed.
/// </summary>
[System.Serializable]
public class MoveItemPoint 
{
	public int mIndex;
	public string mName;
	public Vector3 mStartPos;
	public Vector3 mEndPos;
	public Vector3 mDirection;
	/// <summary>
	/// Respawn delay in seconds; -1 means the item never comes back.
	/// </summary>
	public float mReborn;
	public float mSpeed;
    public MoveItemPoint()
	{
    }
    public virtual Vector3 GetStartPos()
    {
        return mStartPos;
    }
    public virtual Vector3 GetEndPos()
    {
        return mEndPos;
    }
    public virtual Vector3 GetDirection()
    {
        return mDirection;
    }
	public virtual float GetRebornTime()
	{
		return mReborn;
	}
	public virtual float GetSpeed()
	{
		return mSpeed;
	}
}
