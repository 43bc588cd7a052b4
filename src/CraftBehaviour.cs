/*
 * Sends Unity collision callbacks for a craft's game object to that craft's AI. Initialize must
 * supply the craft before any collision arrives. Each collision enter or stay first passes the raw
 * collision to the AI. If the other collider is a box whose parent has a CraftBehaviour, the
 * contact, the other transform, the box size and the other craft's AI state are packed into a
 * PhsCollisionInput and passed to this craft's AI.
 */
using UnityEngine;

[System.Serializable]
public class CraftBehaviour : MonoBehaviour
{
	private CraftBase mCraftBase;

	public CraftBehaviour()
	{
	}

	/// <summary>
	/// Stores the craft that later collision callbacks use; the collision handler reads it without
	/// waiting, so this must run first.
	/// </summary>
	public virtual void Initialize(CraftBase obj)
	{
		mCraftBase = obj;
	}

	public virtual CraftBase GetCraft()
	{
		return mCraftBase;
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject == null)
		{
			return;
		}
		// Crafts owned by remote players skip all collision handling here.
		if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(mCraftBase, null) && mCraftBase.GetPlayer().IsRemote())
		{
			return;
		}
		CraftBase craftBase = mCraftBase;
		craftBase.GetCarAi().OnCollisionEnter(collision);
		// A non-host craft stops after the raw callback when it is more than 150 units from the
		// host's craft, so a craft 200 units away builds no collision input.
		if (!mCraftBase.GetPlayer().IsHost())
		{
			Vector3 position = this.transform.position;
			Player player = (Player)G.PlayerMgr.GetHostPlayer();
			float distance = Vector3.Distance(position, player.GetPlayerCraft().GetPosition());
			if (distance > 150)
			{
				return;
			}
		}
		BoxCollider boxCollider = collision.collider as BoxCollider;
		if (!boxCollider)
		{
			return;
		}
		if (mCraftBase.CanCollision())
		{
			UnityEngine.GameObject gameObject = boxCollider.gameObject;
			UnityEngine.Transform transform = gameObject.transform;
			UnityEngine.Transform parent = transform.parent;
			if (parent == null)
			{
				return;
			}
			UnityEngine.GameObject otherGameObject = parent.gameObject;
			CraftBehaviour component = otherGameObject.GetComponent<CraftBehaviour>();
			UnityEngine.GameObject gameObject2 = collision.gameObject;
			UnityEngine.Transform transform2 = gameObject2.transform;
			Vector3 position2 = transform2.position;
			// Other object's position in this craft's local space; a positive z means it lies
			// ahead.
			Vector3 vector = this.transform.InverseTransformPoint(position2);
			if (component)
			{
				CraftBase craftBase2 = component.GetCraft();
				// Continues when the other craft is ahead or can itself collide, so a craft behind
				// that cannot collide is ignored.
				if (!(vector.z > 0 || craftBase2.CanCollision()))
				{
					return;
				}
				PhsCollisionInput phsCollisionInput = new PhsCollisionInput();
				ContactPoint contactPoint = collision.contacts[0];
				Vector3 point = contactPoint.point;
				phsCollisionInput.mCollisionPos = point;
				ContactPoint contactPoint2 = collision.contacts[0];
				Vector3 normal = contactPoint2.normal;
				phsCollisionInput.mCollisionNormal = normal;
				UnityEngine.GameObject gameObject3 = collision.gameObject;
				UnityEngine.Transform transform3 = gameObject3.transform;
				Vector3 position3 = transform3.position;
				phsCollisionInput.mOtherPos = position3;
				UnityEngine.GameObject gameObject4 = collision.gameObject;
				UnityEngine.Transform transform4 = gameObject4.transform;
				Quaternion rotation = transform4.rotation;
				phsCollisionInput.mOtherRot = rotation;
				phsCollisionInput.mTargetDeltaTime = craftBase2.GetCarAi().DeltaTime;
				phsCollisionInput.mSpeedUp = craftBase2.GetCarAi().SPEED_UP;
				Vector3 size = boxCollider.size;
				phsCollisionInput.mOtherSize = size;
				bool enableControl = craftBase2.GetCarAi().EnableControl;
				phsCollisionInput.mFreeze = !enableControl;
				int otherPlayerID = craftBase2.GetPlayer().GetPlayerId();
				phsCollisionInput.mOtherPlayerID = otherPlayerID;
				mCraftBase.GetCarAi().OnCollisionEnter(phsCollisionInput);
			}
		}
	}

	public virtual void OnCollisionStay(Collision collision)
	{
		// A lasting contact repeats the full enter handling on every stay callback.
		this.OnCollisionEnter(collision);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
	}

	public virtual void OnTriggerStay(Collider other)
	{
	}

	public virtual void Main()
	{
	}
}
