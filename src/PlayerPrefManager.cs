/*
 * Wraps Unity PlayerPrefs in static getters and setters for the user name, auto-save, full screen,
 * sound, music and resolution, each under its own key. Booleans are stored as the ints 0 or 1, and
 * any nonzero value reads as true. Auto-save and full screen default to false, sound and music to
 * on, volumes to 1.0 and resolution to 0.
 */
using UnityEngine;

/// <summary>
/// 玩家偏好类
/// </summary>
public class PlayerPrefManager
{
	/// <summary>
	/// These keys are public and writable, so changing one at run time redirects every later read
	/// and write.
	/// </summary>
	public static string USER_ID = "Name";
	public static string AUTO_SAVE = "Save";
	public static string FULL_SCREEN = "Full";
	public static string SOUND_ON = "Sound";
	public static string SOUND_MAX = "Sound_Max";
	public static string MUSIC_ON = "Music";
	public static string MUSIC_MAX = "Music_Max";
	public static string RESOLUTION_TYPE = "Resolution_Type";
	
	public static string GetUsername()
	{
		return PlayerPrefs.GetString( USER_ID );
	}
	public static void SaveUserName( string str )
	{
		PlayerPrefs.SetString( USER_ID, str );
	}
	
	public static bool GetAuto_Save()
	{
		int auto_save;
		
		if( 0 == PlayerPrefs.GetInt( AUTO_SAVE, 0 ) )
			auto_save = 0;
		else
			auto_save = 1;
		
		return auto_save == 1;
	}
	public static void SetAuto_Save( bool b )
	{
		PlayerPrefs.SetInt( AUTO_SAVE, ( b == false ) ? 0 : 1 );
	}
	
	public static bool GetFuulScreen()
	{
		int full;
		
		if( 0 == PlayerPrefs.GetInt( FULL_SCREEN, 0 ) )
			full = 0;
		else
			full = 1;
		
		return full == 1;
	}
	public static void SetFullScreen( bool b )
	{
		PlayerPrefs.SetInt( FULL_SCREEN, ( b == false ) ? 0 : 1 );
	}
	
	public static bool GetSoundOn()
	{
		int sound = PlayerPrefs.GetInt( SOUND_ON, 1 );
		return ( sound != 0 );
	}
	public static void SetSoundOn( bool b )
	{
		PlayerPrefs.SetInt( SOUND_ON, ( b == false ) ? 0 : 1 );
	}
	public static float GetSoundMax()
	{
		return PlayerPrefs.GetFloat( SOUND_MAX, 1.0f );
	}
	public static void SetSoundMax( float f )
	{
		PlayerPrefs.SetFloat( SOUND_MAX, f );
	}
	public static bool GetMusicOn()
	{
		int music = PlayerPrefs.GetInt( MUSIC_ON, 1 );
		return ( music != 0 );
	}
	public static void SetMusicOn( bool b )
	{
		PlayerPrefs.SetInt( MUSIC_ON, ( b == false ) ? 0 : 1 );
	}
	public static float GetMusicMax()
	{
		return PlayerPrefs.GetFloat( MUSIC_MAX, 1.0f );
	}
	public static void SetMusicMax( float f )
	{
		PlayerPrefs.SetFloat( MUSIC_MAX, f );
	}
	
	public static int GetResolution()
	{
		return PlayerPrefs.GetInt( RESOLUTION_TYPE, 0 );
	}
	public static void SetResolution( int val )
	{
		PlayerPrefs.SetInt( RESOLUTION_TYPE, val );
	}
	
	public static void DeleteKey( string key )
	{
		PlayerPrefs.DeleteKey( key );
	}
	
	/// <summary>
	/// Deletes every PlayerPrefs key, not only the ones listed here.
	/// </summary>
	public static void ClearUp()
	{
		PlayerPrefs.DeleteAll();
	}
}
