/*
 * An effect element whose initialization always succeeds and whose update, activation and
 * deactivation do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class CEERotate : CoEffectElement
{
	public CEERotate( CoEffect owner )
		: base( owner )
	{
	}

	public override bool InternalInitialize( CDTable cfg, CoEffectDesc desc )
	{

		return true;
	}

	public override void InternalUpdate( float deltaTime )
	{
	}

	public override void Activate( )
	{
	}

	public override void Deactivate( )
	{
	}
}
