/*
 * Works on a named child node of the effect actor, and on deactivation destroys any clone it holds
 * and writes stored emission colors back onto that node's materials. InternalInitialize reads the
 * node name, an offset, a scale and an axis-angle rotation from config. InternalUpdate and
 * Activate walk the same chain of actor, child node and watched player, returning at the first
 * missing link or unwatched player. Deactivate takes its colors from a ColorData component on the
 * node, keyed by material name.
 */
using System;
using UnityEngine;





[Serializable()]
public class CEECloneEffect : CoEffectElement
{
    protected string mTargetNodeName;
    protected string mException;
    protected Vector3 mEffectMove;
    protected float mEffectScale;
    protected Quaternion mExtraRotation;
    
    /// <summary>
    /// Clone object owned by this element; Deactivate destroys it and clears the reference, so a
    /// repeated call skips the destroy.
    /// </summary>
    protected GameObject mClone;
    
    /// <summary>
    /// Running total of the deltaTime values passed to InternalUpdate, kept apart from the base
    /// class's mEscapedTime.
    /// </summary>
    protected float mThisEscapedTime;
    
    public CEECloneEffect( CoEffect owner ) : base( owner )
    {
        mTargetNodeName = string.Empty;
        mException = string.Empty;
        mEffectMove = Vector3.zero;
        mEffectScale = 1.0f;
        mExtraRotation = Quaternion.identity;
    }

    public override bool InternalInitialize( CDTable cfg, CoEffectDesc desc )
    {
        mTargetNodeName = cfg.GetString("TargetNodeName");
        mException = cfg.GetString("Exception");
        CDArray move = cfg.GetArray("EffectMove");
        if( null != move )
        {
            mEffectMove.x = move.GetFloat(0);
            mEffectMove.y = move.GetFloat(1);
            mEffectMove.z = move.GetFloat(2);
        }
        // Read unconditionally, unlike the move and rotation arrays, which keep their constructor
        // defaults when absent.
        mEffectScale = cfg.GetFloat("EffectScale");

        CDArray rot = cfg.GetArray("ExtraRotation");
        if( null != rot )
        {
            // The array holds the axis as x, y, z and the angle at index 3, in degrees as
            // Quaternion.AngleAxis expects; e.g. [0, 1, 0, 90] turns 90 degrees about +Y.
            mExtraRotation = Quaternion.AngleAxis( rot.GetFloat(3),
                                                   new Vector3( rot.GetFloat(0), rot.GetFloat(1), rot.GetFloat(2) ) );
        }
        return true;
    }
    
    public override void InternalUpdate( float deltaTime )
    {
        mThisEscapedTime += deltaTime;

        CoEffectActor actor = GetActor( mEffectActorID );
        if( null == actor || null == actor.GetActor() )
            return;
        
        // Find searches only below the actor's transform, by child name or slash-separated path.
        Transform targetTM = actor.GetActor().transform.Find( mTargetNodeName );
        if( null == targetTM )
            return;
        GameObject targetNode = targetTM.gameObject;

        Player player = actor.GetPlayer();
        if( null == player || !player.IsBeingWatched() )
            return;
        CraftBase craft = player.GetPlayerCraft();
    }
    
    protected virtual void RecordColor( GameObject targetNode )
    {
    }

    public override void Activate()
    {
        CoEffectActor actor = GetActor( mEffectActorID );
        if( null == actor || null == actor.GetActor() )
            return;
        
        Transform targetTM = actor.GetActor().transform.Find( mTargetNodeName );
        if( null == targetTM )
            return;
        GameObject targetNode = targetTM.gameObject;

        Player player = actor.GetPlayer();
        if( null == player || !player.IsBeingWatched() )
            return;
        CraftBase craft = player.GetPlayerCraft();
    }
    
    public override void Deactivate()
    {
        // Unity's bool conversion is false for null and for already-destroyed objects alike.
        if( mClone )
        {
            UnityEngine.Object.Destroy( mClone );
            mClone = null;
        }

        CoEffectActor actor = GetActor( mEffectActorID );
        if( null == actor || null == actor.GetActor() )
            return;
        
        Transform targetTM = actor.GetActor().transform.Find( mTargetNodeName );
        if( null == targetTM )
            return;
        GameObject targetNode = targetTM.gameObject;

        ColorData colorData = targetNode.GetComponent<ColorData>() as ColorData;
        
        if( colorData && null != colorData.colors )
        {
            Renderer[] renderers = targetNode.GetComponentsInChildren<Renderer>() as Renderer[];
            if( null != renderers  )
            {
                foreach( Renderer renderer in renderers )
                {
                    // Reading renderer.materials gives this renderer its own material instances,
                    // so the restored colors change only this object.
                    foreach( Material material in renderer.materials )
                    {
                        // Materials without an _Emission property, or whose name has no entry in
                        // the dictionary, are left untouched.
                        if( !material.HasProperty("_Emission") )
                            continue;
                        if( colorData.colors.ContainsKey( material.name ) )
                             material.SetColor("_Emission", colorData.colors[material.name]);
                    }
                }
            }
        }
    }
}
