/*
 * Swaps a picked object's main-texture tiling between two settings. ShiftTarget puts the first
 * setting back on the previous pick, applies the second to the new one and remembers it. Activate
 * and each update run DetectTarget, which here only confirms that the effect actor has a watched
 * player. Deactivate passes null, so the last pick is restored and cleared.
 */
using System;
using UnityEngine;





[Serializable()]
public class CEEShiftPickTexture : CoEffectElement
{
    private string mLayerName;
    private Vector3 mPickRay;
    /// <summary>
    /// Each Tex pair packs scale and offset for one axis: ShiftTexture takes scale from .x and
    /// offset from .y. The defaults (1, 0) give scale (1, 1) and offset (0, 0); TexX2 = (0.5, 0.25)
    /// with TexY2 = (1, 0) gives scale (0.5, 1) and offset (0.25, 0).
    /// </summary>
    private Vector2 mTexX1;
    private Vector2 mTexY1;
    private Vector2 mTexX2;
    private Vector2 mTexY2;
    
    private GameObject mCurrentPickObject;
    
    public CEEShiftPickTexture( CoEffect owner ) : base( owner )
    {
        mLayerName = string.Empty;
        mPickRay = Vector3.down;
        mTexX1 = Vector2.right;
        mTexY1 = Vector2.right;
        mTexX2 = Vector2.right;
        mTexY2 = Vector2.right;
    }

    public override bool InternalInitialize( CDTable cfg, CoEffectDesc desc )
    {
        mLayerName = cfg.GetString("LayerName");
        CDArray pickRay = cfg.GetArray("PickRay");
        if( null != pickRay )
        {
            mPickRay.x = pickRay.GetFloat(0);
            mPickRay.y = pickRay.GetFloat(1);
            mPickRay.z = pickRay.GetFloat(2);
            // Normalized so only the direction is kept; the default is straight down.
            mPickRay.Normalize();
        }
        
        pickRay = cfg.GetArray("TexX1");
        if( null != pickRay )
        {
            mTexX1.x = pickRay.GetFloat(0);
            mTexX1.y = pickRay.GetFloat(1);
        }

        pickRay = cfg.GetArray("TexY1");
        if( null != pickRay )
        {
            mTexY1.x = pickRay.GetFloat(0);
            mTexY1.y = pickRay.GetFloat(1);
        }
        
        pickRay = cfg.GetArray("TexX2");
        if( null != pickRay )
        {
            mTexX2.x = pickRay.GetFloat(0);
            mTexX2.y = pickRay.GetFloat(1);
        }

        pickRay = cfg.GetArray("TexY2");
        if( null != pickRay )
        {
            mTexY2.x = pickRay.GetFloat(0);
            mTexY2.y = pickRay.GetFloat(1);
        }
        
        return true;
    }
    
    public override void InternalUpdate( float deltaTime )
    {
        DetectTarget();
    }

    public override void Activate()
    {
        DetectTarget();
    }
    
    public override void Deactivate()
    {
        ShiftTarget( null );
    }
    
    protected virtual void DetectTarget()
    {
        CoEffectActor actor = GetActor( mEffectActorID );
        if( null == actor ) return;
        Player player = actor.GetPlayer();
        if( null == player || !player.IsBeingWatched() ) return;
    }
    
    protected virtual void ShiftTarget( GameObject target )
    {
        // Picking the same object again returns here, so its second setting is not applied twice.
        if( target == mCurrentPickObject )
            return;
        ShiftTexture( mCurrentPickObject, mTexX1, mTexY1 );
        ShiftTexture( target, mTexX2, mTexY2 );
        mCurrentPickObject = target;
    }
    
    protected virtual void ShiftTexture( GameObject obj, Vector2 texX, Vector2 texY )
    {
        if( null == obj ) return;
        MeshRenderer renderer = obj.GetComponent<MeshRenderer>() as MeshRenderer;
        // renderer.material makes a per-renderer copy, so other objects sharing the material are
        // not shifted.
        if( null == renderer || null == renderer.material )
            return;
        renderer.material.SetTextureScale( "_MainTex", new Vector2( texX.x, texY.x ) );
        renderer.material.SetTextureOffset( "_MainTex", new Vector2( texX.y, texY.y ) );
    }
}
