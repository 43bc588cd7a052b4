/*
 * Swaps the main texture on one mesh of the effect actor when the element activates. The node name
 * and texture file are resolved once, at initialization, through the descriptor's runtime strings.
 * Activate finds the node, its MeshRenderer and material, loads the texture and assigns it to
 * _MainTex. Any missing piece ends the call, and Deactivate restores nothing.
 */
using System;
using System.Text;
using UnityEngine;

[Serializable]
public class CEEChangeTexture : CoEffectElement
{
	protected string	mTextureNode;
	protected string	mTextureFile;

	public CEEChangeTexture( CoEffect owner )
	: base( owner )
	{
	}

	public override bool InternalInitialize( CDTable cfg, CoEffectDesc desc )
	{
		mTextureNode = desc.GetRTString( cfg.GetString( "RunTimeNode" ) );
		mTextureFile = desc.GetRTString( cfg.GetString( "RunTimeTexture" ) );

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

		GameObject gameObj = actor.GetActor( );

		if ( gameObj == null )
		{
			return;
		}

		Transform nodeTransform = null;

		// A null or empty name means the actor's root; otherwise Transform.Find takes a child name
		// or a slash-separated path.
		if ( mTextureNode == null || mTextureNode.Length == 0 )
		{
			nodeTransform = gameObj.transform;
		}
		else
		{
			nodeTransform = gameObj.transform.Find( mTextureNode );
		}

		if ( nodeTransform == null )
		{
			return;
		}

		MeshRenderer meshRend = nodeTransform.gameObject.GetComponent<MeshRenderer>( );

		if ( meshRend == null )
		{
			return;
		}

		Material mateRial = meshRend.material;

		if ( mateRial == null )
		{
			return;
		}

		Texture texture = ObjectLoader.LoadTexture( mTextureFile );

		if ( texture == null )
		{
			return;
		}

		mateRial.SetTexture( "_MainTex", texture );
	}

	public override void Deactivate( )
	{
	}
}
