/*
 * Spawns a visual zone effect, such as particles, for a local player and keeps it updated while
 * active. Activate loads the effect object. Depending on the attach type it leaves the object
 * free, parents it to the actor, or snaps it to a terrain pick pose. Each update re-snaps
 * terrain-attached effects. It then shows the effect only when the speed and height checks both
 * pass, and hides it otherwise. Deactivate destroys the object and clears the activated flag.
 * Particle emission can be scaled with the player's displayed speed.
 */
using System;
using CGameEncode;
using UnityEngine;

[System.Serializable]
public class CEEZoneEffect : CoEffectElement
{
	/// <summary>
	/// Set at the end of Activate, after its guards pass, even if the effect object failed to load;
	/// InternalUpdate does nothing until then.
	/// </summary>
	protected bool mIsActivated;
	
	protected bool mOnlyForHost;
	protected int mEffectAttachType; //0 float ,1 attach to body, 2 attach to terrain
	protected float mTerrainHeightLimit;
	protected float mSpeedLimit;
	
	protected bool mControlParticle;
	protected float mParticleFloor;
	protected float mParticleCeiling;
	protected float mSpeedFloor;	
	protected float mSpeedCeiling;
	
	protected string mEffectName;
	protected string mSoundName;
	
	protected Color mTerrainColor;
	protected GameObject mZoneEffect;	
	protected Sound mSoundPlayer;
	
	protected float mZonePickHeight;
	protected Vector3 mZonePickPos;
	protected Vector3 mZonePickRotForward;	
	protected Vector3 mZonePickRotUp;	
	protected Vector3 mZonePickRotRight;	
	/// <summary>
	/// Three slots, allocated in the constructor.
	/// </summary>
	protected Color[] mZonePickColor;
	
	/// <summary>
	/// Local transform recorded from the freshly loaded object, so the object can be re-seated with
	/// the same offsets after parenting.
	/// </summary>
	protected Vector3 mZoneEffectLocalPos;
	protected Quaternion mZoneEffectLocalRot;
	protected Vector3 mZoneEffectLocalScl;
	
	/// <summary>
	/// Seconds of particle simulation run on the first terrain attach, so the emitters start
	/// already populated.
	/// </summary>
	protected float mPrePlay;
	
	public CEEZoneEffect(CoEffect owner) : base(owner) 
	{
		mEffectAttachType = 0;
		
		mTerrainColor = Color.black;
		
		mZonePickPos = Vector3.zero;
		mZonePickRotForward = Vector3.forward;
		mZonePickRotUp = Vector3.up;
		mZonePickRotRight = Vector3.right;
		mZonePickColor = new Color[3];
		
		mZoneEffectLocalPos = Vector3.zero;
		mZoneEffectLocalRot = Quaternion.identity;
		mZoneEffectLocalScl = Vector3.zero;
	}
	
	public override bool InternalInitialize(CDTable cfg,CoEffectDesc desc)
	{
		mOnlyForHost = cfg.GetFloat("OnlyForHost") != 0;
		
		mEffectAttachType = (int)cfg.GetFloat("EffectAttachType");
		mTerrainHeightLimit = cfg.GetFloat("TerrainHeightLimit");
		mSpeedLimit = cfg.GetFloat("SpeedLimit");
		
		mEffectName = cfg.GetString("EffectName");
		mSoundName = cfg.GetString("SoundName");
		
		mControlParticle = cfg.GetFloat("ControlParticle") != 0;
		mParticleFloor = cfg.GetFloat("ParticleFloor");
		mParticleCeiling = cfg.GetFloat("ParticleCeiling");
		mSpeedFloor = cfg.GetFloat("SpeedFloor");
		mSpeedCeiling = cfg.GetFloat("SpeedCeiling");
		
		mPrePlay = cfg.GetFloat("PrePlay");
		
		return true;
	}
	
	
	
	/// <summary>
	/// Builds an orthonormal frame from a velocity and an up vector. Forward is the velocity with
	/// its component along up removed, then normalized. Right is up crossed with forward, and
	/// forward is rebuilt as right crossed with up. A velocity parallel to up has no usable
	/// forward, so the previous frame is kept. The projection assumes up is unit length.
	/// </summary>
	protected virtual void ExtractQua(Vector3 vel,Vector3 up)
	{
		if(Vector3.Cross(vel.normalized,up) == Vector3.zero)
			return;
		mZonePickRotForward = vel-up*Vector3.Dot(vel,up);
		mZonePickRotForward.Normalize();
		mZonePickRotUp = up;
		mZonePickRotRight = Vector3.Cross(mZonePickRotUp,mZonePickRotForward);
		mZonePickRotForward = Vector3.Cross(mZonePickRotRight,mZonePickRotUp);
	}
	
	protected virtual void ExtractColor(RaycastHit hit)
	{
	}
	
	protected virtual bool CheckSpeed()
	{
		// When particle count is tied to speed, the speed limit no longer gates visibility;
		// emission scaling handles slow speeds instead.
		if(mControlParticle)
			return true;
		CoEffectActor actor = mOwner.GetActor(mEffectActorID);
		if(actor == null)
			return false;
		
		Player player = actor.GetPlayer();
		// Passes only for a player that meets the watch rule and whose displayed speed has reached
		// SpeedLimit.
		if(player != null && !(mOnlyForHost && !player.IsBeingWatched()) && player.GetCurShowSpeed()>= mSpeedLimit)
			return true;
		return false;
	}
	
