/*
 * Holds a race's lap count and elapsed time; the time starts at zero and grows by each delta
 * passed to Update.
 */
using CGameEncode;

[System.Serializable]
public class Race
{
    private int mTotalLap;
    private float mCurTime;
	public Race()
	{
		mTotalLap = 0;
		mCurTime = 0;
	}
	
	public virtual int GetTotalLap()
    {
        return mTotalLap;
    }
	public virtual void SetTotalLap(int val)
    {
        mTotalLap = val;
    }
	
	public virtual float GetCurrentTime()
    {
        return mCurTime;
    }
	
	public virtual void Update(float detalTime)
    {
        mCurTime += detalTime;
    }
	
	public virtual void Main()
	{}


}
