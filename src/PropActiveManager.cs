/*
 * Keeps a list of prop-activation listeners without duplicates and passes each activation to all
 * of them in the order they registered.
 */
using System.Collections.Generic;
using CGameEncode;

[System.Serializable]
public class PropActiveManager
{
    private List<INotifyPropActive> mPropActiveListener;
    public PropActiveManager()
    {
        mPropActiveListener = new List<INotifyPropActive>();
    }
	
	/// <summary>
	/// Returns false and changes nothing for a listener that is already registered.
	/// </summary>
	public virtual bool RegisterListener(INotifyPropActive listener)
	{
		if( !mPropActiveListener.Contains (listener) )
		{
			mPropActiveListener.Add(listener);
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public virtual void UnregisterListener(INotifyPropActive listener)
	{
		mPropActiveListener.Remove(listener);
	}
	
	public virtual void NotifyPropActive(Player player, float propTemplateID)
	{
		for(int i=0; i<mPropActiveListener.Count; i++)
		{
            mPropActiveListener[i].OnPropActive(player, propTemplateID);
		}
	}
	
	public virtual void Main()
	{}

}
