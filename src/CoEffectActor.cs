/*
 * Base effect actor whose virtual members are no-ops or null, false and zero defaults for
 * subclasses to override. Initialize reads the shared ID, hidden, frozen and pre-play settings and
 * then calls InternalInitialize. InternalInitialize fails by default, so only subclasses that
 * override it initialize successfully. HasNode is the one query with real logic, checking the
 * actor's object for a named child.
 */
using UnityEngine;

[System.Serializable]
public class CoEffectActor
{
	protected CoEffect mOwner;
	
	/// <summary>
	/// Zero for the base; subclasses set their own code, such as 5 for craft, 6 for character and 8
	/// for pet.
	/// </summary>
	protected int mType;
	
	protected int mID;

	protected bool mHiden;

	protected bool mFrozen;

	protected float mPrePlay;

	public CoEffectActor(CoEffect owner)
	{
		mType = 0;
		mOwner = owner;
		return;
	}

	public virtual void Terminate()
	{
		return;
	}

	public virtual void Tick(float deltaTime)
	{
		return;
	}

	public virtual bool Initialize(CDTable cfg, CoEffectDesc desc)
	{
		// A null table fails before any field is read; otherwise the common fields are set even if
		// InternalInitialize then fails.
		if (cfg == null)
		{
			return false;
		}
		mID = (int)cfg.GetFloat("ID");
		// Flags are true for any nonzero value.
		mHiden = ((cfg.GetFloat("Hiden") != 0) ? true : false);
		mFrozen = ((cfg.GetFloat("Frozen") != 0) ? true : false);
		mPrePlay = cfg.GetFloat("PrePlay");
		return InternalInitialize(cfg, desc);
	}

	public virtual bool InternalInitialize(CDTable cfg, CoEffectDesc desc)
	{
		return false;
	}

	public virtual uint GetRunTimeID()
	{
		return 0;
	}

	public virtual SceneRunTimeObjectType GetRunTimeType()
	{
		return SceneRunTimeObjectType.SRTOT_None;
	}

	public virtual GameObject GetActor()
	{
		return null;
	}

	public virtual Player GetPlayer()
	{
		return null;
	}

	public virtual SceneObject GetSceneObject()
	{
		return null;
	}

	public virtual ScreenBillboard GetBillBoard()
	{
		return null;
	}

	public virtual void MakeVisible(bool visible)
	{
		return;
	}

	public virtual void MakeAnimation(bool anim)
	{
		return;
	}

	public virtual void PrePlayAnimation(float timePassed)
	{
		return;
	}

	public virtual void PlayAnimation(int id)
	{
		return;
	}

	public virtual void StopAnimation(int id)
	{
		return;
	}

	public virtual void ReverseAnimation(int id, float speed)
	{
		return;
	}

	public virtual void PlayAnimation(string name)
	{
		return;
	}

	public virtual void StopAnimation(string ame)
	{
		return;
	}

	public virtual bool HasNode(string anchorName)
	{
		// False when there is no object or no matching child under its transform.
		GameObject actor = GetActor();
		if (actor == null)
		{
			return false;
		}
		Transform t = actor.transform.FindChild(anchorName);
		if (t == null)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Attach and Detach come in two overloads, taking either an effect actor or a raw GameObject;
	/// both are no-ops here.
	/// </summary>
	public virtual void Attach(string anchorName, CoEffectActor child)
	{
		return;
	}

	public virtual void Detach(string anchorName, CoEffectActor child)
	{
		return;
	}

	public virtual void Attach(string anchorName, GameObject child)
	{
		return;
	}

	public virtual void Detach(string anchorName, GameObject child)
	{
		return;
	}

	public virtual void AddGlobalForce(Vector3 force)
	{
		return;
	}

	public virtual void AddLocalForce(Vector3 force)
	{
		return;
	}

	public virtual void AddGlobalVelocity(Vector3 velocity)
	{
		return;
	}

	public virtual void AddLocalVelocity(Vector3 velocity)
	{
		return;
	}

	public virtual void PhsFreeze()
	{
		return;
	}

	public virtual void PhsMelt()
	{
		return;
	}

	public virtual void PhsControlFreeze()
	{
		return;
	}

	public virtual void PhsControlMelt()
	{
		return;
	}

	public virtual void PhsControlConfuse()
	{
		return;
	}

	public virtual void PhsControlUnconfuse()
	{
		return;
	}

	public virtual void Trigger(SceneRunTimeObjectType tgrType, uint id)
	{
		return;
	}

	public virtual bool IsInvincible()
	{
		return false;
	}

	public virtual void PlaySound()
	{
		return;
	}

	public virtual void StartFlash()
	{
		return;
	}

	public virtual void StopFlash()
	{
		return;
	}

	public virtual void EnableHighSky()
	{
		return;
	}

	public virtual void DisableHighSky()
	{
		return;
	}

	public virtual void Main()
	{
		return;
	}

}
