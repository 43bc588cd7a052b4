/*
 * Adds a velocity to the effect actor on every update, in world or local axes depending on
 * mCoordinateType; other values add nothing. The velocity and the coordinate type come together,
 * either from config (the Velocity array and Coordinate) or, when the array is missing, from the
 * descriptor's runtime values.
 */
using System;
using System.Text;
using UnityEngine;

[Serializable]
public class CEEPhsVel : CoEffectElement
{
	/** 速度类型 */
	protected int		mCoordinateType;
	/** 速度 */
	protected Vector3	mVelocity;

	public CEEPhsVel( CoEffect owner )
	: base( owner )
	{
	}

	public override bool InternalInitialize( CDTable cfg, CoEffectDesc desc )
	{
		CDArray velocityVal = cfg.GetArray( "Velocity" );

		if ( velocityVal != null )
		{
			mVelocity.x = velocityVal.GetFloat( 0 );
			mVelocity.y = velocityVal.GetFloat( 1 );
			mVelocity.z = velocityVal.GetFloat( 2 );

			mCoordinateType = (int)cfg.GetFloat( "Coordinate" );
		}
		else
		{
			// Both runtime names are read from config and then resolved through the descriptor.
			mVelocity = desc.GetRTVector( cfg.GetString( "RunTimeVelocity" ) );
			mCoordinateType = desc.GetRTInt( cfg.GetString( "RunTimeCoordinate" ) );
		}

		return true;
	}

	public override void InternalUpdate( float deltaTime )
	{
		CoEffectActor actor = GetActor( mEffectActorID );

		if ( actor == null )
		{
			return;
		}

		switch ( mCoordinateType )
		{
			case (int)CEECoordinateType.GLOBAL:
				{
					actor.AddGlobalVelocity( mVelocity );
					break;
				}

			case (int)CEECoordinateType.LOCAL:
				{
					actor.AddLocalVelocity( mVelocity );
					break;
				}
		}
	}

	public override void Activate( )
	{
	}

	public override void Deactivate( )
	{
	}
}
