/*
 * Holds a match-timer visibility flag, on by default, and pushes each change to the in-game UI
 * page. If no page named "UipInGame" of that type is found, UpdateUI does nothing.
 */
using System;
using UnityEngine;


[Serializable]
public class MatchTimeManager
{
	private bool mActivity;	
	
	public MatchTimeManager()
	{
		mActivity = true;
	}
	
	public virtual void SetActivity( bool active)
	{
		mActivity = active;
		UpdateUI();
	}
	
	public virtual bool IsActivity()
	{
		return mActivity;
	}
	
	public virtual void UpdateUI()
	{
		UipInGame inGame = G.UiMgr.GetUiPage("UipInGame") as UipInGame;
		if(inGame)
			inGame.ShowMatchTime(mActivity);
	}
	
	public virtual void Main() {}
}
