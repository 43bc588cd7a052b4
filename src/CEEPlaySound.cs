/*
 * Plays a positional sound on activation and deletes it on deactivation. A PlayAlways flag, true
 * by default and overwritten from config, lets the sound skip the audience check. Otherwise it
 * plays only if the executor or the target player is being watched. The sound is attached to a
 * third actor's GameObject, with optional looping and min and max distances.
 */
using System;
using CGameEncode;
using UnityEngine;
[System.Serializable]
public class CEEPlaySound : CoEffectElement
{	
	protected bool mPlayAlways;
	
	protected int mExecutorEffectActorID;
	protected int mTargetEffectActorID;
	protected int mSoundEffectActorID;
	
	protected string mSoundName;
	protected bool mLoop;
	
	protected float mMinDistance;
	protected float mMaxDistance;
	/// <summary>
	/// Handle returned by SoundManager in Activate; Deactivate deletes it and sets it to null, so a
	/// second Deactivate does nothing.
	/// </summary>
	protected Sound mSoundPlayer;
	
	public CEEPlaySound(CoEffect owner) : base(owner) 
	{
		mPlayAlways = true;
	}
	
	public override bool InternalInitialize(CDTable cfg,CoEffectDesc desc)
	{		
		mPlayAlways = cfg.GetFloat("PlayAlways")!=0;
		
		mExecutorEffectActorID = (int)cfg.GetFloat("ExecutorEffectActorID");
		mTargetEffectActorID = (int)cfg.GetFloat("TargetEffectActorID");
		mSoundEffectActorID = (int)cfg.GetFloat("SoundEffectActorID");
		
		mSoundName = cfg.GetString("SoundName");
		mLoop = cfg.GetFloat("Loop") != 0;
		
		mMinDistance = cfg.GetFloat("MinDistance");
		mMaxDistance = cfg.GetFloat("MaxDistance");
		return true;
	}
	
	public override void InternalUpdate(float deltaTime)
	{
	}
	
	protected virtual bool IsPlayable()
	{
		// Returns true as soon as either the executor's or the target's player is being watched.
		// Missing actors or non-player actors count as not watched.
		CoEffectActor executeActor = GetActor(mExecutorEffectActorID);
		if(executeActor!=null)
		{
			Player player = executeActor.GetPlayer();
			if(player!=null && player.IsBeingWatched())
				return true;
		}
				
		CoEffectActor targetActor = GetActor(mTargetEffectActorID);
		if(targetActor!=null)
		{
			Player player = targetActor.GetPlayer();
			if(player!=null && player.IsBeingWatched())
				return true;
		}
		return false;
	}
	
	public override void Activate()
	{
		if(!mPlayAlways)
		{
			if(!IsPlayable())	
				return;
		}
		
		// If the sound actor is missing, null is passed as the object to play at.
		GameObject actorObj = null;
		CoEffectActor soundActor = GetActor(mSoundEffectActorID);
		if(soundActor!=null)
			actorObj = soundActor.GetActor();
		
		mSoundPlayer = SoundManager.PlaySoundAtObj(actorObj,mSoundName,mLoop,mMinDistance,mMaxDistance);
	}
	
	public override void Deactivate()
	{
		if(mSoundPlayer != null)
		{
			mSoundPlayer.Delete();
			mSoundPlayer = null;
		}
	}
}
