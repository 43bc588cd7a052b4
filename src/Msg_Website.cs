/*
 * Defines the request and reply for the server-info exchange. C2G_ServerInfo carries the client
 * version from VersionManager. G2C_ServerInfo carries a game-server address, a website buffer and
 * an operation type, with getters that turn these into a string, an IPAddress or an int.
 */
using System;
using System.Net;

using UnityEngine;

[System.Serializable]
public class C2G_ServerInfo : NetData 
{
	public byte[] uchArrVersion;
    
    public static readonly int uchArrVersion_SIZE = 4;
    
    public C2G_ServerInfo()
    {
    	uchArrVersion = new byte[uchArrVersion_SIZE];
    	// uchArrVersion ends up as the array GetVersion returns, in place of the allocation above.
    	uchArrVersion = VersionManager.Instance().GetVersion( );
    }
}

[System.Serializable]
public class G2C_ServerInfo : NetData 
{
	public NetAddr kServerInfo;
	
    public byte[] uchArrWebSite;
    
    public byte uchOPType;
    
    // uchOPType's values, read by LoginManager.VersionNotMatch; 2 to 4 are _OP_TYPE's RemindUpdate, ForceUpdate and ForceQuit.
    public enum EXECUTE_OPTYPE { OP_OPTIONAL_UPDATE = 2, OP_FORCE_UPDATE, OP_FORCE_CLOSE_WEBSITE, OP_OPTIONAL_UPDATE_WEBSITE, OP_FORCE_UPDATE_WEBSITE }
    
    public static readonly int uchArrWebSite_SIZE = 512;
    
    public G2C_ServerInfo()
    {
    	kServerInfo = new NetAddr( );
    	uchArrWebSite = new byte[uchArrWebSite_SIZE];
    }
    
    public virtual int GetOPType()
    {
    	return System.Convert.ToInt32(uchOPType);
    }
    
    public virtual string GetWebSite( )
    {
    	// Decoded from the 512-byte buffer by StringEx.FromUnicodeByte.
    	return StringEx.FromUnicodeByte( uchArrWebSite );
    }
    
    public virtual NetAddr GetServerInfo( )
    {
    	return kServerInfo;
    }
    
    public virtual IPAddress GetIP( )
    {
    	// Built from the four ucaIp bytes, so the result is an IPv4 address.
    	return new IPAddress(kServerInfo.ucaIp);
    }
    
    public virtual ushort GetPort( )
    {
    	return kServerInfo.ushPort;
    }
}
