/*
 * Racing replay that keeps a list of timed samples, each holding time, event flag, position,
 * velocity and rotation. Recording appends one sample per call, stamped with the running time.
 * Playback advances the time, moves a pair of cursors forward through the list and blends between
 * the two samples to set the player's pose. The file layout is type, ID, sample count, then for
 * each sample: time, flag, position, velocity and rotation. RepManager.LoadRep reads the type and
 * ID before InternalLoad reads from the count onward.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/**
 * @brief 赛车游戏回放类 
 */ 
[System.SerializableAttribute]
public class RepRace : Rep
{
	// 采样记录信息
	[System.SerializableAttribute]
	public class SampleInfo
	{
		public float mTime;
		public int mEventFlag;
		public Vector3 mPosition;
		public Vector3 mVelocity;
		public Quaternion mRotation;
	
		public SampleInfo()
		{
			mPosition = Vector3.zero;
			mVelocity = Vector3.zero;
			mRotation = Quaternion.identity;
		}

		public virtual SampleInfo Clone()
		{
			SampleInfo temp = new SampleInfo();
			
			temp.mTime 		= this.mTime;
			temp.mEventFlag = this.mEventFlag;
			// Vector3 and Quaternion are structs, so these assignments copy values.
			temp.mPosition 	= this.mPosition;
			temp.mVelocity 	= this.mVelocity;
			temp.mRotation 	= this.mRotation;
			
			return temp;
		}
	}

	// 回放记录变量
	protected List<SampleInfo> mTrace;

	// 构造函数
	public RepRace(int id)
		: base(id)
	{
		mTrace = new List<SampleInfo>();

		mType = ((int)ERepType.Race);
	}
	
	// 克隆自己
	public override Rep Clone()
	{
		// The constructor sets mType and an empty trace. The base state is then copied, and every
		// sample is cloned into the new list.
		RepRace temp = new RepRace(mID);
		
		temp.mLevelID 		= this.mLevelID;
		temp.mDuration 		= this.mDuration;
		temp.mIsRecording 	= this.mIsRecording;
		temp.mIsPlaying 	= this.mIsPlaying;
		temp.mCurrentTime 	= this.mCurrentTime;
		temp.mPrevCursor 	= this.mPrevCursor;
		temp.mNextCursor 	= this.mNextCursor;

		// 复制轨迹信息
		for(int i=0; i<mTrace.Count; ++i)
		{
			temp.mTrace.Add(this.mTrace[i].Clone());
		}
		
		return temp;
	}
	
	// 清除自己
	public override void Clear() 
	{
		base.Clear();
		
		mTrace.Clear();
	}
	
	// 是否是空的
	public override bool IsEmpty()
	{
		// No samples means empty, which makes Save fail and Play do nothing.
		return (mTrace.Count <= 0);
	}
	
	// 载入回放
	protected override bool InternalLoad(BinaryFileReader fileReader)
	{
		// Samples are appended to the list. Rep.Load has already cleared a non-empty replay, so
		// data from an earlier load is not mixed in.
		int traceCount = fileReader.ReadInt();

		for(int i=0; i<traceCount; ++i)
		{
			SampleInfo sampleInfo = new SampleInfo();

			sampleInfo.mTime = fileReader.ReadSingle();
			sampleInfo.mEventFlag = fileReader.ReadInt();
			sampleInfo.mPosition = fileReader.ReadVector3();
			sampleInfo.mVelocity = fileReader.ReadVector3();
			sampleInfo.mRotation = fileReader.ReadQuaternion();
			
			mTrace.Add(sampleInfo);
		}

		return true;
	}
	
	// 保存回放
	protected override bool InternalSave(BinaryFileWriter fileWriter)
	{
		// 写进ID号
		fileWriter.WriteInt((int)mType);
		fileWriter.WriteInt(mID);
		fileWriter.WriteInt(mTrace.Count);

		for(int i=0; i<mTrace.Count; ++i)
		{
			var sampleInfo = mTrace[i];

			fileWriter.WriteSingle(sampleInfo.mTime);
			fileWriter.WriteInt(sampleInfo.mEventFlag);
			fileWriter.WriteVector3(sampleInfo.mPosition);
			fileWriter.WriteVector3(sampleInfo.mVelocity);
			fileWriter.WriteQuaternion(sampleInfo.mRotation);
		}

		return true;
	}
	
