/*
 * Tracks race progress for players that are not shadows, remote or finished. Each frame it detects
 * when a craft crosses a checkpoint and derives from that the lap count, lap times, finish state,
 * remaining distance and wrong-way warnings, moving the craft back to a checkpoint when needed.
 * RaceHandlerManager.Update runs, per player, checkpoint detection, then lap bookkeeping, then
 * rest distance, then reverse checks, all through that player's RaceInfo. Crossing detection
 * compares the craft's current side of each nearby checkpoint with the side that
 * AssumePossibleCheckPoints recorded at the end of the previous tick, or at init or reset. The
 * rest of the file holds smaller helpers: a lazy RaceInfoManager singleton with a one-second
 * timer, a RaceManager owning the current Race, a one-shot RaceWaitTimer, and a RenderTexManager
 * pairing render textures with GUI-layer cameras.
 */
using Boo.Lang.Runtime;
using System;
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Drives per-player checkpoint, lap and wrong-way logic while a race is running, and reports
/// events through the INotifyRaceHander set by ReadyNewRace.
/// </summary>
[Serializable]
public class RaceHandlerManager {
	/// <summary>
	/// The reverse check uses the literal 70 and 1.7 in place of these two constants; both literals
	/// equal these values.
	/// </summary>
	public const float REVERSE_LIMIT_SPEED = 70f;
	public const float REVERSE_ESCAPED_TIME = 1.7f;
	/// <summary>
	/// Same value that RaceInfo starts its rest distance at, before InitPlayerRace sets the real
	/// figure.
	/// </summary>
	public const float MAX_REST_DISTANCE = 99999f;
	/// <summary>
	/// Neighbour search depth for the recursive assume and verify walks; at 1, only checkpoints
	/// directly next to or before the current one are visited.
	/// </summary>
	private int mMaxSearchDeep;
	/// <summary>
	/// Extra seconds of sustained reverse driving, after the warning threshold, before the craft is
	/// moved back to a checkpoint.
	/// </summary>
	private float mReverseTimeLimit;
	private bool mIsBeginRace;
	private INotifyRaceHander mNotify;
	private float mViewMirrorDetectionDuration;
	private float mViewMirrorDetectionTime;
	private float mViewMirrorShowDistance;
	public RaceHandlerManager()
	{
		this.mMaxSearchDeep = 1;
		this.mReverseTimeLimit = 1.3f;
		this.mViewMirrorDetectionDuration = 0.5f;
		this.mViewMirrorShowDistance = 8f;
	}
	/// <summary>
	/// Stores the notify target and leaves the race stopped; BeginRace must follow before Update
	/// does any work.
	/// </summary>
	public virtual void ReadyNewRace(INotifyRaceHander notify)
	{
		this.mIsBeginRace = false;
		this.mNotify = notify;
	}
	public virtual void BeginRace()
	{
		this.mIsBeginRace = true;
	}
	public virtual void EndRace()
	{
		this.mIsBeginRace = false;
	}
	/// <summary>
	/// Initialises every player the player manager returns; InitPlayerRace itself skips null and
	/// shadow players.
	/// </summary>
	public virtual void InitAllPlayerRace()
	{
		Player[] allPlayerArray = G.PlayerMgr.GetAllPlayerArray();
		Player[] array = allPlayerArray;
		if (array != null)
		{
			int num = 0;
			Player[] array2 = array;
			int count = array2.Length;
			while (num < count)
			{
				Player player = array2[num];
				this.InitPlayerRace(player);
				checked
				{
					num++;
				}
			}
		}
	}
	/// <summary>
	/// Does nothing until BeginRace, and skips the frame if there is no current level or race, so
	/// per-player updates always receive non-null level and race.
	/// </summary>
	public virtual void Update(float deltaTime)
	{
		if (!this.mIsBeginRace)
		{
			return;
		}
		Level currentLevel = G.LevelMgr.GetCurrentLevel();
		if (currentLevel == null)
		{
			return;
		}
		Race race = G.RaceMgr.GetRace();
		if (race == null)
		{
			return;
		}
		Player[] allPlayerArray = G.PlayerMgr.GetAllPlayerArray();
		Player[] array = allPlayerArray;
		if (array != null)
		{
			int num = 0;
			Player[] array2 = array;
			int count = array2.Length;
			while (num < count)
			{
				Player player = array2[num];
				this.UpdatePlayerRaceInfo(player, currentLevel, race, deltaTime);
				checked
				{
					num++;
				}
			}
		}
		// A detection timer that advances by frame time and wraps to zero once it reaches
		// mViewMirrorDetectionDuration (0.5 s).
		this.mViewMirrorDetectionTime += deltaTime;
		if (this.mViewMirrorDetectionTime >= this.mViewMirrorDetectionDuration)
		{
			this.mViewMirrorDetectionTime = 0;
		}
	}
	/// <summary>
	/// Puts a player at the race start: lap 0, zero lap time, not finished, checkpoint 0, and full
	/// rest distance, e.g. 3 laps × 1000 lap length = 3000.
	/// </summary>
	public virtual void InitPlayerRace(Player player)
	{
		if (player == null)
		{
			return;
		}
		if (player.IsShadow())
		{
			return;
		}
		Level currentLevel = G.LevelMgr.GetCurrentLevel();
		if (currentLevel == null)
		{
			return;
		}
		Race race = G.RaceMgr.GetRace();
		if (race == null)
		{
			return;
		}
		player.SetRaceCurrentLap(0);
		player.SetRaceCurrentLapTime(0f);
		// The starting best lap time is set high so that any completed lap under it replaces it in
		// UpdateLap.
		player.SetRaceBestLapTime(5999.99f);
		player.SetRaceIsFinished(false, 0f);
		player.SetRaceCurrentCheckPoint(0);
		player.GetRaceInfo().SetRestDistance((float)race.GetTotalLap() * currentLevel.GetRaceLapLength());
		// Records which side of checkpoint 0 and its neighbours the craft starts on, which the
		// first tick's crossing detection compares against.
		this.AssumePossibleCheckPoints(player, currentLevel);
	}
	public virtual void UpdatePlayerRaceInfo(Player player, Level level, Race race, float deltaTime)
	{
		if (player == null)
		{
			return;
		}
		if (player.GetRaceIsFinished() || player.IsShadow() || player.IsRemote())
		{
			return;
		}
		if (level == null)
		{
			return;
		}
		if (race == null)
		{
			return;
		}
		// Order matters: UpdateCheckPoint may raise the new-lap flag that UpdateLap consumes in
		// the same tick, and rest distance and reverse checks use the current checkpoint it just
		// chose.
		this.UpdateCheckPoint(deltaTime, player, level);
		this.UpdateLap(deltaTime, player, race);
		this.UpdateRestDistance(deltaTime, player, level, race);
		this.CheckReverseMotion(deltaTime, player, level, race);
	}
	/// <summary>
	/// Hides any wrong-way tip, moves the craft to the deepest checkpoint passed this lap, and
	/// clears the reverse timer so the check starts fresh.
	/// </summary>
	public virtual void ResetPlayer(Player player)
	{
		Level currentLevel = G.LevelMgr.GetCurrentLevel();
		if (currentLevel == null)
		{
			return;
		}
		if (this.mNotify != null)
		{
			this.mNotify.OnRaceHideReverseTip(player);
		}
		this.ResetToCheckPoint(player, currentLevel);
		player.GetRaceInfo().SetReverseEscapedTime(0f);
	}
	/// <summary>
	/// Same as the other overload, but places the craft at a given position and checkpoint and also
	/// clears the checkpoints passed this lap.
	/// </summary>
	public virtual void ResetPlayer(Player player, Vector3 pos, int cpId)
	{
		Level currentLevel = G.LevelMgr.GetCurrentLevel();
		if (currentLevel == null)
		{
			return;
		}
		if (this.mNotify != null)
		{
			this.mNotify.OnRaceHideReverseTip(player);
		}
		this.ResetToCheckPoint(player, currentLevel, pos, cpId);
		player.GetRaceInfo().SetReverseEscapedTime(0f);
	}
	/// <summary>
	/// The final AssumePossibleCheckPoints call rebuilds the status table from the position after
	/// this tick, so next tick compares sides against where the craft is now.
	/// </summary>
	private void UpdateCheckPoint(float deltaTime, Player player, Level level)
	{
		this.UpdatePossibleCPStatus(player, level);
		this.VerifyPassedCheckPoints(player, level);
		this.CheckBeginLap(player, level);
		this.CheckNewLap(player, level);
		this.AssumePossibleCheckPoints(player, level);
	}
	/// <summary>
	/// Clears the table and adds the current checkpoint, plus the neighbours within mMaxSearchDeep
	/// in both directions, each with the side of its plane the craft is on now. If the current
	/// checkpoint id has no data the table stays empty and no crossing can be seen until a reset.
	/// </summary>
	private void AssumePossibleCheckPoints(Player player, Level level)
	{
		player.GetRaceInfo().ClearTickPossibleCPStatus();
		int curCheckPointID = player.GetRaceInfo().GetCurCheckPointID();
		CheckPoint cpData = level.GetCpData(curCheckPointID);
		if (cpData == null)
		{
			return;
		}
		CheckPointStatus checkPointStatus = new CheckPointStatus();
		checkPointStatus.mPrevFront = cpData.IsInFrontSide(player.GetPlayerCraftPosition());
		player.GetRaceInfo().AddTickPossibleCPStatus(curCheckPointID, checkPointStatus);
		int i = 0;
		while (i < cpData.GetNextCount())
		{
			this._RecursiveAssumeNext(player, level, cpData.GetNextPointId(i), 1);
			checked
			{
				i++;
			}
		}
		i = 0;
		while (i < cpData.GetPrevCount())
		{
			this._RecursiveAssumePrev(player, level, cpData.GetPrevPointId(i), 1);
			checked
			{
				i++;
			}
		}
	}
	/// <summary>
	/// Adds this checkpoint and, while depth allows, its next checkpoints. With mMaxSearchDeep 1, a
	/// call at depth 1 adds its node and the depth-2 calls return at once. AddTickPossibleCPStatus
	/// overwrites, so a checkpoint reached twice keeps one entry.
	/// </summary>
	private void _RecursiveAssumeNext(Player player, Level level, int thisCPId, int deep)
	{
		if (deep > this.mMaxSearchDeep)
		{
			return;
		}
		CheckPoint cpData = level.GetCpData(thisCPId);
		if (cpData == null)
		{
			return;
		}
		CheckPointStatus checkPointStatus = new CheckPointStatus();
		checkPointStatus.mPrevFront = cpData.IsInFrontSide(player.GetPlayerCraftPosition());
		player.GetRaceInfo().AddTickPossibleCPStatus(thisCPId, checkPointStatus);
		for (int i = 0; i < cpData.GetNextCount(); i = checked(i + 1))
		{
			this._RecursiveAssumeNext(player, level, cpData.GetNextPointId(i), checked(deep + 1));
		}
	}
	/// <summary>
	/// Mirror of _RecursiveAssumeNext that walks previous links instead of next links.
	/// </summary>
	private void _RecursiveAssumePrev(Player player, Level level, int thisCPId, int deep)
	{
		if (deep > this.mMaxSearchDeep)
		{
			return;
		}
		CheckPoint cpData = level.GetCpData(thisCPId);
		if (cpData == null)
		{
			return;
		}
		CheckPointStatus checkPointStatus = new CheckPointStatus();
		checkPointStatus.mPrevFront = cpData.IsInFrontSide(player.GetPlayerCraftPosition());
		player.GetRaceInfo().AddTickPossibleCPStatus(thisCPId, checkPointStatus);
		for (int i = 0; i < cpData.GetPrevCount(); i = checked(i + 1))
		{
			this._RecursiveAssumePrev(player, level, cpData.GetPrevPointId(i), checked(deep + 1));
		}
	}
	/// <summary>
	/// Classifies each checkpoint in the table by comparing the side stored last tick with the
	/// current side: same side is NoPass, front to back is NegativePass, back to front is
	/// PositivePass. Values are changed through the KeyValuePair, which works because
	/// CheckPointStatus is a reference type.
	/// </summary>
	private void UpdatePossibleCPStatus(Player player, Level level)
	{
		Dictionary<int, CheckPointStatus> tickPossibleCPStatusList = player.GetRaceInfo().GetTickPossibleCPStatusList();
		using (Dictionary<int, CheckPointStatus>.Enumerator enumerator = tickPossibleCPStatusList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				KeyValuePair<int, CheckPointStatus> current = enumerator.Current;
				CheckPoint cpData = level.GetCpData(current.Key);
				if (cpData != null)
				{
					current.Value.mCurFront = cpData.IsInFrontSide(player.GetPlayerCraftPosition());
					if (current.Value.mPrevFront == current.Value.mCurFront)
					{
						current.Value.mPassStatus = ECpPassStatus.NoPass;
					}
					else if (current.Value.mPrevFront || !current.Value.mCurFront)
					{
						current.Value.mPassStatus = ECpPassStatus.NegativePass;
					}
					else
					{
						current.Value.mPassStatus = ECpPassStatus.PositivePass;
					}
				}
			}
		}
	}
	/// <summary>
	/// Rebuilds this tick's passed list and chooses the new current checkpoint. Crossing the
	/// current checkpoint backwards takes the reverse branch; any other status tries the forward
	/// neighbours. A checkpoint with no status entry changes nothing.
	/// </summary>
	private void VerifyPassedCheckPoints(Player player, Level level)
	{
		player.GetRaceInfo().ClearTickPassCP();
		int curCheckPointID = player.GetRaceInfo().GetCurCheckPointID();
		CheckPoint cpData = level.GetCpData(curCheckPointID);
		if (cpData == null)
		{
			return;
		}
		CheckPointStatus possibleCPStatus = player.GetRaceInfo().GetTickPossibleCPStatus(curCheckPointID);
		if (possibleCPStatus != null)
		{
			if (possibleCPStatus.mPassStatus == ECpPassStatus.NegativePass)
			{
				// The current checkpoint goes first, so the list is never empty here and
				// lastPassCPId is never -1 in this branch.
				player.GetRaceInfo().AddTickPassCP(curCheckPointID);
				int i = 0;
				while (i < cpData.GetPrevCount())
				{
					this._RecursiveVerifyPassedPrevCheckPoints(player, level, cpData.GetPrevPointId(i), 1);
					checked
					{
						i++;
					}
				}
				// The last id added is the furthest checkpoint crossed backwards; the player falls
				// back to a predecessor of it, preferring one already passed this lap.
				int lastPassCPId = player.GetRaceInfo().GetLastPassCPId();
				if (lastPassCPId != -1)
				{
					CheckPoint cpData2 = level.GetCpData(lastPassCPId);
					if (cpData2 != null && cpData2.GetPrevCount() > 0)
					{
						bool flag = true;
						i = 0;
						while (i < cpData2.GetPrevCount())
						{
							if (player.GetRaceInfo().IsLapPassedCP(cpData2.GetPrevPointId(i)))
							{
								player.SetRaceCurrentCheckPoint(cpData2.GetPrevPointId(i));
								flag = false;
								break;
							}
							checked
							{
								i++;
							}
						}
						// No predecessor was passed this lap, so the first one is used.
						if (flag)
						{
							player.SetRaceCurrentCheckPoint(cpData2.GetPrevPointId(0));
						}
					}
				}
			}
			else
			{
				// Collects forward neighbours crossed the right way; if any were, the last one
				// added becomes current, otherwise the current checkpoint stays.
				int i = 0;
				while (i < cpData.GetNextCount())
				{
					this._RecursiveVerifyPassedNextCheckPoints(player, level, cpData.GetNextPointId(i), 1);
					checked
					{
						i++;
					}
				}
				int lastPassCPId2 = player.GetRaceInfo().GetLastPassCPId();
				if (lastPassCPId2 != -1)
				{
					player.SetRaceCurrentCheckPoint(lastPassCPId2);
				}
			}
		}
	}
	/// <summary>
	/// Adds this checkpoint only if it was crossed forwards this tick, and continues to its next
	/// links only then, within the depth limit.
	/// </summary>
	private void _RecursiveVerifyPassedNextCheckPoints(Player player, Level level, int thisCPId, int deep)
	{
		if (deep > this.mMaxSearchDeep)
		{
			return;
		}
		CheckPoint cpData = level.GetCpData(thisCPId);
		if (cpData == null)
		{
			return;
		}
		CheckPointStatus tickPossibleCPStatus = player.GetRaceInfo().GetTickPossibleCPStatus(thisCPId);
		if (tickPossibleCPStatus != null && tickPossibleCPStatus.mPassStatus == ECpPassStatus.PositivePass)
		{
			player.GetRaceInfo().AddTickPassCP(thisCPId);
			for (int i = 0; i < cpData.GetNextCount(); i = checked(i + 1))
			{
				this._RecursiveVerifyPassedNextCheckPoints(player, level, cpData.GetNextPointId(i), checked(deep + 1));
			}
		}
	}
	/// <summary>
	/// Backward counterpart: adds a checkpoint crossed the wrong way and continues along previous
	/// links.
	/// </summary>
	private void _RecursiveVerifyPassedPrevCheckPoints(Player player, Level level, int thisCPId, int deep)
	{
		if (deep > this.mMaxSearchDeep)
		{
			return;
		}
		CheckPoint cpData = level.GetCpData(thisCPId);
		if (cpData == null)
		{
			return;
		}
		CheckPointStatus tickPossibleCPStatus = player.GetRaceInfo().GetTickPossibleCPStatus(thisCPId);
		if (tickPossibleCPStatus != null && tickPossibleCPStatus.mPassStatus == ECpPassStatus.NegativePass)
		{
			player.GetRaceInfo().AddTickPassCP(thisCPId);
			for (int i = 0; i < cpData.GetPrevCount(); i = checked(i + 1))
			{
				this._RecursiveVerifyPassedPrevCheckPoints(player, level, cpData.GetPrevPointId(i), checked(deep + 1));
			}
		}
	}
	/// <summary>
	/// Adds the frame time to the current lap time, then handles a lap completion flagged by
	/// CheckNewLap. Reaching the total lap count finishes the player with the race clock time;
	/// otherwise the lap number rises. The flag is cleared at the end so each completion is handled
	/// once.
	/// </summary>
	public virtual void UpdateLap(float deltaTime, Player player, Race race)
	{
		player.SetRaceCurrentLapTime(player.GetRaceInfo().mCurLapTime + deltaTime);
		if (player.GetRaceInfo().IsNewLap())
		{
			bool flag = false;
			if (player.GetRaceInfo().GetCurLap() >= race.GetTotalLap())
			{
				player.SetRaceIsFinished(true, race.GetCurrentTime());
				flag = true;
			}
			else
			{
				player.SetRaceCurrentLap(checked(player.GetRaceInfo().mCurLap + 1));
			}
			// Runs for the finishing lap too, so the last lap can still set the best time.
			if (player.GetRaceInfo().mCurLapTime < player.GetRaceInfo().mBestLapTime)
			{
				player.SetRaceBestLapTime(player.GetRaceInfo().mCurLapTime);
			}
			if (this.mNotify != null)
			{
				this.mNotify.OnRaceNewLap(player);
				// Only the host resets scene items, once per completed lap.
				if (player.IsHost())
				{
					RandomSceneItemManager.Instance().ResetItems(1);
				}
				// OnRaceNewLap is sent before OnRaceFinish, so listeners see the final lap before
				// the finish.
				if (flag)
				{
					this.mNotify.OnRaceFinish(player);
				}
			}
			player.GetRaceInfo().SetNewLap(false);
		}
	}
	/// <summary>
	/// Handles the start line, checkpoint 0. Crossing it forwards on lap 0 starts lap 1; crossing
	/// it backwards during lap 1 returns to lap 0. Both send OnRaceNewLap.
	/// </summary>
	public virtual void CheckBeginLap(Player player, Level level)
	{
		if (!player.GetRaceInfo().IsBeginLap())
		{
			if (player.GetRaceInfo().GetCurLap() != 0)
			{
				return;
			}
			CheckPointStatus tickPossibleCPStatus = player.GetRaceInfo().GetTickPossibleCPStatus(0);
			if (tickPossibleCPStatus != null && tickPossibleCPStatus.mPassStatus == ECpPassStatus.PositivePass)
			{
				player.SetRaceCurrentLap(checked(player.GetRaceInfo().mCurLap + 1));
				player.GetRaceInfo().SetBeginLap(true);
				if (this.mNotify != null)
				{
					this.mNotify.OnRaceNewLap(player);
				}
			}
		}
		else
		{
			if (player.GetRaceInfo().GetCurLap() != 1)
			{
				return;
			}
			CheckPointStatus tickPossibleCPStatus = player.GetRaceInfo().GetTickPossibleCPStatus(0);
			if (tickPossibleCPStatus != null && tickPossibleCPStatus.mPassStatus == ECpPassStatus.NegativePass)
			{
				player.SetRaceCurrentLap(0);
				player.GetRaceInfo().SetBeginLap(false);
				if (this.mNotify != null)
				{
					this.mNotify.OnRaceNewLap(player);
				}
			}
		}
	}
	/// <summary>
	/// Updates the set of checkpoints passed this lap from this tick's passed list: forward
	/// crossings add ids, backward crossings remove them. A forward crossing of checkpoint 0 with
	/// every lap checkpoint passed raises the new-lap flag and empties the set.
	/// </summary>
	public virtual void CheckNewLap(Player player, Level level)
	{
		int num = 0;
		CheckPointStatus checkPointStatus = null;
		List<int> tickPassCPList = player.GetRaceInfo().GetTickPassCPList();
		for (int i = 0; i < tickPassCPList.Count; i = checked(i + 1))
		{
			num = tickPassCPList[i];
			checkPointStatus = player.GetRaceInfo().GetTickPossibleCPStatus(num);
			if (checkPointStatus != null)
			{
				if (checkPointStatus.mPassStatus == ECpPassStatus.PositivePass)
				{
					player.GetRaceInfo().AddLapPassedCP(num);
				}
				else if (checkPointStatus.mPassStatus == ECpPassStatus.NegativePass)
				{
					player.GetRaceInfo().RemoveLapPassedCP(num);
				}
			}
		}
		checkPointStatus = player.GetRaceInfo().GetTickPossibleCPStatus(0);
		if (checkPointStatus != null && checkPointStatus.mPassStatus == ECpPassStatus.PositivePass && level.IsLapCheckPointsAllPassed(player.GetRaceInfo().GetLapPassedCPList()))
		{
			player.GetRaceInfo().SetNewLap(true);
			player.GetRaceInfo().ClearLapPassedCP();
		}
	}
	/// <summary>
	/// Rest distance is the largest, over the current checkpoint's next checkpoints, of distance to
	/// it, plus its own rest distance, plus the remaining laps times lap length. Example: 3 laps,
	/// lap 1, length 1000, 20 away, rest 300 gives 20 + 300 + 2000 = 2320. With no usable next
	/// checkpoint the result stays 0.
	/// </summary>
	private void UpdateRestDistance(float deltaTime, Player player, Level level, Race race)
	{
		CheckPoint cpData = level.GetCpData(player.GetRaceInfo().GetCurCheckPointID());
		if (cpData == null)
		{
			return;
		}
		float num = 0f;
		for (int i = 0; i < cpData.GetNextCount(); i = checked(i + 1))
		{
			CheckPoint cpData2 = level.GetCpData(cpData.GetNextPointId(i));
			if (cpData2 == null)
			{
				continue;
			}
			float num2 = cpData2.GetDistance(player.GetPlayerCraftPosition()) + cpData2.GetRestDistance() + (float)checked(race.GetTotalLap() - player.GetRaceInfo().GetCurLap()) * level.GetRaceLapLength();
			num = ((num2 > num) ? num2 : num);
		}
		player.GetRaceInfo().SetRestDistance(num);
	}
	/// <summary>
	/// Counts time spent both moving and facing against the current checkpoint's direction above
	/// speed 70. The tip shows from 1.7 s, and the craft is reset at 1.7 + 1.3 = 3.0 s. Moving or
	/// facing the right way, or slowing to 70 or less, clears the timer and hides the tip.
	/// </summary>
	private void CheckReverseMotion(float deltaTime, Player player, Level level, Race race)
	{
		if (!G.CraftStatusMgr.EnableReset())
		{
			return;
		}
		CheckPoint cpData = level.GetCpData(player.GetRaceInfo().GetCurCheckPointID());
		if (cpData == null)
		{
			return;
		}
		Vector3 velocity = player.GetVelocity();
		// A zero velocity normalises to zero, so its dot product is 0 and a stopped craft falls
		// into the first, non-reversing branch.
		velocity.Normalize();
		Vector3 direction = player.GetDirection();
		Vector3 direction2 = cpData.GetDirection();
		if (Vector3.Dot(velocity, direction2) >= 0f)
		{
			player.GetRaceInfo().SetReverseEscapedTime(0f);
			if (this.mNotify != null)
			{
				this.mNotify.OnRaceHideReverseTip(player);
			}
		}
		else if (Vector3.Dot(direction, direction2) >= 0f)
		{
			player.GetRaceInfo().SetReverseEscapedTime(0f);
			if (this.mNotify != null)
			{
				this.mNotify.OnRaceHideReverseTip(player);
			}
		}
		else
		{
			float num = player.GetCurShowSpeed();
			if (num <= 70f)
			{
				if (player.GetRaceInfo().GetReverseEscapedTime() > 0f)
				{
					player.GetRaceInfo().SetReverseEscapedTime(0f);
					if (this.mNotify != null)
					{
						this.mNotify.OnRaceHideReverseTip(player);
					}
				}
			}
			else
			{
				// The threshold is tested before this frame's time is added, and the show call
				// repeats every frame while above it.
				if (player.GetRaceInfo().GetReverseEscapedTime() >= 1.7f && this.mNotify != null)
				{
					this.mNotify.OnRaceShowReverseTip(player);
				}
				player.GetRaceInfo().SetReverseEscapedTime(player.GetRaceInfo().GetReverseEscapedTime() + deltaTime);
				if (player.GetRaceInfo().GetReverseEscapedTime() >= this.mReverseTimeLimit + 1.7f)
				{
					this.ResetToCheckPoint(player, level);
					player.GetRaceInfo().SetReverseEscapedTime(0f);
				}
			}
		}
	}
	/// <summary>
	/// Picks, among checkpoints passed this lap, the one with the greatest deep degree, a strict
	/// comparison starting from 0. If none has a degree above 0, id 0 is used. The craft is placed
	/// on that checkpoint.
	/// </summary>
	private void ResetToCheckPoint(Player player, Level level)
	{
		if (player == null)
		{
			return;
		}
		if (level == null)
		{
			return;
		}
		int num = 0;
		int num2 = 0;
		HashSet<int> lapPassedCPList = player.GetRaceInfo().GetLapPassedCPList();
		using (HashSet<int>.Enumerator enumerator = lapPassedCPList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				int current = enumerator.Current;
				CheckPoint cpData = level.GetCpData(current);
				if (cpData == null)
				{
					continue;
				}
				if (cpData.GetDeepDegree() > num2)
				{
					num2 = cpData.GetDeepDegree();
					num = current;
				}
			}
		}
		CheckPoint cpData2 = level.GetCpData(num);
		if (cpData2 == null)
		{
			return;
		}
		CraftBase playerCraft = player.GetPlayerCraft();
		if (RuntimeServices.EqualityOperator(playerCraft, null))
		{
			return;
		}
		float restDistance = player.GetRaceInfo().GetRestDistance();
		float rollTobase = player.GetRollTobase();
		Vector3 position = player.GetPosition();
		Vector3 velocity = player.GetVelocity();
		Quaternion rotation = player.GetRotation();
		Vector3 rotVelocity = player.GetRotVelocity();
		Quaternion resetRotation = cpData2.GetResetRotation();
		// Lifts the craft 0.5 along the terrain normal and nudges it 0.1 forward along the reset
		// rotation.
		Vector3 vector = cpData2.GetPoint() + cpData2.GetTerrainNormal() * 0.5f + cpData2.GetResetRotation() * Vector3.forward * 0.1f;
		playerCraft.ResetDirection(resetRotation);
		playerCraft.SetPosition(vector);
        
        if ((G.CameraMgr != null) && (null != G.CameraMgr.GetPlayerCamera()))
        {
            G.CameraMgr.GetPlayerCamera().ResetToTarget();        
        }
		// Re-running AssumePossibleCheckPoints records sides from the new position, so the move
		// itself is not read as a crossing next tick. The set of checkpoints passed this lap is
		// kept.
		player.SetRaceCurrentCheckPoint(num);
		player.GetRaceInfo().ClearTickPassCP();
		this.AssumePossibleCheckPoints(player, level);
		if (this.mNotify != null)
		{
			this.mNotify.OnRaceResetCheckpoint(player);
		}
	}
	/// <summary>
	/// Faces the craft from cpId toward its first next checkpoint, places it 0.5 above pos, and
	/// clears both passed lists, so lap progress restarts from this checkpoint.
	/// </summary>
	private void ResetToCheckPoint(Player player, Level level, Vector3 pos, int cpId)
	{
		if (player == null)
		{
			return;
		}
		if (level == null)
		{
			return;
		}
		CheckPoint cpData = level.GetCpData(cpId);
		if (cpData == null)
		{
			return;
		}
		CheckPoint cpData2 = level.GetCpData(cpData.GetNextPointId(0));
		if (cpData2 == null)
		{
			return;
		}
		Vector3 vector = cpData2.GetPoint() - cpData.GetPoint();
		vector.Normalize();
		player.GetPlayerCraft().SetPosition(pos + Vector3.up * 0.5f);
		player.GetPlayerCraft().ResetDirection(vector);
		player.SetRaceCurrentCheckPoint(cpId);
		player.GetRaceInfo().ClearTickPassCP();
		player.GetRaceInfo().ClearLapPassedCP();
		this.AssumePossibleCheckPoints(player, level);
		if (this.mNotify != null)
		{
			this.mNotify.OnRaceResetCheckpoint(player);
		}
	}
	public virtual void Main() {}
}
/// <summary>
/// Per-player race state: lap, times, finish data, reverse timer, rest distance, and the checkpoint
/// tables filled each tick by RaceHandlerManager.
/// </summary>
[Serializable]
public class RaceInfo {
	public int mCurLap;
	public float mCurLapTime;
	public float mBestLapTime;
	public int mCurCheckPointID;
	public bool mIsFinish;
	public int mFinishRank;
	public float mTotalFinishTime;
	public float mReverseEscapedTime;
	public float mRestDistance;
	/// <summary>
	/// Checkpoints near the current one, keyed by id, with last and current plane side and pass
	/// status; rebuilt every tick.
	/// </summary>
	private Dictionary<int, CheckPointStatus> mTickPossibleCPStatus;
	/// <summary>
	/// Checkpoints confirmed passed this tick, in the order found; the last entry decides the new
	/// current checkpoint.
	/// </summary>
	private List<int> mTickPassCP;
	/// <summary>
	/// Checkpoints passed forwards during the current lap; emptied when a lap completes.
	/// </summary>
	private HashSet<int> mLapPassedCP;
	/// <summary>
	/// Set by CheckNewLap and cleared by UpdateLap after it handles the completion.
	/// </summary>
	private bool mIsNewLap;
	/// <summary>
	/// True once the player has crossed the start line forwards from lap 0.
	/// </summary>
	private bool mIsBeginLap;
	public RaceInfo()
	{
		this.mRestDistance = 99999f;
		this.mTickPossibleCPStatus = new Dictionary<int, CheckPointStatus>();
		this.mTickPassCP = new List<int>();
		this.mLapPassedCP = new HashSet<int>();
	}
	public virtual float GetBestLapTime()
	{
		return this.mBestLapTime;
	}
	public virtual int GetCurLap()
	{
		return this.mCurLap;
	}
	public virtual bool IsBeginLap()
	{
		return this.mIsBeginLap;
	}
	public virtual void SetBeginLap(bool beginLap)
	{
		this.mIsBeginLap = beginLap;
	}
	public virtual bool IsNewLap()
	{
		return this.mIsNewLap;
	}
	public virtual void SetNewLap(bool newLap)
	{
		this.mIsNewLap = newLap;
	}
	public virtual bool IsFinish()
	{
		return this.mIsFinish;
	}
	public virtual void SetFinish(bool finish)
	{
		this.mIsFinish = finish;
	}
	public virtual void SetTotalFinishTime(float time)
	{
		this.mTotalFinishTime = time;
	}
	public virtual float GetTotalFinishTime()
	{
		return this.mTotalFinishTime;
	}
	public virtual void SetReverseEscapedTime(float time)
	{
		this.mReverseEscapedTime = time;
	}
	public virtual float GetReverseEscapedTime()
	{
		return this.mReverseEscapedTime;
	}
	public virtual int GetCurCheckPointID()
	{
		return this.mCurCheckPointID;
	}
	public virtual void SetCurCheckPointID(int id)
	{
		this.mCurCheckPointID = id;
	}
	public virtual CheckPointStatus GetPossibleCPStatus(int id)
	{
		// Same lookup as GetTickPossibleCPStatus: null when the id has no entry.
		return (!this.mTickPossibleCPStatus.ContainsKey(id)) ? null : this.mTickPossibleCPStatus[id];
	}
	public virtual int GetLastPassCPId()
	{
		// Returns -1 when nothing was passed this tick, which callers test before using the id.
		return (this.mTickPassCP.Count <= 0) ? -1 : this.mTickPassCP[checked(this.mTickPassCP.Count - 1)];
	}
	public virtual void ClearTickPossibleCPStatus()
	{
		this.mTickPossibleCPStatus.Clear();
	}
	public virtual void AddTickPossibleCPStatus(int id, CheckPointStatus status)
	{
		this.mTickPossibleCPStatus[id] = status;
	}
	public virtual CheckPointStatus GetTickPossibleCPStatus(int id)
	{
		return (!this.mTickPossibleCPStatus.ContainsKey(id)) ? null : this.mTickPossibleCPStatus[id];
	}
	/// <summary>
	/// Returns the live dictionary, not a copy, so callers changing entries change this state.
	/// </summary>
	public virtual Dictionary<int, CheckPointStatus> GetTickPossibleCPStatusList()
	{
		return this.mTickPossibleCPStatus;
	}
	public virtual void ClearTickPassCP()
	{
		this.mTickPassCP.Clear();
	}
	public virtual void AddTickPassCP(int id)
	{
		this.mTickPassCP.Add(id);
	}
	public virtual List<int> GetTickPassCPList()
	{
		return this.mTickPassCP;
	}
	public virtual int GetTickPassCPCount()
	{
		return this.mTickPassCP.Count;
	}
	public virtual void AddLapPassedCP(int cpId)
	{
		this.mLapPassedCP.Add(cpId);
	}
	public virtual void RemoveLapPassedCP(int cpId)
	{
		if (this.mLapPassedCP.Contains(cpId))
		{
			this.mLapPassedCP.Remove(cpId);
		}
	}
	public virtual bool IsLapPassedCP(int cpId)
	{
		return this.mLapPassedCP.Contains(cpId);
	}
	public virtual void ClearLapPassedCP()
	{
		this.mLapPassedCP.Clear();
	}
	public virtual HashSet<int> GetLapPassedCPList()
	{
		return this.mLapPassedCP;
	}
	public virtual void SetRestDistance(float dist)
	{
		this.mRestDistance = dist;
	}
	public virtual float GetRestDistance()
	{
		return this.mRestDistance;
	}
	public virtual void Main() {}
}
/// <summary>
/// Lazily created singleton that, once started, advances a timer and wraps it to zero every
/// UPLOAD_INV (1 s).
/// </summary>
[Serializable]
public class RaceInfoManager {
	private static RaceInfoManager mInstance_;
	private readonly float UPLOAD_INV;
	private bool mStart;
	private float mEscapedTime;
	public RaceInfoManager()
	{
		this.UPLOAD_INV = 1f;
		this.mStart = false;
		this.mEscapedTime = 0f;
	}
	public static RaceInfoManager Instance()
	{
		// Created on first access; after DeleteInstance the next call makes a new instance with
		// fresh state.
		if (RuntimeServices.EqualityOperator(RaceInfoManager.mInstance_, null))
		{
			RaceInfoManager.mInstance_ = new RaceInfoManager();
		}
		return RaceInfoManager.mInstance_;
	}
	public static void DeleteInstance()
	{
		if (!RuntimeServices.EqualityOperator(RaceInfoManager.mInstance_, null))
		{
			RaceInfoManager.mInstance_ = null;
		}
	}
	public static bool IsLoadInstance()
	{
		return !RuntimeServices.EqualityOperator(RaceInfoManager.mInstance_, null);
	}
	public virtual bool IsStart()
	{
		return this.mStart;
	}
	/// <summary>
	/// Resets the timer so the first one-second interval counts from the start.
	/// </summary>
	public virtual void StartRace()
	{
		this.mStart = true;
		this.mEscapedTime = 0f;
	}
	public virtual void EndRace()
	{
		this.mStart = false;
	}
	public virtual void Update(float deltaTime)
	{
		if (!this.IsStart())
		{
			return;
		}
		this.mEscapedTime += deltaTime;
		if (this.mEscapedTime >= this.UPLOAD_INV)
		{
			this.mEscapedTime = 0f;
		}
	}
	public virtual void Main() {}
}
/// <summary>
/// Owns the Race for the current session and advances it only between BeginRace and EndRace.
/// </summary>
[Serializable]
public class RaceManager {
	private bool mBeginRace;
	private Race mCurRace;
	public RaceManager()
	{
	}
	public virtual Race GetRace()
	{
		return this.mCurRace;
	}
	/// <summary>
	/// Replaces any previous Race; the argument is the number of laps, and the race stays stopped
	/// until BeginRace.
	/// </summary>
	public virtual void ReadyNewRace(int totalRace)
	{
		this.mCurRace = new Race();
		this.mCurRace.SetTotalLap(totalRace);
		this.mBeginRace = false;
	}
	public virtual void BeginRace()
	{
		this.mBeginRace = true;
	}
	public virtual void EndRace()
	{
		this.mBeginRace = false;
	}
	public virtual void Update(float deltaTime)
	{
		if (!this.mBeginRace)
		{
			return;
		}
		if (this.mCurRace != null)
		{
			this.mCurRace.Update(deltaTime);
		}
	}
	public virtual void Main() {}
}
/// <summary>
/// One-shot countdown that calls OnRaceWaitTimer with the stored user data when the wait time
/// elapses.
/// </summary>
[Serializable]
public class RaceWaitTimer {
	private bool mIsBegin;
	private float mTickTime;
	private float mWaitTime;
	private INotifyRaceWaitTimer mNotify;
	private int mNotifyData;
	public RaceWaitTimer(INotifyRaceWaitTimer notify)
	{
		this.mIsBegin = false;
		this.mTickTime = 0f;
		this.mWaitTime = 0f;
		this.mNotify = notify;
		this.mNotifyData = 0;
	}
	public virtual void Update(float deltaTime)
	{
		if (!this.mIsBegin)
		{
			return;
		}
		this.mTickTime += deltaTime;
		// A wait time of 0 or less fires on the first Update after Begin.
		if (this.mTickTime >= this.mWaitTime)
		{
			this.EndAndNotify();
		}
	}
	public virtual bool IsBegin()
	{
		return this.mIsBegin;
	}
	public virtual bool Begin(float time)
	{
		return this.Begin(time, 0);
	}
	/// <summary>
	/// Refuses, returning false, while a countdown is running; the running countdown and its data
	/// are kept.
	/// </summary>
	public virtual bool Begin(float time, int userData)
	{
		bool result;
		if (this.mIsBegin)
		{
			result = false;
		}
		else
		{
			this.mIsBegin = true;
			this.mTickTime = 0f;
			this.mWaitTime = time;
			this.mNotifyData = userData;
			result = true;
		}
		return result;
	}
	public virtual void EndAndNotify()
	{
		// The flag is cleared before the callback, so the callback can start a new countdown with
		// Begin.
		this.mIsBegin = false;
		if (this.mNotify != null)
		{
			this.mNotify.OnRaceWaitTimer(this.mNotifyData);
		}
	}
	/// <summary>
	/// Stops the countdown without calling the notify target.
	/// </summary>
	public virtual void End()
	{
		this.mIsBegin = false;
	}
	public virtual void Main() {}
}
/// <summary>
/// Creates render textures with their cameras and keeps them by id; all cameras it creates sit
/// under one parent object kept across scene loads.
/// </summary>
[Serializable]
public class RenderTexManager {
	public readonly string DEFAULT_CAMERA_NAME;
	public readonly string CAMERA_PARENT_NAME;
	private GameObject mCameraParent;
	private int mRenderTexIdSuite;
	private Dictionary<int, RenderTexObject> mRenderTexList;
	public RenderTexManager()
	{
		this.DEFAULT_CAMERA_NAME = "Camera";
		this.CAMERA_PARENT_NAME = "RenderTexManager-Parent";
		this.mRenderTexList = new Dictionary<int, RenderTexObject>();
		this.mCameraParent = new GameObject(this.CAMERA_PARENT_NAME);
		UnityEngine.Object.DontDestroyOnLoad(this.mCameraParent);
	}
	/// <summary>
	/// Ids come from a counter starting at 1. If the id is already taken it logs and returns null;
	/// otherwise the new object is stored under that id.
	/// </summary>
	public virtual RenderTexObject CreateRenderTexObject(int width, int height, int depth)
	{
		int num = this.GenerateObjectId();
		RenderTexObject result;
		if (this.mRenderTexList.ContainsKey(num))
		{
			UnityEngine.Debug.Log("RenderTexManager ID overflow!!");
			result = null;
		}
		else
		{
			RenderTexObject renderTexObject = new RenderTexObject(width, height, depth);
			renderTexObject.SetID(num);
			this.mRenderTexList[num] = renderTexObject;
			result = renderTexObject;
		}
		return result;
	}
	/// <summary>
	/// Unknown ids are only logged; known ones have their camera and texture torn down before
	/// removal.
	/// </summary>
	public virtual void DeleteRenderTexObject(int id)
	{
		if (!this.mRenderTexList.ContainsKey(id))
		{
			UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("RenderTexManager can't find ID:", id), " RenderTexture!"));
		}
		else
		{
			this.mRenderTexList[id].Destory();
			this.mRenderTexList.Remove(id);
		}
	}
	public virtual Camera CreateCamera()
	{
		return this.CreateCamera(string.Empty);
	}
	/// <summary>
	/// A null or empty name falls back to DEFAULT_CAMERA_NAME. The camera is created disabled, and
	/// the caller enables it when needed.
	/// </summary>
	public virtual Camera CreateCamera(string name)
	{
		string name2 = (!string.IsNullOrEmpty(name)) ? name : this.DEFAULT_CAMERA_NAME;
		GameObject gameObject = new GameObject(name2);
		gameObject.transform.parent = this.mCameraParent.transform;
		Camera camera = gameObject.AddComponent(typeof(Camera)) as Camera;
		camera.enabled = false;
		return camera;
	}
	private int GenerateObjectId()
	{
		// The increment is checked, so going past int.MaxValue throws OverflowException.
		return checked(++this.mRenderTexIdSuite);
	}
	public virtual void Main() {}
}
/// <summary>
/// An ARGB32 render texture paired with its own camera that draws into it.
/// </summary>
[Serializable]
public class RenderTexObject {
	private int mID;
	private RenderTexture mRenderTexture;
	private Camera mCamera;
	public RenderTexObject(int width, int height, int depth)
	{
		this.mRenderTexture = new RenderTexture(width, height, depth, RenderTextureFormat.ARGB32);
		this.mRenderTexture.name = "RenderTexture";
		this.mRenderTexture.isPowerOfTwo = true;
		this.mRenderTexture.hideFlags = HideFlags.HideAndDontSave;
		// The camera comes from the render texture manager, so it sits under its persistent
		// parent, and it copies settings from the camera manager's source camera.
		this.mCamera = G.RenderTexMgr.CreateCamera();
		this.mCamera.CopyFrom(G.CameraMgr.GetCopyFrom());
		// One above the main camera's depth, so it renders after it. This needs a camera tagged
		// MainCamera, because Camera.main is null otherwise.
		this.mCamera.depth = Camera.main.depth + 1f;
		// Sees only the GUI layer, and the camera object itself is put on that layer.
		this.mCamera.cullingMask = LayerManager.CreateInclusiveMask(new int[]{
			Layer.Gui
		});
		this.mCamera.enabled = true;
		LayerManager.PutObj(this.mCamera.gameObject, Layer.Gui);
		this.mCamera.targetTexture = this.mRenderTexture;
	}
	/// <summary>
	/// Detaches the target texture before destroying the camera object, then releases the texture's
	/// GPU memory only if it was created. Both null checks use Unity's object test, so repeated
	/// calls do nothing.
	/// </summary>
	public virtual void Destory()
	{
		if (this.mCamera)
		{
			this.mCamera.targetTexture = null;
			UnityEngine.Object.Destroy(this.mCamera.gameObject);
			this.mCamera = null;
		}
		if (this.mRenderTexture)
		{
			if (this.mRenderTexture.IsCreated())
			{
				this.mRenderTexture.Release();
			}
			this.mRenderTexture = null;
		}
	}
	public virtual void SetID(int id)
	{
		this.mID = id;
	}
	public virtual int GetID()
	{
		return this.mID;
	}
	public virtual RenderTexture GetRenderTexture()
	{
		return this.mRenderTexture;
	}
	public virtual Camera GetCamera()
	{
		return this.mCamera;
	}
	/// <summary>
	/// StartRender and StopRender only toggle the camera; the texture keeps its last content while
	/// stopped.
	/// </summary>
	public virtual void StartRender()
	{
		if (this.mCamera)
		{
			this.mCamera.enabled = true;
		}
	}
	public virtual void StopRender()
	{
		if (this.mCamera)
		{
			this.mCamera.enabled = false;
		}
	}
	public virtual void Main() {}
}
