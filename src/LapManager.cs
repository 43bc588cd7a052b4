/*
 * Keeps an on/off flag that starts true and, on each SetActivity, passes it to the lap display of
 * the in-game UI page when that page is found.
 */
using System;

[Serializable]
public class LapManager 
{
	private bool mActivity;

    public LapManager()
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
        UipInGame ui_panel_in_game = G.UiMgr.GetUiPage("UipInGame") as UipInGame;
        if (ui_panel_in_game)
        {
            ui_panel_in_game.ShowLap(this.mActivity);
        }
    }

}
