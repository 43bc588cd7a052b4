/*
 * Freezes the effect actor's physics or controls for as long as the element is active. The type is
 * read once, at initialization, so Activate's freeze, control-freeze or confuse call is always
 * matched by Deactivate's melt, control-melt or unconfuse call. An unknown type or a missing actor
 * does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class CEEPhsFreeze : CoEffectElement
{
	/** 冰冻类型 */
	protected int	mFreezeType;

	public CEEPhsFreeze( CoEffect owner )
	: base( owner )
	{
	}

	public override bool InternalInitialize( CDTable cfg, CoEffectDesc desc )
	{
		mFreezeType = (int)cfg.GetFloat( "FreezeType" );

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

		switch ( mFreezeType )
		{
			case (int)CEEFreezeType.PHS_FREEZE:
				{
					actor.PhsFreeze( );
					break;
				}

			case (int)CEEFreezeType.PHS_CONTROL_FREEZE:
				{
					actor.PhsControlFreeze( );
					break;
				}

			case (int)CEEFreezeType.PHS_CONTROL_CONFUSE:
				{
					actor.PhsControlConfuse( );
					break;
				}
		}
	}

	public override void Deactivate( )
	{
		// The actor is looked up again here; if it is missing by now, no undo call is made.
		CoEffectActor actor = GetActor( mEffectActorID );

		if ( actor == null )
		{
			return;
		}

		switch ( mFreezeType )
		{
			case (int)CEEFreezeType.PHS_FREEZE:
				{
					actor.PhsMelt( );
					break;
				}

			case (int)CEEFreezeType.PHS_CONTROL_FREEZE:
				{
					actor.PhsControlMelt( );
					break;
				}

			case (int)CEEFreezeType.PHS_CONTROL_CONFUSE:
				{
					actor.PhsControlUnconfuse( );
					break;
				}
		}
	}
}
