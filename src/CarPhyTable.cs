/*
 * Holds car physics tuning numbers, all zero until a caller sets them; it has no logic.
 */
using System;

[Serializable]
public class CarPhyTable
{
	public float mAccSpeed;
	public float mAngleSpeed;
	public float mMaxSpeed;
	public float mV0;
	public float mDrag;

	public CarPhyTable() : base()
	{
		mAccSpeed = 0;
		mAngleSpeed = 0;
		mMaxSpeed = 0;
		mV0 = 0;
		mDrag = 0;
	}

    public virtual void Main()
	{
	}
}
