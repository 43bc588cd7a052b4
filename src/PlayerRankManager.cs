/*
 * Tracks race order by keeping players not yet finished in mCurPlayerList and moving them into
 * mFinishPlayer in the order they finish. ReadyNewRace takes the participant snapshot from
 * G.PlayerMgr, so it must run before finish or rank queries. A rank is the position in the finish
 * list, or, for a racer still running, the finished count plus the position after sorting the
 * running players by remaining distance. The UI methods push the host's rank and the player count
 * to the in-game page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlayerRankManager
{
	/// <summary>
	/// When false, UpdateRankUI leaves the rank display unchanged.
	/// </summary>
	private bool mActivity;//是否激活计算
	private List<Player> mFinishPlayer;
	private List<Player> mCurPlayerList;

	public PlayerRankManager()
	{
		mFinishPlayer = new List<Player>();
		mCurPlayerList = new List<Player>();
		mActivity = true;
	}

	public virtual void SetActivity( bool active )
	{
		mActivity = active;
		UpdateUIShow( );
	}

	public virtual bool IsActivity( )
	{
		return mActivity;
	}

	public virtual void ReadyNewRace()
	{
		mCurPlayerList =  G.PlayerMgr.GetAllPlayerList();
		mFinishPlayer.Clear();
		UpdateUIShow();
	}

	public virtual void Update( float deltaTime )
	{
	}

	public virtual bool IsPlayerFinish( int id )
	{
		for ( int i = 0; i < mFinishPlayer.Count; i++ )
		{
			if ( mFinishPlayer[i].GetPlayerId() == id )
				return true;
		}
		return false;
	}

	public virtual void AddFinishPlayer( Player player )
	{
		// Moves a player only if it is still racing, so a repeated call does not add it twice.
		if ( mCurPlayerList.Contains( player ) )
		{
			mCurPlayerList.Remove( player );
			mFinishPlayer.Add( player );
		}
	}

	public virtual void RemovePlayer( Player player )
	{
		// Drops the player from the running list without recording a finish, which also lowers the
		// count IsAllPlayerFinish checks.
		if ( mCurPlayerList.Contains( player ) )
			mCurPlayerList.Remove( player );
	}

	public virtual int GetHostPlayerRank()
	{
		Player hostPlayer = G.PlayerMgr.GetHostPlayer();
		if ( hostPlayer != null )
		{
			//如果已经完成则在完成列表中查找，否则则在未完成列表中查找
			int i = 0;
			if ( hostPlayer.GetRaceInfo().IsFinish() )
			{
				for ( i = 0; i < mFinishPlayer.Count; i++ )
				{
					if ( mFinishPlayer[i] == hostPlayer )
						return i+1;
				}
			}
			else
			{
				// Sorting reorders mCurPlayerList in place. With 2 players finished and the host
				// holding the third smallest remaining distance among runners, the result is 3 + 2
				// = 5. Returns 0 when the host is absent or in neither list.
				SortPlayerRank_Insert( mCurPlayerList );
				for ( i = 0; i < mCurPlayerList.Count; i++ )
				{
					if ( hostPlayer == mCurPlayerList[i] )
						return i+1+mFinishPlayer.Count;
				}
			}
		}
		
		return 0;
	}

	public virtual int GetPlayerRank( int id )
	{
		// Same ranking rule as GetHostPlayerRank, applied to any player id.
		Player player = G.PlayerMgr.GetPlayer( id );
		if ( player != null )
		{
			//如果已经完成则在完成列表中查找，否则则在未完成列表中查找
			int i = 0;
			if ( player.GetRaceInfo().IsFinish() )
			{
				for ( i = 0; i < mFinishPlayer.Count; i++ )
				{
					if ( mFinishPlayer[i] == player )
						return i+1;
				}
			}
			else
			{
				SortPlayerRank_Insert( mCurPlayerList );

				for ( i = 0; i < mCurPlayerList.Count; i++ )
				{
					if ( player == mCurPlayerList[i] )
						return i+1+mFinishPlayer.Count;
				}
			}
		}
		
		return 0;
	}

	//插入排序
	private void SortPlayerRank_Insert( List<Player> playerList )
	{
		// Stable ascending insertion sort on remaining distance, so the leader comes first and
		// ties keep their previous order.
		int num = playerList.Count;

		Player temp;
		int j;

		for( int i = 0; i < num; i++ )
		{
			temp = playerList[i];
			for( j = i; j > 0 && temp.GetRaceInfo().GetRestDistance() < playerList[j - 1].GetRaceInfo().GetRestDistance(); j-- )
				playerList[j] = playerList[j - 1];
			playerList[j] = temp;
		}
	}

	//更新排名显示
	public virtual void UpdateUIShow()
	{
		UipInGame uiInGame = G.UiMgr.GetUiPage( typeof( UipInGame ) ) as UipInGame;
		if ( uiInGame )
		{
			// The player count is passed as both the rank and the total.
			int playerNum = GetRankEnablePlayerList().Count;
			uiInGame.UpdateRank( playerNum, playerNum );
		}
	}

	//更新排名
	public virtual void UpdateRankUI()
	{
		if ( !mActivity )
			return;
		
		UipInGame uiInGame = G.UiMgr.GetUiPage( typeof( UipInGame ) ) as UipInGame;
		if ( uiInGame )
		{
			int hostRank = GetHostPlayerRank();
			uiInGame.UpdateRank( hostRank, GetRankEnablePlayerList().Count );
		}
	}

	public virtual bool IsAllPlayerFinish()
	{
		// Also true before ReadyNewRace has filled the list or when every player was removed
		// through RemovePlayer.
		return mCurPlayerList.Count == 0;
	}

	//60fps DON'T USE THIS.
	public virtual Player[] GetFinishPlayer( )
	{
		return mFinishPlayer.ToArray();
	}

	//60fps DON'T USE THIS.
	public virtual Player[] GetNotFinishPlayer( )
	{
		return mCurPlayerList.ToArray();
	}

	public virtual List<Player> GetRankPlayerList()
	{
		List<Player> playerList = new List<Player> ();

		// Finished players come first in finish order, followed by runners sorted by remaining
		// distance.
		if ( mFinishPlayer.Count > 0 )
			playerList.AddRange( mFinishPlayer );
		
		if ( mCurPlayerList.Count > 0 )
		{
			SortPlayerRank_Insert( mCurPlayerList );
			playerList.AddRange( mCurPlayerList );
		}
		return playerList;
	}

	public virtual List<Player> GetRankEnablePlayerList()
	{
		// Builds the same combined list as GetRankPlayerList, with no enable filter.
		List<Player> playerList = new List<Player> ();
		
		if ( mFinishPlayer.Count > 0 )
			playerList.AddRange( mFinishPlayer );
		
		if ( mCurPlayerList.Count > 0 )
		{
			SortPlayerRank_Insert( mCurPlayerList );
			playerList.AddRange( mCurPlayerList );
		}	

		return playerList;
	}

	public virtual void Main(){}
}
