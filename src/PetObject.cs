/*
 * Wraps a pet prefab loaded from its data entry. The pet can be created only through CreateObj,
 * which logs and returns null if the data or the prefab is missing. A pet attached to a character
 * is reparented once, taking the local pose of its own "pet" child. A pet attached to a craft only
 * remembers the craft's node, and Update must be called each frame to keep it following.
 */
using System;
using UnityEngine;

[Serializable]
public class PetObject : ObjectBase
{
	protected PetData mNativeData;
	private Transform mAttachNode;
	private PetObject(Transform gameObject, PetData petData):base(gameObject)
	{
		mNativeData = petData;
	}
	public static PetObject CreateObj(int id)
	{
		PetData data = G.PetDataMgr.GetData(id);
		if(data == null)
		{
			Debug.LogError("can not found pet: " + id);
			return null;
		}
		GameObject o = ObjectLoader.LoadGameObject(data.GetPrefabPath());
		if(!o)
		{
			Debug.LogError("Load Pet Prefab failed!!");
			return null;
		}
		PetObject ret = new PetObject(o.transform,data);
		return ret;
	}

	public virtual PetData GetNativeData()
	{
		return mNativeData;
	}
	
	public virtual void AttachToCharacterObject(CharacterObject charObject)
	{
		Transform cPetNode = charObject.GetPetNode();
		// On a missing node the pet is left where it was and stays unattached.
		if(!cPetNode)
		{
			Debug.LogError("Can't find character's pet node");
			return;
		}
		Transform pPetNode = GetNative().Find("pet");
		if(!pPetNode)
		{
			Debug.LogError("Can't find pet's pet node");
			return;
		}
		// Setting parent keeps the world pose, so the local pose is overwritten afterwards with
		// the offset stored on the prefab's "pet" child.
		GetNative().parent = cPetNode;
		GetNative().localPosition = pPetNode.localPosition;
		GetNative().localRotation= pPetNode.localRotation;
	}
	
	public virtual void AttachToCraftObject(CraftObject craftObject)
	{
		Transform cPetNode = craftObject.GetPetNode();
		if(!cPetNode)
		{
			Debug.LogError("Can't find craft's pet node");
			return;
		}
		// No transform change happens here; the pet only tracks this node from Update.
		mAttachNode = cPetNode;
	}

	public virtual void Update()
	{
		if(mAttachNode)
		{
			Vector3 temp1 = mAttachNode.forward;
			Vector3 temp2 = mAttachNode.right;
			// For an orthonormal basis Cross(right, forward) is the node's downward axis, so the
			// pet's forward is aligned to that before the rotation is composed with
			// GetOrgRotation.
			Vector3 temp3 = Vector3.Cross(temp2,temp1);
			SetDirForward(temp3);
			SetRotation(GetRotation() * GetOrgRotation());
			SetPosition(mAttachNode.position);
		}
	}
	
	
	public override void Main ()
	{
	}
}
