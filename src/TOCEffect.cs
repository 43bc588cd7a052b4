/*
 * Collider tag object that reacts when a craft hits one of its sections: it starts a configured
 * effect on the host player and pushes the section away from the hitting object.
 */
using System;
using UnityEngine;

[Serializable]
public class TOCEffect : TOCollider
{
	protected int mColliderEffectTemplateID;
	protected bool mIsRepeatable;
	
	public TOCEffect ()
	{
	}

	/// <summary>
	/// True when repeats are allowed or when no effect of this template already exists for the
	/// given player id, so a non-repeatable effect is not stacked.
	/// </summary>
	protected virtual bool CheckRepeatable( uint other )
	{
		return mIsRepeatable == true || G.EffectMgr.IsCoEffectKindExist( mColliderEffectTemplateID, other ) == false;
	}
	
	public override void OnCollisionEnter( Collision collision, GameObject obj, GameObject other )
	{
		CraftBehaviour cb = other.gameObject.GetComponent<CraftBehaviour>();
		if( cb != null )
		{
			Player player = cb.GetCraft().GetPlayer();
			if( player != null )
			{
				// The effect is created only for the host player, but the push below runs for any
				// player.
				if( player.IsHost() == true && CheckRepeatable( (uint)player.GetPlayerId() ) == true )
				{
					CoEffectDesc desc = new CoEffectDesc();
					desc.mTemplateID = mColliderEffectTemplateID;
					desc.mRTParamUInt.Add( "RTTI_EATargetID0", (uint)player.GetPlayerId() );
					G.EffectMgr.CreateCoEffect( desc );
				}
				CollideMe( collision, obj, other, player );
			}
		}
	}
	
	protected virtual void CollideMe( Collision collision, GameObject obj, GameObject other, Player player )
	{
		if( obj == null || player == null ) 				return;
		
		ContactPoint[] points = collision.contacts;
		if( points.Length <= 0 )							return;
		Rigidbody ob = obj.GetComponent( typeof(Rigidbody) ) as Rigidbody;
		if( ob == null ) 									return;
		Vector3 vDir = ( obj.transform.position - other.transform.position ).normalized;
		// The impulse points from the hitting object toward the section and is scaled by the
		// player's velocity along that line. For example, velocity (10,0,0) with vDir (1,0,0)
		// gives (10,0,0), and a player moving away gives a reversed push.
		Vector3 vForce = vDir * Vector3.Dot( player.GetVelocity(), vDir );
		ob.AddForce( vForce, ForceMode.Impulse );
	}
}
