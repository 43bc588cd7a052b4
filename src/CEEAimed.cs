/*
 * Pins the marker actor to another player's craft. Activate finds the actor with mAimedActorID,
 * takes its player's craft, parents the marker actor (mEffectActorID) to it and places it at
 * mOffset in the craft's local space. Deactivate repeats the same lookups and detaches the marker.
 * Any missing link makes either call return without changing anything.
 */
using System;
using UnityEngine;

[Serializable]
public class CEEAimed : CoEffectElement
{
	protected int		mAimedActorID;
	protected Vector3	mOffset;

	public CEEAimed( CoEffect owner )
	: base( owner )
	{
	}

	public override bool InternalInitialize( CDTable cfg, CoEffectDesc desc )
	{
		// The ID is stored as a float in config and truncated.
		mAimedActorID = (int)cfg.GetFloat( "AimedTargetActorID" );

		// Without an Offset array the marker sits at the craft's origin.
		CDArray offsetVal = cfg.GetArray( "Offset" );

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
	}

	public override void Activate( )
	{
		CoEffectActor aimed = mOwner.GetActor( mAimedActorID );

		if ( aimed == null )
		{
			return;
		}

		Player player = aimed.GetPlayer( );

		if ( player == null )
		{
			return;
		}

		CoEffectActor aimer = mOwner.GetActor( mEffectActorID );

		if ( aimer == null )
		{
			return;
		}

		CraftBase playerCraft = player.GetPlayerCraft( );

		if ( playerCraft == null )
		{
			return;
		}

		playerCraft.AttachChild( null, aimer.GetActor( ) );
		aimer.GetActor( ).transform.localPosition = mOffset;
	}

	public override void Deactivate( )
	{
		CoEffectActor aimed = mOwner.GetActor( mAimedActorID );

		if ( aimed == null )
		{
			return;
		}

		Player player = aimed.GetPlayer( );

		if ( player == null )
		{
			return;
		}

		CoEffectActor aimer = mOwner.GetActor( mEffectActorID );

		if ( aimer == null )
		{
			return;
		}

		CraftBase playerCraft = player.GetPlayerCraft( );

		if ( playerCraft == null )
		{
			return;
		}

		playerCraft.DetachChild( null, aimer.GetActor( ) );
	}
}
