/*
 * Holds whether the accelerate panel is shown, starting as shown, and pushes each change to the
 * in-game UI page.
 */
using System;
using UnityEngine;

[Serializable]
public class AcceleratePanelManager
{
    private Boolean mActivity;

    public AcceleratePanelManager()
    {
        mActivity = true;
    }

    public virtual void SetActivity(Boolean active)
    {
        mActivity = active;
        UpdateUI();
    }
    public virtual Boolean IsActivity()
    {
        return mActivity;
    }
    public virtual void UpdateUI()
    {
        UipInGame uipInGame = G.UiMgr.GetUiPage("UipInGame") as UipInGame;
        // If the page is not found, only the flag changes and no UI is touched.
        if (uipInGame)
        {
            uipInGame.ShowAcceleratePanel(mActivity);
        }
    }
    public virtual void Main()
    {
    }
}
