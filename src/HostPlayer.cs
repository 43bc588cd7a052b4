/*
 * Runs the local player's per-opponent sampling schedule, which is active only between race start
 * and race end. It keeps one TimeTrigger per remote player id. The triggers are rebuilt whenever
 * the player list changes and when sampling starts. The older report path sets each trigger's
 * interval from its distance to that opponent. When its own period elapses, it gathers the ready
 * opponents into a bitmask. The file also updates the in-game page's pickup-prop slot and applies
 * this player's blind effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HostPlayer : Player
{
	protected Dictionary<int, TimeTrigger> mRemoteTimeTriggers;
	protected float mSampleReportEscapedTime = 0;
	protected float mSampleReportDuration;
	protected byte mSampleReceivers;
	protected bool mIsReadyToSample;
	protected double mStartTimeStamp; 
	protected ulong mRealTimeStamp;
	/// <summary>
	/// Static, so the limit is shared by every instance; the initializer value is returned until
	/// SetPosError is first called.
	/// </summary>
	public static float PositionErrorLimit = 0.3f;
	protected float mPositionErrorLimit = 0.1f;
	protected float mAsynTime;
	
	public float mSendPeriod;
	public float mLastSendTime;

    private bool mOnFinish;
    private float mOnFinishPeriod = 0.5f;
    private float mOnFinishTime;

	public HostPlayer (int id) : base(id)
	{
		mRemoteTimeTriggers = new Dictionary<int, TimeTrigger>();
	}
	
	public virtual void SetPosError(float error)
	{
		// Values are forced into 0.5–10, e.g. 0.3 becomes 0.5 and 12 becomes 10.
		PositionErrorLimit = Mathf.Clamp(error, 0.5f, 10f);
	}

	public virtual float GetPosError()
	{
		return PositionErrorLimit;
	}
	public virtual TimeTrigger GetTimeTrigger(int id)
	{
		if(mRemoteTimeTriggers.ContainsKey(id))
		{
			return mRemoteTimeTriggers[id];
		}
		else
		{
			return null;
		}
	}
	
	public override void NRS_RaceStart()
	{
        SampleStart();
	}
	
	public override void NRS_RaceEnd()
	{
        SampleEnd();
	}
	
	public override void NRS_UpdatePlayerList()
	{
        ResetRemoteList();
	}
	
	protected virtual void SampleStart()
	{
		mIsReadyToSample = true;
		mSampleReportEscapedTime = 0;
		ResetRemoteList();
	}

	protected virtual void SampleEnd()
	{
		mIsReadyToSample = false;
	}
	protected virtual void ResetRemoteList()
	{
		// Triggers for ids still in the room carry over with their timing intact, new ids get
		// fresh triggers, and departed ids drop out. An id listed twice would make Add throw.
		Dictionary<int, TimeTrigger> nn = new Dictionary<int, TimeTrigger>();
		List<int> ids = G.PlayerMgr.GetRemotePlayersID();
		for(int i = 0; i < ids.Count; i++)
		{
			if(mRemoteTimeTriggers.ContainsKey(ids[i]))
			{
				nn.Add(ids[i], mRemoteTimeTriggers[ids[i]]);
			}
			else
			{
				nn.Add(ids[i], new TimeTrigger());
			}
		}
		mRemoteTimeTriggers = nn;
	}
	
	/// <summary>
	/// Does nothing until SampleStart has run and a craft exists; it then only accumulates
	/// mLastSendTime.
	/// </summary>
	protected override void UpdateSampleReport (float deltaTime)
	{
		if(!mIsReadyToSample)
			return;
		
		if(mPlayerCraft == null)
			return;

		mLastSendTime += deltaTime;
	}

    public override void SendSample()
    {

    }

	protected virtual void UpdateSampleReportOld(float deltaTime)
	{
		if(!mIsReadyToSample)
			return;
		
		foreach(KeyValuePair<int, TimeTrigger> kp in mRemoteTimeTriggers)
		{
			Player player = G.PlayerMgr.GetRemotePlayer(kp.Key);
			if(player != null)
			{
				//update remote trigger
				float dist = (player.GetPosition() - GetPosition()).magnitude;
				// A remote player that can't be found keeps its previous distance and interval,
				// but its trigger still advances below.
				kp.Value.SetDistance(dist);
				float dur = TimeTrigger.GetDuration(dist);
				kp.Value.SetDuration(dur);
			}
			kp.Value.Update(deltaTime);
		}

		//if I can trigger?
		mSampleReportEscapedTime += deltaTime;
		// Receivers are gathered at most once per mSampleReportDuration. The elapsed time is reset
		// to zero, so any overshoot is dropped.
		if(mSampleReportEscapedTime >= mSampleReportDuration)
		{
			CollectReceivers();
			mSampleReportEscapedTime = 0;
		}
	}
	
	protected virtual void CollectReceivers()
	{
		mSampleReceivers = 0;
		foreach(KeyValuePair<int, TimeTrigger> kp in mRemoteTimeTriggers)
		{
			if(kp.Value.IsReady())
			{
				Player player = G.PlayerMgr.GetRemotePlayer(kp.Key);
				if(player != null)
				{
					// Room position p sets bit 5 - p, e.g. position 0 gives 0x20 and position 5
					// gives 0x01.
					mSampleReceivers |= (byte)(1 << (5 - player.GetRoomPos()));
				}
				// Every ready trigger is consumed, even when its player lookup fails, so its count
				// still increments.
				kp.Value.Trigger();
			}
		}
	}
	
	public override bool IsHost ()
	{
		return true;
	}
	protected override void OnStorePropChange ()
	{
		UipInGame uip = G.UiMgr.GetUiPage(typeof(UipInGame)) as UipInGame;
		if(uip == null)
			return;
		// -1 tells the page that no prop is stored.
		if(mStoreProps != null)
			uip.SetPickupProp(mStoreProps.GetTemplate().mID);
		else
			uip.SetPickupProp(-1);
	}
	public override void BlindOthers ()
	{
		CoEffectDesc desc = new CoEffectDesc();
		desc.mTemplateID = EffectFactory.OP_START_ID + 8;
		G.EffectMgr.CreateCoEffect(desc);
	}

    public override void StartFinish()
    {
        mOnFinish = true;
    }

    protected override void AddZoneDetector()
    {
        G.ZoneObjectMgr.AddTarget((uint)GetPlayerId());
    }
    protected override void RemoveZoneDetector()
    {
        G.ZoneObjectMgr.RemoveTarget((uint)GetPlayerId());
    }
}
