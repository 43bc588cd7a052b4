/*
 * Keeps a process-wide registry of manager objects that other code reaches as G.SomethingMgr, plus
 * two adjustable volume limits and a helper that finds the craft attached to a game object. No
 * field is assigned here, so each stays null until code elsewhere sets it. Callers such as
 * GameCtrlManager check some of these fields for null before use and dereference others directly.
 * The fields are static, so their values belong to the type and are independent of any G component
 * placed in a scene.
 */
using System;
using UnityEngine;

[Serializable]
public class G : MonoBehaviour 
{
	#region variable
	//////////////////////////////////////////////////////////////////////////////////	
	//
	// common
	//
	public static LoadingBgManager LoadingBgMgr;
	public static GameCtrlManager GameCtrlMgr;
	public static ScreenEffectManager ScreenEffectMgr;
	public static UnityDrawManager UnityDrawMgr;

	public static UiManager       UiMgr;
    public static UiPageAnimationManager UipAnimMgr;

	public static CharacterDataManager CharacterDataMgr;		
	public static PetDataManager PetDataMgr;
	public static CraftDataManager CraftDataMgr;
	public static EffectDataManager EffectDataMgr;
	public static EffectManager EffectMgr;

	public static ItemManager ItemMgr;
    public static CameraManager  CameraMgr;
    public static RenderTexManager RenderTexMgr;
	
	public static LevelDataManager LevelDataMgr;
	public static LevelManager    LevelMgr;

	public static PlayerManager   PlayerMgr;
	public static RaceManager     RaceMgr;
	public static RaceHandlerManager RaceHandlerMgr;
	public static SoundManager    SoundMgr;
	public static BgMusicPlayerManager BgMusicPlayer;

	public static TagObjectManager TagObjectMgr;
	public static ZoneObjectManager ZoneObjectMgr;
	public static WeatherManager WeatherMgr;

	public static AiManager       AIMgr;
	public static FontManager	  FontMgr;

	public static PropManager     PropMgr;
	public static ConfigManager   ConfigMgr;
	public static RepManager      RepMgr;

	//////////////////////////////////////////////////////////////////////////////////	
	//
	// HR!
	//
	public static ScreenBillboardManager ScreenBillboardMgr;
	public static NPCManager NPCMgr;
	public static PauseManager PauseMgr;
	public static AcceleratePanelManager AccPanelMgr;
	public static SmallMapManager SmallMapMgr;
	public static MatchTimeManager MatchTimeMgr;
	public static LapManager LapMgr;
	public static ItemColumnManager ItemColumnMgr;
	public static PlayerRankManager PlayerRankMgr;
	public static CraftStatusManager CraftStatusMgr;
	public static SceneObjectManager SceneObjectMgr;
	public static PropBoxManager PropBoxMgr;
	public static PropActiveManager PropActiveMgr;
	public static PopupTipsManager PopupTipsMgr;
    public static MovieCameraManager MovieCameraMgr;
    public static ViewportCameraManager ViewportCameraMgr;
    //////////////////////////////////////////////////////////////////////////////////	
    //
    // new network
    //
    public static NetworkManager NetworkMgr;
    public static GameClient_GameServer GameClient_GS;

    #endregion
	
	//////////////////////////////////////////////////////////////////////////////////	
	//
	// define 
	//
	public static float MusicMax = 1f;
	public static float SoundMax = 1f;
	
	//////////////////////////////////////////////////////////////////////////////////	
	//
	// utility function
	//
	public static CraftBase GetPlayerCraft(GameObject gameObject)
	{
		CraftBehaviour craftBehaviour = gameObject.GetComponent<CraftBehaviour>();
		if (craftBehaviour)
			return craftBehaviour.GetCraft();

		return null;
	}
	
	/// <summary>
	/// Empty virtual hook; nothing here calls it.
	/// </summary>
	public virtual void Main(){}
}
