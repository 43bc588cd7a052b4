/*
 * On activation, reads the actor given by mTriggerID and passes its runtime type and ID to the
 * effect actor's Trigger method. If either actor is missing nothing happens, and update and
 * deactivation do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class CEETrigger : CoEffectElement
{
	protected int	mTriggerID;

	public CEETrigger( CoEffect owner )
	: base( owner )
	{
	}

	public override bool InternalInitialize( CDTable cfg, CoEffectDesc desc )
	{
		mTriggerID = (int)cfg.GetFloat( "TriggerID" );

		return true;
	}

	public override void InternalUpdate( float deltaTime )
	{
	}

	public override void Activate( )
	{
		CoEffectActor actor = GetActor( mEffectActorID );

		if ( actor == null )
		{
			return;
		}

		CoEffectActor trigger = GetActor( mTriggerID );

		if ( trigger == null )
		{
			return;
		}

		actor.Trigger( trigger.GetRunTimeType( ), trigger.GetRunTimeID( ) );
	}

	public override void Deactivate( )
	{
	}
}
