/*
 * Spawns copies of the effect actor at a fixed rate and moves each copy using the motion settings
 * inherited from CEEMove, for mLifeTime seconds. Each update spawns the clones due by the end of
 * the frame, then removes expired ones, then advances the rest. After each tick, a clone's start
 * time plus its own elapsed time equals the element time reached in that tick. Activate restarts
 * the spawn schedule, and Deactivate destroys every clone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CEEMoveMultiClone : CEEMove
{
	/** 克隆频率（每秒） */
	protected float			mFrequnce;
	/** 克隆的生命 */
	protected float			mLifeTime;
	/** 下一个克隆生成的时间 */
	protected float			mNextBornTime;
	/** 所有克隆 */
	protected List<CloneData>	mClones;

	public CEEMoveMultiClone( CoEffect owner )
	: base( owner )
	{
		// A rate of one clone per second applies until InternalInitialize reads the config.
		mFrequnce = 1.0f;
		mClones = new List<CloneData>( );
	}

	public override bool InternalInitialize( CDTable cfg, CoEffectDesc desc )
	{
		// The base CEEMove configuration is read first, and if it fails this element fails too.
		if ( !base.InternalInitialize( cfg, desc ) )
		{
			return false;
		}

		mFrequnce = cfg.GetFloat( "MoveCloneFrequnce" );
		mLifeTime = cfg.GetFloat( "MoveCloneLifeTime" );

		return true;
	}

	public override void InternalUpdate( float deltaTime )
	{
		CheckCloneBorn( deltaTime );
		CheckCloneDead( deltaTime );
		TickClone( deltaTime );
	}

	public override void Activate( )
	{
		// Zero makes the first update spawn at least one clone.
		mNextBornTime = 0;
	}

	public override void Deactivate( )
	{
		PurgeClones( );
	}

	protected virtual void CheckCloneBorn( float deltaTime )
	{
		// 原体
		CoEffectActor actor = mOwner.GetActor( mEffectActorID );

		if ( actor == null )
		{
			return;
		}

		GameObject original = actor.GetActor( );

		if ( !original )
		{
			return;
		}

		// 当前特效经历时间
		float escapedTime = mEscapedTime + deltaTime;

		// 这个特效经历的时间不足以生成下一个克隆体
		if ( escapedTime < mNextBornTime )
		{
			return;
		}

		// 这个特效可以生成的克隆体数量
		int count = (int)( ( escapedTime - mNextBornTime ) * mFrequnce + 1 );

		// 生成克隆
		for ( int index = 0; index < count; index++ )
		{
			CloneData cloneData = new CloneData( );

			// 生成图形
			cloneData.mNode = UnityEngine.Object.Instantiate( original, original.transform.position, Quaternion.identity ) as GameObject;

			// 生成时刻相对于特效开始的时间
			cloneData.mStartTime = mNextBornTime;

			// 这个克隆体经历的时间
			cloneData.mEscapedTime = 0;

			// 生成点
			cloneData.mStartPoint = original.transform.position;

			// ACTOR clones keep the direction to the target at birth, and ACTOR_POINT clones keep
			// the target's position at birth, so later target movement does not steer existing
			// clones.
			if ( mTargetType == (int)CoEffectTargetType.ACTOR )
			{
				actor = mOwner.GetActor( mTargetActorID );

				if ( actor != null )
				{
					GameObject target = actor.GetActor( );

					if ( target )
					{
						cloneData.mTargetDir = target.transform.position - cloneData.mStartPoint;
					}
				}
			}
			else if ( mTargetType == (int)CoEffectTargetType.ACTOR_POINT )
			{
				actor = mOwner.GetActor( mTargetActorID );

				if ( actor != null )
				{
					GameObject target = actor.GetActor( );

					if ( target )
					{
						cloneData.mTargetPoint = target.transform.position;
					}
				}
			}

			// 将克随体加入克隆列表
			mClones.Add( cloneData );

			// 准备生产下一个克隆体的时机
			mNextBornTime += 1.0f / mFrequnce;
		}
	}

	/// <summary>
	/// Death is tested before TickClone runs, so a clone that reaches mLifeTime during this frame's
	/// tick is removed on the next update.
	/// </summary>
	protected virtual void CheckCloneDead( float deltaTime )
	{
		// 找出所有已经死去的克隆
		List<int> cloneDeadList = new List<int>( );

		for ( int index = 0; index < mClones.Count; index++ )
		{
			CloneData cloneData = mClones[index];

			if ( cloneData.mEscapedTime >= mLifeTime )
			{
				cloneDeadList.Add( index );
			}
		}

		// 将死去的克隆从列表中删除
		for ( int index = cloneDeadList.Count - 1; index >= 0; index-- )
		{
			// 关闭死去克隆的表现
			if ( mClones[cloneDeadList[index]].mNode )
			{
				GameObject.Destroy( mClones[cloneDeadList[index]].mNode );
			}
			mClones[cloneDeadList[index]].mNode = null;

			// 将死去的克低从列表中移出
			mClones.RemoveAt( cloneDeadList[index] );
		}
	}

	protected virtual void TickClone( float deltaTime )
	{
		for ( int index = 0; index < mClones.Count; index++ )
		{
			CloneData cloneData = mClones[index];

			// 更新表现
			float dt = mEscapedTime + deltaTime - cloneData.mStartTime - cloneData.mEscapedTime;

			switch ( mTargetType )
			{
				case (int)CoEffectTargetType.DIR:
					{
						// 记录运动之前的坐标
						Vector3 oldPos = cloneData.mNode.transform.position;

						// 更新当前位置
						cloneData.mNode.transform.position = cloneData.mNode.transform.position + mTargetDir * mSpeed * dt;
						cloneData.mNode.transform.rotation = ObjectBase.Vector3ToQuaternion( cloneData.mNode.transform.position - oldPos );

						break;
					}

				case (int)CoEffectTargetType.POINT:
					{
						// A negative lifetime returns from the whole method, so this clone and
						// later ones do not move this frame; a lifetime under 0.001 snaps the
						// clone to the end point.
						if ( mLifeTime < 0 )
						{
							return;
						}
						else if ( mLifeTime < 0.001f )
						{
							cloneData.mNode.transform.position = mTargetPoint;
							break;
						}

						// The used fraction of the clone's life, clamped to 0..1, blends linearly
						// from the birth point to the target; the rotation then faces the step
						// just taken.
						float position = Mathf.Clamp( ( cloneData.mEscapedTime + dt ) / mLifeTime, 0, 1 );

						// 记录运动之前的坐标
						Vector3 oldPos = cloneData.mNode.transform.position;

						// 更新当前位置
						cloneData.mNode.transform.position = cloneData.mStartPoint * ( 1.0f - position ) + mTargetPoint * position;
						cloneData.mNode.transform.rotation = ObjectBase.Vector3ToQuaternion( cloneData.mNode.transform.position - oldPos );

						break;
					}

				case (int)CoEffectTargetType.BIND_POINT:
					{
						CoEffectActor target = mOwner.GetActor( mTargetActorID );

						if ( target == null )
						{
							return;
						}

						GameObject targetObj = target.GetActor( );

						if ( !targetObj )
						{
							return;
						}

						// A missing named node falls back to the target's root transform, and the
						// node is looked up every tick, so clones follow a moving target.
						Transform targetPos = targetObj.transform.Find( mTargetActorNodeName );

						if ( !targetPos )
						{
							targetPos = targetObj.transform;
						}

						if ( !targetPos )
						{
							return;
						}

						if ( mLifeTime < 0 )
						{
							return;
						}
						else if ( mLifeTime < 0.001f )
						{
							cloneData.mNode.transform.position = targetPos.position;
							break;
						}

						float position = Mathf.Clamp( ( cloneData.mEscapedTime + dt ) / mLifeTime, 0, 1 );

						// 记录运动之前的坐标
						Vector3 oldPos = cloneData.mNode.transform.position;

						// 更新当前位置
						cloneData.mNode.transform.position = cloneData.mStartPoint * ( 1.0f - position ) + targetPos.position * position;
						cloneData.mNode.transform.rotation = ObjectBase.Vector3ToQuaternion( cloneData.mNode.transform.position - oldPos );

						break;
					}

				case (int)CoEffectTargetType.ACTOR:
					{
						// 记录运动之前的坐标
						Vector3 oldPos = cloneData.mNode.transform.position;

						// 更新当前位置
						cloneData.mNode.transform.position = cloneData.mNode.transform.position + cloneData.mTargetDir * mSpeed * dt;
						cloneData.mNode.transform.rotation = ObjectBase.Vector3ToQuaternion( cloneData.mNode.transform.position - oldPos );

						break;
					}

				case (int)CoEffectTargetType.ACTOR_POINT:
					{
						if ( mLifeTime < 0 )
						{
							return;
						}
						else if ( mLifeTime < 0.001f )
						{
							cloneData.mNode.transform.position = cloneData.mTargetPoint;
							break;
						}

						float position = Mathf.Clamp( ( cloneData.mEscapedTime + dt ) / mLifeTime, 0, 1 );

						// 记录运动之前的坐标
						Vector3 oldPos = cloneData.mNode.transform.position;

						// 更新当前位置
						cloneData.mNode.transform.position = cloneData.mStartPoint * ( 1.0f - position ) + cloneData.mTargetPoint * position;
						cloneData.mNode.transform.rotation = ObjectBase.Vector3ToQuaternion( cloneData.mNode.transform.position - oldPos );

						break;
					}
			}

			// 更新逻辑
			cloneData.mEscapedTime += dt;
		}
	}

	protected virtual void PurgeClones( )
	{
		for ( int index = 0; index < mClones.Count; index++ )
		{
			// Unity's Destroy takes effect later in the frame, so the clone is unparented first.
			mClones[index].mNode.transform.parent = null;
			GameObject.Destroy(mClones[index].mNode);
			mClones[index].mNode = null;
		}

		mClones.Clear( );
	}
}
