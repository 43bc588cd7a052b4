/*
 * Manages replays in three tables keyed by an int ID: stored replays, replays being recorded, and
 * replays being played. Stored replays are read from and written to files named REP_PATH plus the
 * ID under Application.persistentDataPath. StartRecord builds a fresh replay through CreateRep,
 * and FinishRecord moves it into the stored table. StartPlay plays a clone of the stored replay,
 * so moving its cursors leaves the stored copy unchanged. Record, Play and ReadyToPlay are
 * per-frame forwards that do nothing for an unknown ID.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

/**
 * @brief Replay管理类
 */ 
[System.SerializableAttribute]
public class RepManager
{
	// 存储的Replay，一个ID只有一份
	protected Dictionary<int, Rep> mStoreReps;

	// 记录中的Replay，一个ID只有一份
	protected Dictionary<int, Rep> mRecordingReps;

	// 播放中的Replay，一个ID可以有多份
	protected Dictionary<int, Rep> mPlayingReps;

	
	// 构造函数
	public RepManager()
	{
		mStoreReps 		= new Dictionary<int, Rep>();
		mRecordingReps 	= new Dictionary<int, Rep>();
		mPlayingReps 	= new Dictionary<int, Rep>();
	}

	// 回放最大数量
	protected static int 		REP_MAX_NUM 	= 1;

	// 回放存储目录
	protected static string 	REP_PATH 		= "Rep";

	//==========基本==================================
	// 初始化
	public virtual void Initialize()
	{
		// IDs start at 1. With REP_MAX_NUM at 1, only the file "Rep1" is tried.
		for(int index=1; index<=REP_MAX_NUM; ++index)
		{
			LoadRep(index);
		}
	}
	
	// 帧更新
	public virtual void Update(float deltaTime)
	{}

	// 清空Playing和Recording中的回放
	public virtual void ClearActingReps()
	{
		mRecordingReps.Clear();
		mPlayingReps.Clear();
	}

	//===========IO===================================
	// 使用类型和ID号创建回放
	protected virtual Rep CreateRep(int repType, int repID)
	{
		switch(repType)
		{
		// Race is the only type handled. Any other type value gives null.
		case ((int)ERepType.Race):
			return new RepRace(repID);
		default:
			return null;
		}
	}
	
	// 载入一个回放
	// 存储的回放是用int类型ID号作为键值
	public virtual bool LoadRep(int id)
	{
		// For id 1 this gives "<persistentDataPath>/Rep1". SaveRep builds the same name, so a
		// saved file can be loaded back.
		string repName = REP_PATH + id;
		string pathname = string.Empty;
		
		pathname = Application.persistentDataPath;
		
		string filename = pathname + "/" + repName;
		
		if(!File.Exists(filename))
		{
			Debug.Log("RepManager.LoadRep " + filename + " dosen't exist.");
			return false;
		}
		
		BinaryFileReader fileReader = new BinaryFileReader();
		
		if(!fileReader.Open(filename))
		{
			Debug.Log("RepManager.LoadRep " + filename + " can't be opened.");
			return false;
		}
		
		// 获取回放类型和回放ID号并检查是否匹配
		var repType = fileReader.ReadInt();
		// The header is the type and then the ID, in the order the replay's InternalSave writes
		// them. Rep.Load reads the rest of the stream from here.
		var repID 	= fileReader.ReadInt();
		
		if(repID != id)
		{
			Debug.Log("RepManager.LoadRep file id " + repID + ":" + id + " not match.");
			fileReader.Close();
			return false;
		}
		
		// 根据类型创建对应的回放
		Rep rep = null;
		
		// An existing stored replay is reused. Its Load clears old samples before reading new
		// ones.
		if(mStoreReps.ContainsKey(id))
		{
			rep = mStoreReps[id];
		}
		else
		{
			rep = CreateRep(repType, id);
			
			mStoreReps.Add(id, rep);
		}
		
		if(rep == null)
		{
			Debug.Log("RepManager.LoadRep can't create rep:" 
			          + repType + "-" + id);
			fileReader.Close();
			return false;
		}
		
		// 用回放类载入回放信息
		bool success = rep.Load(fileReader);
		
		// The loop body returns on its first pass, so this only closes the reader and returns the
		// Load result.
		while(true)
		{
			// 读取关闭文件
			fileReader.Close();
			
			return success;
		}
	}
	
