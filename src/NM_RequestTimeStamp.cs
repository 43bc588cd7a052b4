/*
 * A serializable NetData message carrying a user id, a client timestamp and a server timestamp.
 */
using UnityEngine;

[System.Serializable]
public class NM_RequestTimeStamp : NetData
{
	public uint mUserId;
	public ulong mClientTimestamp;
	public ulong mServerTimestamp;
};
