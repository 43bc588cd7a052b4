/*
 * Keeps an on/off activity flag that starts true and calls UpdateUI on each SetActivity; UpdateUI
 * is empty here but virtual.
 */
using System;

[Serializable]
public class ItemColumnManager 
{
	private bool mActivity;

    public ItemColumnManager()
    {
        mActivity = true;
    }

    public virtual void SetActivity (bool active)
	{
		mActivity = active;
		this.UpdateUI ();
	}
	
	public virtual bool IsActivity ()
	{
		return mActivity;
	}
	
	public virtual void UpdateUI ()
	{
    }

}