	// 保存一个回放
	// 存储的回放是用int类型ID号作为键值
	public virtual bool SaveRep(int id)
	{
		// Only a replay already in the stored table, either loaded or finished recording, can be
		// written.
		if(!mStoreReps.ContainsKey(id))
		{
			Debug.Log("RepManager.SaveRep rep " + id + " dosen't exist.");
			return false;
		}

		var rep = mStoreReps[id];
		
		if(rep == null)
		{
			Debug.Log("RepManager.SaveRep rep" + id + "is null.");
			return false;
		}

		string repName = REP_PATH + id;
		string pathname = string.Empty;
		
		pathname = Application.persistentDataPath;
		
		string filename = pathname + "/" + repName;
		
		BinaryFileWriter fileWriter = new BinaryFileWriter();
		
		// Open out files for writing
		if(!fileWriter.Open(filename))
		{
			Debug.Log("RepManager.SaveRep " + filename + " can't be created.");
			return false;
		}

		// 保存回放
		bool success = rep.Save(fileWriter);

		// 关闭流
		fileWriter.Close();
		
		return success;
	}

	//=======Record & Play===========================
	// 开始记录
	// repID这里是游戏ID，一个游戏ID只有一个Replay
	public virtual bool StartRecord(int repType, int repID)
	{
		// Only one recording is allowed per ID at a time.
		if(mRecordingReps.ContainsKey(repID))
		{
			Debug.Log("RepManager.StartRecord " + repID + " already in recording.");
			return false;
		}
		
		// 创建回放
		var rep = CreateRep(repType, repID);
		
		// 如果创建失败
		if(rep == null)
		{
			Debug.Log("RepManager.StartRecord " + repID + " can't be created.");
			return false;
		}

		// 开始记录
		rep.StartRecord();
		
		// The replay is added only after StartRecord has set its recording flag, so Record calls
		// through the manager reach InternalRecord.
		mRecordingReps.Add(repID, rep);
		
		return true;
	}
	
	// 完成记录
	public virtual bool FinishRecord(int id)
	{
		if(!mRecordingReps.ContainsKey(id))
		{
			Debug.Log("RepManager.FinishRecord " + id + " dosen't exist.");
			return false;
		}

		var rep = mRecordingReps[id];
		
		// 添加进存储表
		if(mStoreReps.ContainsKey(id))
		{
			// A new recording replaces any stored replay with the same ID, and the old one is
			// dropped from the table.
			mStoreReps[id] = rep;
		}
		else
		{
			mStoreReps.Add(id, rep);
		}

		// FinishRecord clears the flag and rolls back time and cursors, but the recorded trace
		// stays for saving or playback.
		rep.FinishRecord();

		mRecordingReps.Remove(id);
		
		return true;
	}

	// 记录
	public virtual void Record(int id, float deltaTime, Player player, RepEventType @event)
	{
		if(!mRecordingReps.ContainsKey(id))
		{ return; }
		
		var rep = mRecordingReps[id];
		
		// 如果是空的，就不用记录了
		if(rep == null)
		{ return; }
		
		// A null player is skipped here, because InternalRecord reads pose data from it.
		if(player == null)
		{ return; }
		
		rep.Record(deltaTime, player, @event);
	}

	// 开始回放
	public virtual bool StartPlay(int id)
	{
		// 如果已经开始回放了
		if(mPlayingReps.ContainsKey(id))
		{
			// Because this is a Dictionary and a second StartPlay is refused, there is only one
			// playing copy per ID.
			Debug.Log("RepManager.StartPlay " + id + " already in playing.");
			return false;
		}

		// 如果不存在
		if(!mStoreReps.ContainsKey(id))
		{
			Debug.Log("RepManager.StartPlay " + id + " not exists.");
			return false;
		}
		
		// 获取回放
		var storeRep = mStoreReps[id];
		
		// 如果回放是空的
		if(storeRep == null)
		{
			Debug.Log("RepManager.StartRecord " + id + " is null.");
			return false;
		}

		// Playback works on this clone, so its cursors and time never change the stored replay.
		var rep = storeRep.Clone();
		
		// 开始回放
		rep.StartPlay();
		
		mPlayingReps.Add(id, rep);
		
		return true;
	}

	// 完成回放
	public virtual bool FinishPlay(int id)
	{
		if(!mPlayingReps.ContainsKey(id))
		{
			Debug.Log("RepManager.FinishPlay " + id + " dosen't exist.");
			return false;
		}

		var rep = mPlayingReps[id];

		// The playback state is reset before the replay leaves the playing table.
		rep.FinishPlay();
		
		mPlayingReps.Remove(id);

		return true;
	}
	
	// 回放
	public virtual void Play(int id, float deltaTime, Player player)
	{
		if(!mPlayingReps.ContainsKey(id))
		{
			return;
		}
		
		var playingRep = mPlayingReps[id];
		
		// 如果是空的，就不用回放了
		if(playingRep == null)
		{
			return;
		}

		playingRep.Play(deltaTime, player);
	}
	
	// 回放准备
	public virtual void ReadyToPlay(int id, Player player)
	{
		if(!mPlayingReps.ContainsKey(id))
		{
			return;
		}

		var rep = mPlayingReps[id];
		
		if(rep == null)
		{
			return;
		}
		
		rep.ReadyToPlay(player);
	}

	// 处理
	public virtual void Main()
	{}
}