	protected virtual bool CheckHeight()
	{
		return mZonePickHeight <= mTerrainHeightLimit;
	}
	
	public override void InternalUpdate(float deltaTime)
	{
		if(!mIsActivated)
			return;
		
		CoEffectActor actor = mOwner.GetActor(mEffectActorID);
		if(actor == null)
			return;
		
		Player player = actor.GetPlayer();
		if(player == null || player.IsRemote() )
			return;			
		
		if(mOnlyForHost && !player.IsBeingWatched())
			return;					
		
		// Terrain-attached effects follow the pick pose every frame, not just at activation.
		if(mZoneEffect!=null&&mEffectAttachType == 2)
			AttachTerrain(deltaTime,false);
		
		if(CheckSpeed() && CheckHeight())
		{
			if(mZoneEffect!=null)
				mZoneEffect.SetActiveRecursively(true);	
		}
		else
		{
			if(mZoneEffect!=null)
				mZoneEffect.SetActiveRecursively(false);	
		}
	}

	/// <summary>
	/// Moves the effect to the pick position and turns it toward the pick frame. The turn uses a
	/// blend factor of 360 times deltaTime divided by the angle plus one, clamped to 0..1. For
	/// example, a 71 degree gap at deltaTime 0.02 gives 7.2 divided by 72, or 0.1. With first set,
	/// the factor is 1, so the effect snaps straight into place.
	/// </summary>
	void AttachTerrain(float deltaTime,bool first)
	{
		mZoneEffect.transform.position = mZonePickPos;
			
		Quaternion from = mZoneEffect.transform.rotation;
		Quaternion to = Quaternion.LookRotation(mZonePickRotForward,mZonePickRotUp);
		float degree = Mathf.Abs(Quaternion.Angle(from,to));
		float speed = 360;
		float cof =first? 1f:Mathf.Clamp(speed*deltaTime/(degree+1),0,1.0f);
		mZoneEffect.transform.rotation = Quaternion.Lerp(from,to,cof);
			
		if(!mControlParticle)
			return;
		
		CoEffectActor actor = mOwner.GetActor(mEffectActorID);
		if(actor == null)
			return;
		Player player = actor.GetPlayer();
		if(player == null)
			return;
		
		if(mOnlyForHost && !player.IsBeingWatched())
			return;			
			
		// Maps the displayed speed into SpeedFloor..SpeedCeiling, clamped to 0..1, then picks that
		// fraction between the particle floor and ceiling. With floors of 0 and 10, ceilings of
		// 100 and 30, and a speed of 50, the fraction is 0.5, which gives an emission of 20.
		float cof2 = Mathf.Clamp((player.GetCurShowSpeed() - mSpeedFloor)/(mSpeedCeiling - mSpeedFloor),0,1.0f);
		float count = Mathf.Lerp(mParticleFloor,mParticleCeiling,cof2);
		ParticleEmitter[] emitters = mZoneEffect.GetComponentsInChildren<ParticleEmitter>() as ParticleEmitter[];
		if(emitters!=null)
		{
			int i=0;
			foreach(ParticleEmitter emitter in emitters)
			{
				// Min and max emission are both set to the same count, which makes the rate steady
				// rather than random.
				emitter.minEmission = count;
				emitter.maxEmission = count;
				if(first)
					emitter.Simulate(mPrePlay);
				++ i;
			}
		}		
	}
	
	public override void Activate()
	{
		CoEffectActor actor = mOwner.GetActor(mEffectActorID);
		if(actor == null)
			return;
		
		Player player = actor.GetPlayer();
		if(player == null || player.IsRemote() )
			return;			
		
		if(mOnlyForHost && !player.IsBeingWatched())
			return;			
		
		mZoneEffect = ObjectLoader.LoadGameObject(mEffectName);
		if (mZoneEffect)
		{
			mZoneEffect.SetActiveRecursively(true);	
			mZoneEffectLocalPos = mZoneEffect.transform.localPosition;
			mZoneEffectLocalRot =  mZoneEffect.transform.localRotation;
			mZoneEffectLocalScl =  mZoneEffect.transform.localScale;
			
			if (mEffectAttachType == 1)
			{
				// Assigning the parent keeps the world pose, so the recorded local values are
				// restored afterward. This makes the prefab's offsets count relative to the actor.
				mZoneEffect.transform.parent = actor.GetActor().transform;
				mZoneEffect.transform.localPosition = mZoneEffectLocalPos;
				mZoneEffect.transform.localRotation = mZoneEffectLocalRot;
				mZoneEffect.transform.localScale = mZoneEffectLocalScl;
			}
			if (mEffectAttachType == 2)
				AttachTerrain(0,true);
		}

		mIsActivated = true;
	}
	public override void Deactivate()
	{
		if(mZoneEffect)
		{
            // Detached first, so the object leaves the actor's hierarchy right away; Destroy
            // itself only takes effect later in the frame.
            mZoneEffect.transform.parent = null;
			UnityEngine.Object.Destroy(mZoneEffect);
            mZoneEffect = null;
		}
		
		if(mSoundPlayer != null)
		{
			mSoundPlayer.Delete();
			mSoundPlayer = null;
		}
		mIsActivated = false;		
	}
}
