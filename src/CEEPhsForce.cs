/*
 * Applies a constant force to the effect actor on every update, in world or local axes depending
 * on mCoordinateType; any other coordinate value applies nothing. The force comes from the Force
 * array when that is present, and otherwise from the descriptor's runtime vector named by
 * RunTimeForce.
 */
using System;
using System.Text;
using UnityEngine;

[Serializable]
public class CEEPhsForce : CoEffectElement
{
	/** 力类型 */
	protected int		mCoordinateType;
	/** 力的大小 */
	protected Vector3	mForce;

	public CEEPhsForce( CoEffect owner )
	: base( owner )
	{
	}

	public override bool InternalInitialize( CDTable cfg, CoEffectDesc desc )
	{
		// Coordinate is read from config whichever way the force is supplied.
		mCoordinateType = (int)cfg.GetFloat( "Coordinate" );

		CDArray forceVal = cfg.GetArray( "Force" );

		if ( forceVal != null )
		{
			mForce.x = forceVal.GetFloat( 0 );
			mForce.y = forceVal.GetFloat( 1 );
			mForce.z = forceVal.GetFloat( 2 );
		}
		else
		{
			mForce = desc.GetRTVector( cfg.GetString( "RunTimeForce" ) );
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
					actor.AddGlobalForce( mForce );
					break;
				}

			case (int)CEECoordinateType.LOCAL:
				{
					actor.AddLocalForce( mForce );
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
