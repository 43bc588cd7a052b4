/*
 * Picks one aim target each frame for the host player's craft, moves an aim-marker actor to show
 * it, and reports target changes. InternalUpdate runs DecideTarget, ShowAim and SendAimMsg in that
 * order. DecideTarget moves the current target into the previous-target fields before filling new
 * ones, ShowAim compares the two precision values to choose an animation, and SendAimMsg compares
 * the two IDs. A physics ray hit is tried first, and scene objects and other players are scanned
 * geometrically only when no hit qualifies. Activate attaches the marker to the host craft, and
 * Deactivate reports the lost target and then detaches it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

[Serializable]
public class CEEAimSingle : CoEffectElement
{
	protected int			mAimerActorID;

	/// <summary>
	/// Bit mask read from AimTargetType and ANDed with flag values so scene objects and players are
	/// allowed separately.
	/// </summary>
	protected int			mTargetActorType;
	/// <summary>
	/// Output keys: GetOutPutInt and GetOutPutUInt return the current target only when called with
	/// exactly these names.
	/// </summary>
	protected string			mTargetRTTITypeName;
	protected string			mTargetRTTIIDName;

	/// <summary>
	/// Range limit for a precision-2 match, and the ray length used in PhysicsCheck.
	/// </summary>
	protected float			mAimDistance;
	/// <summary>
	/// Largest perpendicular distance from the aim ray for precision 2 (near) and precision 1
	/// (far).
	/// </summary>
	protected float			mNearDistance;
	protected float			mFarDistance;
	/// <summary>
	/// Angles are in radians, because they are compared with the Mathf.Acos result in
	/// CalculateAimPrecision.
	/// </summary>
	protected float			mNearAngle;
	protected float			mFarAngle;
	protected Vector3		mOffset;

	/// <summary>
	/// 0 means nothing is aimed, 1 means something is inside the far limits but no target is taken,
	/// and 2 means a target is locked.
	/// </summary>
	protected int			mCurrentPrecision;
	protected int			mPrePrecision;

	/// <summary>
	/// DecideTarget copies the current values here at its start, so ShowAim and SendAimMsg can
	/// detect changes.
	/// </summary>
	protected int			mPreviousTargetType;
	protected int			mCurrentTargetType;
	protected uint			mPreviousTargetID;
	protected uint			mCurrentTargetID;

	public CEEAimSingle( CoEffect owner )
	: base( owner )
	{
	}

	public override bool InternalInitialize( CDTable cfg, CoEffectDesc desc )
	{
		// The value is stored as a float in config and truncated to an int for the bit tests.
		mTargetActorType = (int)cfg.GetFloat( "AimTargetType" );
		mTargetRTTITypeName = cfg.GetString( "RunTimeOutPutType" );
		mTargetRTTIIDName = cfg.GetString( "RunTimeOutPutID" );

		mAimDistance = cfg.GetFloat( "AimDistance" );
		mNearDistance = cfg.GetFloat( "NearDistance" );
		mFarDistance = cfg.GetFloat( "FarDistance" );
		mNearAngle = cfg.GetFloat( "NearAngle" );
		mFarAngle = cfg.GetFloat( "FarAngle" );

		CDArray offsetVal = cfg.GetArray( "Offset" );

		// Without an Offset array the offset stays at its zero default, so the aim point is the
		// craft's origin.
		if ( offsetVal != null )
		{
			mOffset.x = offsetVal.GetFloat( 0 );
			mOffset.y = offsetVal.GetFloat( 1 );
			mOffset.z = offsetVal.GetFloat( 2 );
		}

		return true;
	}

	public override void InternalUpdate( float deltaTime )
	{
		DecideTarget( );
		ShowAim( );
		SendAimMsg( );
	}

	public override void Activate( )
	{
		// Zeroing everything makes the first update see a change from 0, so ShowAim plays an
		// animation and SendAimMsg reports the first target.
		mCurrentPrecision = 0;
		mPrePrecision = 0;

		mPreviousTargetType = 0;
		mCurrentTargetType = 0;
		mPreviousTargetID = 0;
		mCurrentTargetID = 0;

		Player player = G.PlayerMgr.GetHostPlayer( );

		if ( player == null )
		{
			return;
		}

		CoEffectActor actor = mOwner.GetActor( mEffectActorID );

		if ( actor == null )
		{
			return;
		}

		CraftBase playerCraft = player.GetPlayerCraft( );

		if ( playerCraft == null )
		{
			return;
		}

		// Parenting the marker to the host craft lets ShowAim set its localPosition in the craft's
		// own space.
		playerCraft.AttachChild( null, actor.GetActor( ) );
	}

	public override void Deactivate( )
	{
		// Moving the current ID into the previous ID and clearing the current one makes SendAimMsg
		// send state 0 for the last target, or nothing if there was none.
		mPreviousTargetID = mCurrentTargetID;
		mCurrentTargetType = 0;
		mCurrentTargetID = 0;
		SendAimMsg( );

		Player player = G.PlayerMgr.GetHostPlayer( );

		if ( player == null )
		{
			return;
		}

		CoEffectActor actor = mOwner.GetActor( mEffectActorID );

		if ( actor == null )
		{
			return;
		}

		CraftBase playerCraft = player.GetPlayerCraft( );

		if ( playerCraft == null )
		{
			return;
		}

		playerCraft.DetachChild( null, actor.GetActor( ) );
	}

	public override int GetOutPutInt( string key )
	{
		if ( mTargetRTTITypeName.Equals( key ) )
		{
			return mCurrentTargetType;
		}

		// Any other key gets 0, the same value used for "no target".
		return 0;
	}

	public override uint GetOutPutUInt( string key )
	{
		if ( mTargetRTTIIDName.Equals( key ) )
		{
			return mCurrentTargetID;
		}

		return 0;
	}

	protected virtual bool PhysicsCheck( )
	{
		// 发射射线
		RaycastHit[] rayHits = Physics.RaycastAll( GetAimerWorldPos( ), GetAimerWorldDir( ), mAimDistance, LayerManager.CreateInclusiveMask( LayerMask.NameToLayer( "Aimable" ) ) );

		// This starts as a 1000 cap and shrinks to the distance of each accepted hit, so the loop
		// ends holding the nearest qualifying hit.
		float aimDistance = 1000;
		int hitIndex = -1;
		int targetType = 0;
		uint targetID = 0;
		int precision = 0;

		// 射线找出可瞄准目标
		for ( int index = 0; index < rayHits.Length; index++ )
		{
			// 距离太远的鸟都不要
			if ( rayHits[index].distance >= aimDistance )
			{
				continue;
			}

			const int aimSceneObjectFlag = 2;
			const int aimPlayerFlag = 1;

			// 找到命中点所在的对象
			GameObject gameObj = GetRoot( rayHits[index].transform ).gameObject;

			// 是场景对象
			SceneObjectBehaviour so = gameObj.GetComponentInChildren<SceneObjectBehaviour>( ) as SceneObjectBehaviour;

			// A scene object on the hit root wins over a craft, because the craft test runs only
			// in the else branch.
			if ( so && so.GetSO( ) != null && ( mTargetActorType & aimSceneObjectFlag ) != 0 )
			{
				hitIndex = index;
				targetType = (int)CEEActorType.SCENCE_OBJ;
				targetID = (uint)so.GetSO( ).GetInstanceID( );
				precision = 2;
				aimDistance = rayHits[index].distance;
			}
			else
			{
				CraftBehaviour playerCraft = gameObj.GetComponentInChildren<CraftBehaviour>( ) as CraftBehaviour;

				// The host player's own craft is never accepted as a target.
				if ( playerCraft && playerCraft.GetCraft( ) != null && !playerCraft.GetCraft( ).GetPlayer( ).IsHost( ) && ( mTargetActorType & aimPlayerFlag ) != 0 )
				{
					hitIndex = index;
					targetType = (int)CEEActorType.PLAYER;
					targetID = (uint)playerCraft.GetCraft( ).GetPlayer( ).GetPlayerId( );
					precision = 2;
					aimDistance = rayHits[index].distance;
				}
			}
		}

		// The fields are written only on success; otherwise the values reset by DecideTarget stay
		// and the scans run.
		if ( hitIndex >= 0 )
		{
			mCurrentTargetType = targetType;
			mCurrentTargetID = targetID;
			mCurrentPrecision = precision;
			return true;
		}

		return false;
	}

	protected virtual Transform GetRoot( Transform tf )
	{
		// A null input comes back as null; otherwise the recursion stops at the first transform
		// that has no parent.
		if ( tf == null )
		{
			return tf;
		}
		else if ( tf.parent == null )
		{
			return tf;
		}

		return GetRoot( tf.parent );
	}

	protected virtual void DecideTarget( )
	{
		Player player = G.PlayerMgr.GetHostPlayer( );

		if ( player == null )
		{
			return;
		}

		// Without a host player the method returns before this snapshot, leaving both previous and
		// current values unchanged.
		mPreviousTargetType = mCurrentTargetType;
		mPreviousTargetID = mCurrentTargetID;
		mPrePrecision = mCurrentPrecision;
		mCurrentPrecision = 0;
		mCurrentTargetType = 0;
		mCurrentTargetID = 0;

		// 物理射线检测
		if ( PhysicsCheck( ) )
		{
			return;
		}

		// 寻找场景对象
		if ( ( mTargetActorType & (int)CEEActorType.SCENCE_OBJ ) != 0 )
		{
			// A later precision-2 candidate overwrites an earlier one, so the last qualifying
			// object in list order is kept, and a qualifying player found afterwards replaces it.
			List<SceneObject> soList = G.SceneObjectMgr.GetAllSOList( );

			for ( int index = 0; index < soList.Count; index++ )
			{
				SceneObject so = soList[index];

				if ( so == null )
				{
					continue;
				}

				if ( !so.GetTemplate( ).mIsAimable )
				{
					continue;
				}

				int precision = CalculateAimPrecision( GetAimerWorldPos( ), GetAimerWorldDir( ), GetTargetWorldPos( so ) );

				switch ( precision )
				{
					case 0:
						{
							continue;
						}

					// Precision 1 only raises the value from 0 and never sets a target ID, so
					// SendAimMsg stays silent and ShowAim shows AimFar.
					case 1:
						{
							// 身份不明，不取
							if ( mCurrentPrecision == 0 )
							{
								mCurrentPrecision = 1;
							}

							break;
						}

					case 2:
						{
							// 如果是可锁定的对象，取最佳目标
							mCurrentTargetType = (int)CEEActorType.SCENCE_OBJ;
							mCurrentTargetID = (uint)so.GetInstanceID( );
							mCurrentPrecision = 2;
							break;
						}
				}
			}
		}

		// 寻找玩家对象
		if ( ( mTargetActorType & (int)CEEActorType.PLAYER ) != 0 )
		{
			List<Player> players = G.PlayerMgr.GetAllNonHostPlayerList( );

			for ( int index = 0; index < players.Count; index++ )
			{
				Player opponent = players[index];

				if ( opponent == null || opponent.IsShadow( ) )
				{
					continue;
				}

				int precision = CalculateAimPrecision( GetAimerWorldPos( ), GetAimerWorldDir( ), GetTargetWorldPos( opponent ) );

				switch ( precision )
				{
					case 0:
						{
							continue;
						}

					case 1:
						{
							// 身份不明，不取
							if ( mCurrentPrecision == 0 )
							{
								mCurrentPrecision = 1;
							}

							break;
						}

					case 2:
						{
							// 如果是可锁定的对象，取最佳目标
							mCurrentTargetType = (int)CEEActorType.PLAYER;
							mCurrentTargetID = (uint)opponent.GetPlayerId( );
							mCurrentPrecision = 2;
							break;
						}
				}
			}
		}
	}

	protected virtual void ShowAim( )
	{
		Player player = G.PlayerMgr.GetHostPlayer( );

		if ( player == null )
		{
			return;
		}

		CoEffectActor actor = mOwner.GetActor( mEffectActorID );

		if ( actor == null )
		{
			return;
		}

		GameObject gameObj = actor.GetActor( );

		if ( gameObj == null )
		{
			return;
		}

		// Animations play only when the precision differs from the previous frame, so a steady
		// lock does not restart AimNear every frame.
		if ( mCurrentPrecision == 2 )
		{
			if ( mCurrentPrecision != mPrePrecision )
			{
				actor.PlayAnimation( "AimNear" );
			}

			CraftBase playerCraft = player.GetPlayerCraft( );

			if ( playerCraft == null )
			{
				return;
			}

			Vector3 playerPos = playerCraft.GetNative( ).position;
			Vector3 targetPos = Vector3.zero;

			if ( mCurrentTargetType == (int)CEEActorType.PLAYER )
			{
				// 目标一定存在，并且一定有对象可供绑定
				Player opponent = G.PlayerMgr.GetPlayer( (int)mCurrentTargetID );

				if ( opponent == null )
				{
					return;
				}

				CraftBase opponentCraft = opponent.GetPlayerCraft( );

				if ( opponentCraft == null )
				{
					return;
				}

				targetPos = opponent.GetPlayerCraft( ).GetNative( ).position;
			}
			else if ( mCurrentTargetType == (int)CEEActorType.SCENCE_OBJ )
			{
				// 目标一定存在，并且一定有对象可供绑定
				SceneObject so = G.SceneObjectMgr.GetSceneObject( (int)mCurrentTargetID );

				if ( so == null )
				{
					return;
				}

				// If the scene object has no actor, targetPos stays at Vector3.zero.
				if ( so.GetActor( ) )
				{
					targetPos = so.GetActor( ).transform.position;
				}
			}
			else
			{
				return;
			}

			// The marker goes on the camera-to-target line at the point nearest the craft, then
			// into craft-local space. Example: camera at the origin, target at (0,0,10), craft at
			// (1,0,5); the nearest point is (0,0,5).
			Vector3 cameraPos = Camera.main.transform.position;
			Vector3 aim = targetPos - cameraPos;
			aim.Normalize( );
			Vector3 nearestPoint = ComputerNearestPointFromPointToLine( targetPos, -aim, playerPos );
			Vector3 aimPosLocal = playerCraft.GetNative( ).InverseTransformPoint( nearestPoint );
			gameObj.transform.localPosition = aimPosLocal;
		}
		else if ( mCurrentPrecision == 1 )
		{
			if ( mCurrentPrecision != mPrePrecision )
			{
				actor.PlayAnimation( "AimFar" );
			}

			gameObj.transform.localPosition = mOffset;
		}
		else
		{
			if ( mCurrentPrecision != mPrePrecision )
			{
				actor.PlayAnimation( "AimFar" );
			}

			gameObj.transform.localPosition = mOffset;
		}
	}

	protected virtual void SendAimMsg( )
	{
		// 发送瞄准瞄准消息
		if ( mCurrentTargetID != mPreviousTargetID && mCurrentTargetID != 0 )
		{
			SendAimed( mCurrentTargetID, 1 );
		}

		// 发送取消瞄准消息
		if ( mCurrentTargetID != mPreviousTargetID && mPreviousTargetID != 0 )
		{
			SendAimed( mPreviousTargetID, 0 );
		}
	}

	/// <summary>
	/// Does nothing in this class; because it is virtual, derived classes may override it to act on
	/// each notice.
	/// </summary>
	protected virtual void SendAimed( uint target, byte state )
	{
	}

	/// <summary>
	/// Example: aimer at the origin, direction (0,0,1), target at (3,0,4). The distance is 5, the
	/// ray distance is 3 and the angle is acos(0.8)≈0.64 rad. With mNearDistance 2, mFarDistance 5
	/// and mFarAngle 1, the result is 1. The precision-1 branch has no range check.
	/// </summary>
	protected virtual int CalculateAimPrecision( Vector3 aimerLoc, Vector3 aimerDir, Vector3 targetLoc )
	{
		float radius = ComputeDistanceFromPointToLine( aimerLoc, aimerDir, targetLoc );

		Vector3 vec = targetLoc - aimerLoc;
		float angle = ComputeAngleBetweenLines( aimerDir, vec );

		float distance = ( targetLoc - aimerLoc ).magnitude;

		// 最精确瞄准
		if ( !( distance > mAimDistance ) && !( radius > mNearDistance ) && !( angle < 0 ) && !( angle > mNearAngle ) )
		{
			return 2;
		}
		// 精度不高的瞄准
		else if ( !( radius >= mFarDistance ) && !( angle < 0 ) && !( angle > mFarAngle ) )
		{
			return 1;
		}

		// 没有瞄准
		return 0;
	}

	protected virtual float ComputeDistanceFromPointToLine( Vector3 p, Vector3 v, Vector3 q )
	{
		// uv is the squared length of q−p and center is the squared length of its projection on v,
		// so their difference is the squared perpendicular distance; v need not be a unit vector.
		float uv = Vector3.Dot( q - p, q - p );
		float center = Mathf.Pow( Vector3.Dot( q - p, v ), 2 ) / Vector3.Dot( v, v );

		return Mathf.Sqrt( uv - center );
	}

	protected virtual Vector3 ComputerNearestPointFromPointToLine( Vector3 p, Vector3 v, Vector3 q )
	{
		// Projects q onto the line through p along v; the formula assumes v has unit length, which
		// ShowAim ensures by normalizing.
		Vector3 vec = v * Vector3.Dot( q - p, v );
		return p + vec;
	}

	protected virtual float ComputeAngleBetweenLines( Vector3 v1, Vector3 v2 )
	{
		// The parameters are struct copies, so normalizing them leaves the caller's vectors
		// untouched; the result lies between 0 and π radians.
		v1.Normalize( );
		v2.Normalize( );

		return Mathf.Acos( Vector3.Dot( v1, v2 ) );
	}

	protected virtual Vector3 GetAimerWorldPos( )
	{
		Player player = G.PlayerMgr.GetHostPlayer( );

		if ( player == null )
		{
			return Vector3.zero;
		}

		CraftBase playerCraft = player.GetPlayerCraft( );

		if ( playerCraft == null )
		{
			return Vector3.zero;
		}

		Transform transform = playerCraft.GetNative( );

		if ( transform == null )
		{
			return Vector3.zero;
		}

		// The aim origin is mOffset expressed in the host craft's local space, or Vector3.zero
		// when any link is missing.
		return transform.TransformPoint( mOffset );
	}
	protected virtual Vector3 GetTargetWorldPos( Player target )
	{
		if ( target == null )
		{
			return Vector3.zero;
		}

		CraftBase playerCraft = target.GetPlayerCraft( );

		if ( playerCraft == null )
		{
			return Vector3.zero;
		}

		Transform transform = playerCraft.GetNative( );

		if ( transform == null )
		{
			return Vector3.zero;
		}

		// A missing player, craft or transform gives Vector3.zero, which CalculateAimPrecision
		// then tests like any other point.
		return transform.position;
	}

	protected virtual Vector3 GetTargetWorldPos( SceneObject target )
	{
		if ( target == null )
		{
			return Vector3.zero;
		}

		GameObject gameObj = target.GetActor( );

		if ( gameObj == null )
		{
			return Vector3.zero;
		}

		return gameObj.transform.position;
	}

	protected virtual Vector3 GetAimerWorldDir( )
	{
		// 视差修正
		Vector3 loc = Camera.main.transform.position;
		// The ray runs from the main camera through the aim origin, so it follows the view through
		// that point rather than the craft's facing.
		Vector3 end = GetAimerWorldPos( );
		Vector3 vec = end - loc;
		vec.Normalize( );
		return vec;
	}
}
