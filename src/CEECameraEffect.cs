/*
 * Toggles a camera effect for as long as the element is active, but only when the effect actor's
 * player is being watched. For the SPEED_UP type, Activate calls SpeedUp(true) on the player
 * camera and Deactivate calls SpeedUp(false); other type values do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class CEECameraEffect : CoEffectElement
{
	protected int	mEffectType;

	public CEECameraEffect( CoEffect owner )
	: base( owner )
	{
	}

	public override bool InternalInitialize( CDTable cfg, CoEffectDesc desc )
	{
		mEffectType = (int)cfg.GetFloat( "CameraEffectType" );

		return true;
	}

	public override void InternalUpdate( float deltaTime )
	{
	}

	public override void Activate( )
	{
		CoEffectActor actor = GetEffectActor( );

		if ( actor == null )
		{
			return;
		}

		Player player = actor.GetPlayer( );

		// Effects on players nobody is watching leave the player camera untouched.
		if ( player == null || !player.IsBeingWatched( ) )
		{
			return;
		}

		if ( mEffectType == (int)CEECameraEffectType.SPEED_UP )
		{
			PlayerCamera camera = G.CameraMgr.GetPlayerCamera( );

			if ( camera != null )
			{
				camera.SpeedUp( true );
			}
		}
	}

	public override void Deactivate( )
	{
		CoEffectActor actor = GetEffectActor( );

		if ( actor == null )
		{
			return;
		}

		Player player = actor.GetPlayer( );

		if ( player == null || !player.IsBeingWatched( ) )
		{
			return;
		}

		if ( mEffectType == (int)CEECameraEffectType.SPEED_UP )
		{
			PlayerCamera camera = G.CameraMgr.GetPlayerCamera( );

			if ( camera != null )
			{
				camera.SpeedUp( false );
			}
		}
	}
}
