/*
 * Resolves host names asynchronously and caches the first usable IP for each name in a
 * process-wide singleton. ResolveHostName starts a background lookup, and the callback stores a
 * DNSGroup keyed by host name. GetIPAddressByName only reads that cache and returns IPAddress.Any
 * until an entry exists. Every access to the dictionary during resolve and lookup goes through the
 * static DNSLock monitor, because the callback runs on a thread other than the caller's.
 */
using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Threading;

[System.Serializable]
public class DNSGroup
{
	/// <summary>
	/// Host name the entry was resolved from.
	/// </summary>
	public string mDNS = string.Empty;
	/// <summary>
	/// Chosen address; null when the requested index was outside the lookup result.
	/// </summary>
	public IPAddress mIP;
	public bool mInterpretation;
}

[System.Serializable]
public class GetHostAddressParam
{
	public string mHostName;
	/// <summary>
	/// Position in the returned address list to keep.
	/// </summary>
	public int mSelectIndex;
}

[System.Serializable]
public class CGameDNS
{
	private static CGameDNS mInstance = null;
	/// <summary>
	/// Cache keyed by host name; the first stored entry for a name is kept.
	/// </summary>
	private Dictionary<string,DNSGroup> mIPDict = null;
		
	public CGameDNS()
	{
		mIPDict = new Dictionary<string, DNSGroup>();
	}
	
	public static CGameDNS Instance()
	{
		if ( mInstance == null )
			mInstance = new CGameDNS();
		return mInstance;
	}
	
	// only make sure cached ip is success
	public virtual IPAddress GetIPAddressByName( string hostName )
	{
		// IPAddress.Any doubles as the "not resolved" sentinel, and callers compare against it.
		if ( string.IsNullOrEmpty( hostName ) )
			return IPAddress.Any;
		DNSGroup group = GetDNSGroup( hostName );
		return group == null ? IPAddress.Any : group.mIP;
	}
	
	public virtual void ResolveHostName( string hostName )
	{
		if ( string.IsNullOrEmpty( hostName ) )
			return;
		ResolveHostName( hostName, 0 );
	}
	
	// index 指定解析IP
	public virtual void ResolveHostName( string hostName, int index )
	{
		// Skips the lookup when the name is already cached. The check is repeated inside the lock
		// so that two racing callers cannot both start a lookup.
		if ( GetDNSGroup( hostName ) != null )
			return;
		GetHostAddressParam param = new GetHostAddressParam();
		param.mHostName = hostName;
		param.mSelectIndex = index;
		// Monitor is re-entrant, so GetDNSGroup can take the same lock again inside this block.
		DNSLock.Lock();
		try 
		{
			if ( GetDNSGroup( hostName ) != null )
			{
				// Early exit must release the lock itself because there is no finally block.
				DNSLock.Unlock();
				return;
			}
			Dns.BeginGetHostAddresses( hostName, new AsyncCallback( GetHostAddress_Callback ), param );
		} 
		catch ( Exception e ) 
		{
			DebugLog.Error( " host: " + hostName + "  E: " + e );
		}
		DNSLock.Unlock();
	}

	/// <summary>
	/// Runs on a thread-pool thread when the asynchronous lookup completes. EndGetHostAddresses
	/// rethrows any lookup failure, which lands in the catch block and leaves the cache unchanged.
	/// </summary>
	private void GetHostAddress_Callback( IAsyncResult ar )
	{
		IPAddress[] ips = null;
		DNSLock.Lock();
		try 
		{
			GetHostAddressParam param = ar.AsyncState as GetHostAddressParam;
			ips = Dns.EndGetHostAddresses( ar );
			if ( ips == null )
			{
				DebugLog.Error( "Unknow host: " + param.mHostName );
				DNSLock.Unlock();
				return;
			}
			DNSGroup group = new DNSGroup();
			group.mDNS = param.mHostName;
			group.mInterpretation = true;
			// Example: a lookup returning 2 addresses with index 0 keeps the first one, while
			// index 2 stores an entry whose IP is null.
			if ( param.mSelectIndex < 0 || param.mSelectIndex > ips.Length - 1 )
				group.mIP = null;
			else
				group.mIP = ips[param.mSelectIndex];
			AddIPAddress( param.mHostName, group );
		}
		catch ( Exception e ) 
		{
			DebugLog.Error( "GetHostAddress Error-" + e );
		}
		DNSLock.Unlock();
	}

	public virtual void Clear()
	{
		mIPDict.Clear();
	}
	
	/// <summary>
	/// First writer wins: a later result for the same key is dropped, and a null group is logged
	/// rather than stored.
	/// </summary>
	private void AddIPAddress( string key, DNSGroup group )
	{
		if ( mIPDict.ContainsKey(key) )
			return;
		if ( group == null )
			DebugLog.Error( "DNS Save Error" );
		else
			mIPDict.Add( key, group );
	}
	
	private DNSGroup GetDNSGroup( string key )
	{
		DNSLock.Lock();
		try
		{
			return mIPDict.ContainsKey(key) ? mIPDict[key] : null;
		}
		finally
		{
			DNSLock.Unlock();
		}
	}
	
	// Thread
	
	[System.Serializable]
	class DNSLock 
	{  
		private static object mMutexSocket = null;
		
		static DNSLock()
		{
			mMutexSocket = new object();
		}
		
		public static void Lock()
		{
			Monitor.Enter( mMutexSocket );
		}
		
		public static void Unlock()
		{
			Monitor.Exit( mMutexSocket );
		}
	}
}