	// 记录回放
	protected override void InternalRecord(float deltaTime, Player player, RepEventType @event)
	{
		// 获取信息
		SampleInfo sampleInfo = new SampleInfo();

		// Time is advanced before stamping, so the first sample's time is the first deltaTime. For
		// example, deltas of 0.02 and 0.02 stamp 0.02 and 0.04.
		mCurrentTime += deltaTime;

		sampleInfo.mTime = mCurrentTime;
		sampleInfo.mEventFlag = (int)@event;
		sampleInfo.mPosition = player.GetPosition();
		sampleInfo.mVelocity = player.GetVelocity();
		sampleInfo.mRotation = player.GetRotation();
		
		// 添加进记录
		mTrace.Add(sampleInfo);
	}

	// 回放回放
	protected override void InternalPlay(float deltaTime, Player player)
	{
		// After Rollback both cursors are 0, so the between-samples test fails and the forward
		// scan below sets them. For samples at 0.02, 0.04 and 0.06 with time 0.03, the scan gives
		// prev 0 and next 1.
		mCurrentTime += deltaTime;
		
		// 如果是空的回放
		if(mPrevCursor < 0 || mPrevCursor >= mTrace.Count)
		{ return; }

		// 如果是空的回放
		if(mNextCursor < 0 || mNextCursor >= mTrace.Count)
		{ return; }

		// 在两点之间
		if(mCurrentTime >= mTrace[mPrevCursor].mTime 
		&& mCurrentTime < mTrace[mNextCursor].mTime)
		{
			PlayTarget(player);
			return;
		}
		
		// 在最后一点以后
		if(mCurrentTime >= mTrace[mTrace.Count - 1].mTime)
		{
			mPrevCursor = mTrace.Count - 1;
			mNextCursor = mTrace.Count - 1;

			PlayTarget(player);

			return;
		}

		int newPrevCursor = mPrevCursor;
		int newNextCursor = mNextCursor;
		
		// The scan starts at the next cursor and only moves forward, which holds because time only
		// increases during playback.
		for(int i=newNextCursor; i<mTrace.Count; ++i)
		{
			var temp = mTrace[i];
			
			// 找到当前点
			if(mCurrentTime < temp.mTime)
			{
				newNextCursor = i;
				break;
			}
			
			// 没有找到，继续
			newPrevCursor = i;
		}

		// 记录最新的frame index
		mPrevCursor = newPrevCursor;
		mNextCursor = newNextCursor;
		
		PlayTarget(player);
		
	}

	// 播放目标
	protected virtual void PlayTarget(Player player)
	{
		// If two samples are no more than 0.001 seconds apart, including prev equal to next, the
		// progress stays 0 and the previous pose is used as it is.
		const float SAME_POS_DIS_SQR = 0.001f;

		SampleInfo prevData = mTrace[mPrevCursor];
		SampleInfo nextData = mTrace[mNextCursor];
		
		float process = 0;
		
		float duration = nextData.mTime - prevData.mTime;
		
		if(duration > SAME_POS_DIS_SQR)
		{
			// Progress is clamped to the range 0 to 1. With prev at 0.02, next at 0.04 and time
			// 0.03, it is (0.03-0.02)/0.02 = 0.5.
			process = Mathf.Clamp((mCurrentTime - prevData.mTime) 
				                  / duration, 0, 1);
		}
		
		player.SetRotation(Quaternion.Slerp(prevData.mRotation, 
			               nextData.mRotation, process));
		
		player.SetPosition(Vector3.Lerp(prevData.mPosition, 
			               nextData.mPosition, process));

		player.SetVelocity(Vector3.Lerp(prevData.mVelocity, 
			               nextData.mVelocity, process));
	}

	// 进入回放状态
	protected override void InternalReadyToPlay(Player player)
	{
		// This forwards to the public method, which applies PlayTarget at the current cursors.
		InernalReadyToPlay(player);
	}

	// 进入回放状态
	public virtual void InernalReadyToPlay(Player player)
	{
		// After the Rollback in ReadyToPlay both cursors are 0, so the player is set to the first
		// sample's pose.
		PlayTarget(player);
	}
}
