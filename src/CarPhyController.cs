/*
 * Turns four key-down flags into steering and throttle inputs; left wins over right and down over
 * up.
 */
using System;

[Serializable]
public class CarPhyController
{
	public bool mIsUpKeyDown;
	public bool mIsDownKeyDown;
	public bool mIsLeftKeyDown;
	public bool mIsRightKeyDown;

	public CarPhyController() : base()
	{
		mIsUpKeyDown = false;
		mIsDownKeyDown = false;
		mIsLeftKeyDown = false;
		mIsRightKeyDown = false;
	}

    public virtual int GetRotation()
	{
		return mIsLeftKeyDown ? - 1 : mIsRightKeyDown ? 1 : 0;
	}
    
    public virtual float GetForward()
	{
		// Holding down gives -0.5, so reverse input is half of forward.
		return mIsDownKeyDown ? - 0.5f : mIsUpKeyDown ? 1 : 0;
	}

    public virtual void Main()
	{
	}
}
