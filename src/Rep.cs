/*
 * Base replay holding the level ID, duration, record/play flags, the current time and a pair of
 * sample cursors. The public Load, Save, Record, Play and ReadyToPlay methods check state and then
 * hand off to protected Internal hooks, which a subclass overrides. The Start and Finish methods
 * set one mode flag and call Rollback, so time and cursors restart at zero. The base IsEmpty
 * returns true, so in the base class Save fails and Play returns at once.
 */
using UnityEngine;
using System;

/**
 * @brief 回放基类
 */ 
[System.SerializableAttribute]
public class Rep
{
	// 类型ID号  int
	protected int mType;
 
	// 唯一ID号 每个回放具有唯一ID
	protected int mID;

	// 景物ID号
	protected int mLevelID;

	// 持续时间
	protected float mDuration;
	
	// 是否是记录状态
	protected bool mIsRecording;
	
	// 是否是播放状态
	protected bool mIsPlaying;
	
	// 当前记录或播放时间
	protected float mCurrentTime;
	
	// 前导记录下标
	protected int mPrevCursor;
	
	// 后继记录下标
	protected int mNextCursor;

	//==========基本==================================
	// 构造函数
	public Rep(int id)
	{
		mID = id;
	}

	// 获取回放类型
	public virtual int GetRepType()
	{
		return mType;
	}
	
	// 获得ID号
	public virtual int GetRepID()
	{
		return mID;
	}
	
	// 克隆自己
	public virtual Rep Clone()
	{
		return null;
	}
	
	// 清除自己
	public virtual void Clear() 
	{
		mLevelID 		= 0;
		mDuration 		= 0;
		mIsRecording 	= false;
		mIsPlaying	 	= false;

		// Clear ends with Rollback, so time and both cursors are also zeroed.
		Rollback();
	}
	
	// 回滚自己到起始状态
	public virtual void Rollback()
	{
		mCurrentTime = 0;
		mPrevCursor = 0;
		mNextCursor = 0;
	}
	
	// 是否是空的回放
	public virtual bool IsEmpty()
	{
		return true;
	}
	
	//===========IO===================================
	// 读取回放
	public virtual bool Load(BinaryFileReader fileReader)
	{
		// A replay that already holds data is cleared first, because InternalLoad appends to what
		// is there.
		if(!IsEmpty()) { Clear(); }
		return InternalLoad(fileReader);
	}

	// 保存回放
	public virtual bool Save(BinaryFileWriter fileWriter)
	{
		if(IsEmpty())
		{
			Debug.Log("Rep.Save Rep is empty.");
			return false;
		}
		
		return InternalSave(fileWriter);
	}
	
	//=======Record & Play===========================
	// 记录回放
	public virtual void Record(float deltaTime, Player player, RepEventType @event)
	{
		// Recording runs only while the recording flag is set and the playing flag is not.
		if(mIsPlaying || !mIsRecording)
		{ return; }
		
		InternalRecord(deltaTime, player, @event);
	}

	// 播放回放
	public virtual void Play(float deltaTime, Player player)
	{
		if(mIsRecording || !mIsPlaying)
		{ return; }

		// An empty replay has no samples to read, so playback stops here.
		if(IsEmpty())
		{ return; }
		
		InternalPlay(deltaTime, player);
	}

	public virtual void StartRecord()
	{
		mIsRecording = true;
		Rollback();
	}

	public virtual void FinishRecord()
	{
		mIsRecording = false;
		Rollback();
	}

	public virtual void StartPlay()
	{
		mIsPlaying = true;
		Rollback();
	}

	public virtual void FinishPlay()
	{
		mIsPlaying = false;
		Rollback();
	}

	public virtual void ReadyToPlay(Player player)
	{
		// Rollback runs before the hook, so the pose is taken from the start of the replay (both
		// cursors at 0).
		Rollback();
		if(IsEmpty())
		{ return; }
		
		InternalReadyToPlay(player);
	}

	// 载入回放
	protected virtual bool InternalLoad(BinaryFileReader fileReader)
	{
		return false;
	}
	
	// 保存回放
	protected virtual bool InternalSave(BinaryFileWriter fileWriter)
	{
		return false;
	}
	
	// 记录回放
	protected virtual void InternalRecord(float deltaTime, Player player, RepEventType @event)
	{}

	// 回放回放
	protected virtual void InternalPlay(float deltaTime, Player player)
	{}
	
	// 进入回放状态
	protected virtual void InternalReadyToPlay(Player player)
	{}

	// 主函数
	public virtual void Main()
	{}
}
