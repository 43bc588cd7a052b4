/*
 * Singleton holding the game server endpoint, read from a CSV table. The constructor reads a host
 * name, a fallback IP and a port, then starts DNS resolution for the name. GetIP prefers the
 * resolved address and falls back to the table IP while resolution is still pending.
 */
using UnityEngine;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// IP管理类
/// </summary>
[System.Serializable]
public class IPManager
{
	private static IPManager mInstance = null;
	
	private readonly string CONFIG_PATH = "config/ip.csv";
	private string		 mDNS;
	private IPAddress	 mIP;
	private int			 mPort;
    
    public IPManager()
    {
		mDNS = string.Empty;
		// The table is loaded on construction, so the first Instance() call performs the file read
		// and starts the DNS lookup.
		LoadTable();
    }
    
    public static IPManager Instance()
    {
        if ( mInstance == null )
            mInstance = new IPManager();
        return mInstance;
    }
	
	public virtual void Init()
	{
		// Only queries the address; the result is discarded.
		GetIP();
	}
	
	public virtual IPAddress GetIP()
	{
		IPAddress ip = CGameDNS.Instance().GetIPAddressByName( mDNS );
		// Reference comparison against the IPAddress.Any sentinel. A pending or blank host name
		// gives the table IP, while a cached entry is returned as is, including a null one.
		return ip == IPAddress.Any ? mIP : ip;
	}
	
	public virtual int GetPort()
	{
		return mPort;
	}
	
	/// <summary>
	/// Expected layout: the host name on the first line, then the IP string and the port on the
	/// next line.
	/// </summary>
	private void LoadTable()
    {
		Csv csv = new Csv( CONFIG_PATH );
        if ( csv.CanRead() )
        {
			mDNS = csv.ReadString();
			csv.NextLine();
			mIP = IPAddress.Parse( csv.ReadString() );
			mPort = csv.ReadInt();
		}
		// Called even when the file could not be read; mDNS is then empty and ResolveHostName
		// returns immediately.
		CGameDNS.Instance().ResolveHostName( mDNS );
        csv.Close();
        csv = null;	
    }	
}
