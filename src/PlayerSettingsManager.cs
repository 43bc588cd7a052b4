/*
 * Wraps Unity's PlayerPrefs behind a lazily created single instance, adding typed helpers that
 * store uints as strings, booleans and bytes as ints, byte arrays as hex text and dictionaries as
 * one key per entry. It also sends one upload message to the game server the first time
 * SendUserData is called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerSettingsManager
{
	static private PlayerSettingsManager mInstance = null;
	private bool mSendData = false;
	
	static public PlayerSettingsManager Instance()
	{
		if(mInstance == null) mInstance = new PlayerSettingsManager();
		return mInstance;
	}
	
	public virtual void SendUserData()
	{
		if(!mSendData)
		{
			if (G.GameClient_GS != null) G.GameClient_GS.SendData(5006,new C2G_UploadUserInfo());//上傳資料
			// The flag is set even when there is no client, so later calls never send.
			mSendData = true;
		}
	}
	
	#region SetData&GetData
	public virtual void SetUInt( string key, uint value ) { SetString (key, value.ToString() ); }
	/// <summary>
	/// A missing key reads as "0"; a stored string that is not a valid uint makes Convert throw.
	/// </summary>
	public virtual uint GetUInt( string key ) 			  { return Convert.ToUInt32( GetString (key, "0") ); }
	
	public virtual void SetBoolean(string key, bool data) { SetInt (key, Convert.ToInt32(data)); }
	/// <summary>
	/// A missing key reads as true here, and any stored int other than 1 reads as false.
	/// </summary>
	public virtual bool GetBoolean(string key) 			  { return GetInt(key, 1) == 1 ? true : false; }
	public virtual bool GetBoolean(string key, bool defaultValue) 
	{ 
		int i = defaultValue == true ? 1 : 0;
		return GetInt(key, i) == 1 ? true : false;
	}
	
	public virtual void SetByte(string key, byte data)	 { SetInt (key, Convert.ToInt32(data)); }
	public virtual byte GetByte(string key) { return GetByte( key, 0 ); }
	/// <summary>
	/// Convert.ToByte throws OverflowException if the stored int is outside 0 to 255.
	/// </summary>
	public virtual byte GetByte(string key, byte defaultValue) { return Convert.ToByte( PlayerPrefs.GetInt( key, defaultValue ) );; }
	
	public virtual void SetByteArray( string key, byte[] data)
	{
		if ( data == null)	return;
		// BitConverter gives upper-case hex pairs joined by hyphens, e.g. {0x0A, 0xFF} becomes
		// "0A-FF"; GetByteArray strips the hyphens to "0AFF" before parsing.
		string str = BitConverter.ToString ( data );
		SetString ( key, str );
	}
	
	public virtual byte[] GetByteArray( string key )
	{	
		if( !HasKey( key ) ) return null;
		
		string str = GetString ( key );
		str = str.Replace("-",string.Empty);
		byte[] bytes = StringEx.HexNumberToByte ( str );
		
		return bytes;
	}
	
	public virtual void SetInt(string key, int data) 	  { PlayerPrefs.SetInt (key, data); }
	public virtual int GetInt(string key) 				  { return GetInt(key, 0); }
	public virtual int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt (key, defaultValue); }
	
	public virtual void SetFloat(string key, float data)  { PlayerPrefs.SetFloat (key, data); }
	public virtual float GetFloat(string key) 			  { return GetFloat(key, 0f); }
	public virtual float GetFloat(string key, float defaultValue) { return PlayerPrefs.GetFloat (key, defaultValue); }
	
	public virtual void SetString(string key, string data){ PlayerPrefs.SetString (key, data); }
	public virtual string GetString(string key)			  { return GetString(key, string.Empty); }
	public virtual string GetString(string key, string defaultValue) { return PlayerPrefs.GetString (key, defaultValue); }
	
	public virtual void SetDictionary(string depart, Dictionary<string, string> dict)
	{
		if( string.IsNullOrEmpty( depart ) || dict == null ) return;
		
		foreach( string key in dict.Keys )
		{
			// Each entry becomes its own key, e.g. depart "audio" and key "vol" are stored under
			// "audio_vol".
			SetString( depart + "_" + key, dict[key] );
		}
	}
	
	public virtual Dictionary<string, string> GetDictionary(string depart, Dictionary<string, string> templateDict, bool keepDefault)
	{
		if( string.IsNullOrEmpty( depart ) || templateDict == null ) return null;
		
		Dictionary<string, string> dict = new Dictionary<string, string>();
		foreach( string key in templateDict.Keys )
		{
			// With keepDefault, a missing or empty stored value takes the template's value;
			// without it, missing entries come back as empty strings. Only the template's keys are
			// read.
			if( keepDefault )
			{
				if( string.Empty != GetString( depart + "_" + key ) )
					dict.Add( key, GetString( depart + "_" + key ) );
				else
					dict.Add( key, templateDict[key] );
			}
			else
				dict.Add( key, GetString( depart + "_" + key ) );
		}
		
		return dict;
	}
	#endregion
	
	#region Key
	public virtual bool HasKey(string key)				  { return PlayerPrefs.HasKey (key); }
	public virtual void DeleteKey(string key)			  { if( HasKey( key ) ) PlayerPrefs.DeleteKey (key); }
	public virtual void DeleteAll() 					  { PlayerPrefs.DeleteAll (); }
	public virtual void Save() 							  { PlayerPrefs.Save (); }
	#endregion
	
	public virtual void Main() { }	// just to edit
}
