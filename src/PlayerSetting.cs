/// <summary>
/// Caches the sound, music and vibration switches in static fields. ReadConfig loads them from
/// PlayerSettingsManager with true as the default and applies them to G.SoundMax, G.MusicMax and
/// VibrateManager. Each setter stores its value in settings, but only SetVibrate applies its change
/// at once. Sound and music changes reach G.SoundMax and G.MusicMax only on the next ReadConfig.
/// </summary>
public class PlayerSetting
{
	/////////////////////  数据读取 ////////////////////////
	public static void ReadConfig()
	{

		mSoundOn = PlayerSettingsManager.Instance().GetBoolean("Sound", true);
		mVibrate = PlayerSettingsManager.Instance().GetBoolean("Vibrate", true);
		mMusicOn = PlayerSettingsManager.Instance().GetBoolean("Music", true);


		G.SoundMax = mSoundOn ? 1.0f : 0f;
		G.MusicMax = mMusicOn ? 1.0f : 0f;
		
		VibrateManager.Instance().UseVibrate = mVibrate;
	}
	
	/////////////////////  震动设置 ////////////////////////
	public static bool GetVibrate()
	{
		return mVibrate;
	}
	public static void SetVibrate( bool b )
	{
		mVibrate = b;
		VibrateManager.Instance().UseVibrate = mVibrate;
		PlayerSettingsManager.Instance().SetBoolean("Vibrate", b );
	}
	
	/////////////////////  音效设置 ////////////////////////
	public static bool GetSoundOn()
	{
		return mSoundOn;
	}
	public static void SetSoundOn( bool b )
	{
		mSoundOn = b;
		PlayerSettingsManager.Instance().SetBoolean("Sound", b );
	}
	/////////////////////  音乐设置 ////////////////////////
	public static bool GetMusicOn()
	{
		return mMusicOn;
	}
	public static void SetMusicOn( bool b )
	{
		mMusicOn = b;
		PlayerSettingsManager.Instance().SetBoolean("Music", b );
	}
	
	public static bool mSoundOn = true;
	public static bool mVibrate = true;
	public static bool mMusicOn = true;

}
