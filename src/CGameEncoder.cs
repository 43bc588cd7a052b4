/*
 * Uses MD5 digests to name and check PlayerPrefs entries. EncodeUserKey gives an entry's key,
 * EncodeUserData gives the value expected in it, and VerifyUserData compares the stored string
 * with a fresh digest.
 */
using UnityEngine;

[System.Serializable]
public class CGameEncoder {
	
	public CGameEncoder() {
	}
	
	#region function
	public static string EncodeUserData(string str, object value) 
	{
		string keys = StringEx.ComposeString( IEMKeysManager.Instance().GetKeys(23688) , str, IEMKeysManager.Instance().GetKeys(23689) , value.ToString(), SysInfo.GetDeviceId() );
		return Encrypt.ToMD5_32(keys);
	}
	public static string EncodeUserKey(string str)
	{
		string keys = StringEx.ComposeString( IEMKeysManager.Instance().GetKeys(23690) , str, IEMKeysManager.Instance().GetKeys(23691) , SysInfo.GetDeviceId() );
		return Encrypt.ToMD5_32(keys);
	}
	public static bool VerifyUserData(string str, object value)
	{
		string nMD5Key = EncodeUserKey(str);
		string md5 = EncodeUserData(str, value.ToString());
		// Any change in the loaded key table or in the device id makes this comparison false.
		if(PlayerPrefs.GetString(nMD5Key) == md5 )
			return true;
		return false;
	}
	#endregion
	
	#region interface
	#endregion
	
	#region tools
	#endregion

	public virtual void Main () {
	
	}
}
