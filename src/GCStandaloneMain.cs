/*
 * Opens the standalone main menu. It switches the game mode and starts menu music, then shows
 * either the first main page or the page named in the main-menu data. That name is used once and
 * cleared, so a later load with no name set falls back to the first main page. Input and back
 * navigation are enabled only after a page has been chosen; if the first main page is missing, the
 * method returns early and skips them.
 */
using UnityEngine;
using System;

[Serializable]
public class GCStandaloneMain : GameCtrl 
{	
	/// @member methods ***************
	public	GCStandaloneMain()
	{		
		SetMode(EGameCtrlMode.NotPlaying);
	}
	
	/// @overide OnGameLoaded ***************
	public override void OnGameLoaded()
	{
		//切换到单机模式
		GameModeManager.Instance().ChangeMode(EGameMode.Standalone);

		G.BgMusicPlayer.Play(ESndBgMusic.MainMenu);

		GameCtrlManager.MainMenuData	menuData = G.GameCtrlMgr.GetDataMainMenu();

		if(string.IsNullOrEmpty(menuData.GetOpenPage()))
		{
			UiPage	menu = G.UiMgr.GetUiPage( typeof(UipFirstMain) );

			if( !menu)
			{
				Debug.LogError("can't find main menu page.");
				return;
			}

			FirstManager.Instance().FirstLoadToDo();

			menu.Show();
		}
		else
		{
			UipDefaultBackGround uipbg = G.UiMgr.GetUiPage( typeof(UipDefaultBackGround) ) as UipDefaultBackGround;
			if(uipbg && !uipbg.IsVisible()) uipbg.Show();

			// The requested page is shown over the default background and sent to the push manager
			// under the same name before the name is cleared.
			G.UiMgr.GetUiPage( menuData.GetOpenPage() ).Show();

			GamePusherManager.Instance().GameShowPushUnit(menuData.GetOpenPage());
			
			menuData.ClearOpenPage();
		}
		
		G.PauseMgr.Resume();

		G.GameCtrlMgr.EndLoadScene();
		G.GameCtrlMgr.SetCanBack(true);
	}			
	
	/// @overide OnGameDestroy	***************
	public override void OnGameDestroy()
	{
		
	}

	/// @overide OnUpdate ***************
	public override void OnUpdate (float deltaTime)
	{		
	}
		
	/// @overide OnLateUpdate ***************
	public override void OnLateUpdate (float deltaTime)
	{		
	}		
	
	/// @override
	public override void Main ()
	{
	}
}
