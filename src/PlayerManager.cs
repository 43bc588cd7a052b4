/*
 * Keeps the race's players in three groups: one host, a list of AI players with ids counted up
 * from AI_PLAYER_BEGIN_ID, and remote players keyed by id. Lookups and enumerations search in the
 * order host, AI, remote. Create methods register players, DeleteAllPlayer terminates and clears
 * all three groups, and the per-frame Update and the pause and resume calls fan out to the stored
 * players.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayerManager
{
	public const int HOST_PLAYER_ID		= 1;
	public const int AI_PLAYER_BEGIN_ID	= 500;

	private HostPlayer mHostPlayer;
	/// <summary>
	/// Next id to hand out to an AI player; advanced by CreateAiPlayer and reset by
	/// DeleteAllPlayer.
	/// </summary>
	private int mAiPlayerID;
	private List<AiPlayer> mAiPlayerList;
	private Dictionary< int, RemotePlayer > mRemotePlayerMap;

	public PlayerManager()
	{
		mAiPlayerID = AI_PLAYER_BEGIN_ID;
		mAiPlayerList = new List<AiPlayer>();
		mRemotePlayerMap = new Dictionary<int, RemotePlayer>();
	}

	// Get Player
	public virtual int GetPlayerNum()
	{
		// The trailing 1 counts a host slot whether or not a host has been created.
		return mRemotePlayerMap.Count + mAiPlayerList.Count + 1;
	}

	//定位玩家
	public virtual HostPlayer GetHostPlayer()
	{
		return mHostPlayer;
	}

	/// <summary>
	/// Checks the host first, then scans the AI list linearly, then the remote map; returns null
	/// when no group has the id.
	/// </summary>
	public virtual Player GetPlayer( int id )
	{
		if ( mHostPlayer != null && mHostPlayer.GetPlayerId() == id )
			return mHostPlayer;

		for ( int i = 0; i < mAiPlayerList.Count; i++ )
		{
			if ( mAiPlayerList[i].GetPlayerId() == id )
				return mAiPlayerList[i];
		}

		if ( mRemotePlayerMap.ContainsKey( id ) )
		{
			return mRemotePlayerMap[id];
		}

		return null;
	}

	/// <summary>
	/// Also matches the host id, so a caller passing the local id gets the host back.
	/// </summary>
	public virtual Player GetRemotePlayer( int id )
	{
		if ( mHostPlayer != null && mHostPlayer.GetPlayerId() == id )
			return mHostPlayer;

		if ( mRemotePlayerMap.ContainsKey( id ) )
		{
			return mRemotePlayerMap[id];
		}

		return null;
	}

	public virtual Player[] GetAllPlayerArray()
	{
		int playerNum = 0;
		if ( mHostPlayer != null )
			playerNum++;
		
		playerNum += mAiPlayerList.Count;
		playerNum += mRemotePlayerMap.Count;

		// Unlike GetAllPlayerList, this returns null rather than an empty array when no player
		// exists.
		if ( playerNum <= 0 )
			return null;
		
		// Fills the array host first, then AI players in creation order, then remote players in
		// dictionary enumeration order.
		int index = 0;
		Player [] playerList = new Player[playerNum];
		if ( mHostPlayer != null )
		{
			playerList[index] = mHostPlayer;
			index++;
		}

		for ( int i = 0; i < mAiPlayerList.Count; i++ )
		{
			playerList[index] = mAiPlayerList[i] as Player;
			index++;
		}

		foreach ( var pair in mRemotePlayerMap )
		{
			playerList[index] = pair.Value as Player;
			index++;
		}

		return playerList;
	}

	public virtual List<Player> GetAllPlayerList()
	{
		List<Player> playerList = new List<Player>();
		if ( mHostPlayer != null )
			playerList.Add( mHostPlayer );
		
		for ( int i = 0; i < mAiPlayerList.Count; i++ )
		{
			playerList.Add( mAiPlayerList[i] as Player );
		}
		
		foreach ( var pair in mRemotePlayerMap )
		{
			playerList.Add( pair.Value as Player );
		}

		return playerList;
	}

	public virtual List<Player> GetAllNonHostPlayerList()
	{
		List<Player> playerList = new List<Player>();
		
		for ( int i = 0; i < mAiPlayerList.Count; i++ )
		{
			playerList.Add( mAiPlayerList[i] as Player );
		}
		
		foreach ( var pair in mRemotePlayerMap )
		{
			playerList.Add( pair.Value as Player );
		}
		
		return playerList;
	}

	public virtual List<int> GetRemotePlayersID()
	{
		List<int> playerList = new List<int>();
		foreach ( var pair in mRemotePlayerMap )
		{
			playerList.Add( pair.Value.GetPlayerId() );
		}

		return playerList;
	}

	////////////////////////////////////////////////////////////////////////
	//	function: creat a player
	////////////////////////////////////////////////////////////////////////
	public virtual Player CreateHostPlayer()
	{
		// Replaces any previous host reference without terminating it.
		mHostPlayer = new HostPlayer( HOST_PLAYER_ID );
		return mHostPlayer;
	}

	public virtual Player CreateHostPlayer( int id )
	{
		mHostPlayer = new HostPlayer( id );
		return mHostPlayer;
	}

	public virtual RemotePlayer CreateRemotePlayer( int id )
	{
		// Calling this twice with one id returns the player made by the first call.
		if ( !mRemotePlayerMap.ContainsKey( id ) )
		{
			RemotePlayer player = new RemotePlayer( id );
			mRemotePlayerMap.Add(id, player);
			return player;
		}
		else
		{
			return mRemotePlayerMap[id];
		}
	}

	public virtual AiPlayer CreateAiPlayer()
	{
		// Ids run upward from AI_PLAYER_BEGIN_ID, so the first AI player gets 500 and the second
		// 501 until DeleteAllPlayer resets the counter.
		AiPlayer player = new AiPlayer( mAiPlayerID );
		mAiPlayerID++;

		mAiPlayerList.Add( player );

		return player;
	}

	public virtual RepPlayer CreateRepPlayer()
	{
		// Takes the id the next AI player would receive, but neither advances the counter nor
		// stores the player here.
		RepPlayer player = new RepPlayer( mAiPlayerID );
		return player;
	}

	/////////////////////////////////////////////////////////////////////////
	//	function: remove all player
	/////////////////////////////////////////////////////////////////////////
	public virtual void DeleteAllPlayer()
	{
		// Each player is terminated before the collections are cleared, and the AI id counter goes
		// back to its starting value.
		if ( mHostPlayer != null )
		{
			mHostPlayer.Terminate();
			mHostPlayer = null;
		}

		for ( int i = 0; i < mAiPlayerList.Count; i++ )
		{
			mAiPlayerList[i].Terminate();
		}
		mAiPlayerList.Clear();

		foreach ( var pair in mRemotePlayerMap )
		{
			pair.Value.Terminate();
		}
		mRemotePlayerMap.Clear();

		mAiPlayerID = AI_PLAYER_BEGIN_ID;
	}
	
	public virtual Player[] GetEnablePlayerList()
	{
		List<Player> playerList = new List<Player>();
		// Only the host and AI players are filtered by IsEnable; remote players are not included.
		if ( mHostPlayer != null && mHostPlayer.IsEnable() )
			playerList.Add( mHostPlayer );
		
		for ( int i = 0; i < mAiPlayerList.Count; i++ )
		{
			if ( mAiPlayerList[i].IsEnable() )
				playerList.Add( mAiPlayerList[i] as Player );
		}

		return playerList.ToArray();
	}

	/////////////////////////////////////////////////////////////////////////
	//	function:remove player by player id
	/////////////////////////////////////////////////////////////////////////
	public virtual void DeletePlayer( int id )
	{
		// Only disables the player and keeps it in its collection; a host match skips the AI
		// search, and remote ids are not handled here.
		if ( mHostPlayer != null && mHostPlayer.GetPlayerId() == id )
		{
			mHostPlayer.SetEnable(false);
		}
		else
		{
			for ( int i = 0; i < mAiPlayerList.Count; i++ )
			{
				if ( mAiPlayerList[i].GetPlayerId() == id )
				{
					mAiPlayerList[i].SetEnable(false);
					break;
				}
			}
		}
	}

	public virtual void DeleteRemotePlayer( int id )
	{
		if ( mRemotePlayerMap.ContainsKey( id ) )
		{
			// The removed player is terminated first, then the host is asked to refresh its player
			// list.
			mRemotePlayerMap[id].Terminate();
			mRemotePlayerMap.Remove( id );
			Player hostPlayer = GetHostPlayer();
			if ( hostPlayer != null ) hostPlayer.NRS_UpdatePlayerList();
		}
	}

	public delegate bool YesNoDelegate( Player player );
	public virtual bool ForeachPlayerDo( YesNoDelegate fun )
	{
		// The walk stops at the first callback that returns false. With no host, isNext stays
		// false, so no AI or remote player is visited and the result is false. The result is true
		// only when every visited callback returned true.
		bool isNext = false;
		//Host
		if ( mHostPlayer != null )
			isNext = fun( mHostPlayer );
		
		//Ai
		if ( isNext )
		{
			for ( int i = 0; i < mAiPlayerList.Count; i++ )
			{
				isNext = fun( mAiPlayerList[i] );
				if ( !isNext )
					break;
			}
		}
			
		//Remote
		if ( isNext )
		{
			foreach ( var pair in mRemotePlayerMap )
			{
				isNext = fun( pair.Value );
				if ( !isNext )
					break;
			}
		}

		return isNext;
	}

	// function:when every new race
	public virtual void ReadyNewRace()
	{
	}

	public virtual void Update( float deltaTime )
	{
		if ( mHostPlayer != null )
			mHostPlayer.Update( deltaTime );

		// Remote players are not updated here.
		if ( mAiPlayerList != null && mAiPlayerList.Count > 0 )
		{
			for ( int i = 0; i < mAiPlayerList.Count; i++ )
				mAiPlayerList[i].Update( deltaTime );
		}
	}

	public virtual void PauseGame()
	{
		// Covers every player, remote ones included; players whose craft is null are skipped.
		List<Player> playerList = GetAllPlayerList();
		for ( int i = 0; i < playerList.Count; i++ )
		{
			CraftBase baseCraft = playerList[i].GetPlayerCraft();
			if ( baseCraft != null ) baseCraft.PauseSound( );
		}
	}
	
	public virtual void ResumeGame()
	{
		List<Player> playerList = GetAllPlayerList();
		for ( int i = 0; i < playerList.Count; i++ )
		{
			CraftBase baseCraft = playerList[i].GetPlayerCraft();
			if ( baseCraft != null ) baseCraft.ResumeSound( );
		}
	}

	public virtual void ChangeAimState( int id, byte state )
	{
		// Does nothing when no player has the id.
		Player player = GetPlayer( id);
		if ( player != null )
			player.ChangeAimState( state );
	}

	public virtual void Main(){}
}
