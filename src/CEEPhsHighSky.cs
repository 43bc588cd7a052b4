/*
 * Switches the effect actor's high-sky mode on at Activate and off at Deactivate, doing nothing
 * when the actor ID doesn't resolve.
 */
using System;
using UnityEngine;





[Serializable()]
public class CEEPhsHighSky : CoEffectElement
{
    public CEEPhsHighSky( CoEffect owner ) : base( owner )
    {
    }

    public override bool InternalInitialize( CDTable cfg, CoEffectDesc desc )
    {
        // Returning true lets the base Initialize succeed without any extra config.
        return true;
    }

    public override void InternalUpdate( float deltaTime )
    {
    }
    
    public override void Activate()
    {
        CoEffectActor actor = GetActor( mEffectActorID );
        if( null == actor ) return;
        actor.EnableHighSky();
    }
    
    public override void Deactivate()
    {
        CoEffectActor actor = GetActor( mEffectActorID );
        if( null == actor ) return;
        actor.DisableHighSky();
    }
}
