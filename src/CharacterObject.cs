/*
 * Wraps a loaded character prefab as an ObjectBase, keeping its CharacterData and named child
 * nodes used for mounting, pets and the foot mesh. Objects come only from the CreateObj factories,
 * which look the data up by id or name, load the normal or low-detail prefab and return null with
 * an error log if either step fails. Animation calls take ECharAnim ids, turn them into clip names
 * through CharAnimTranslate and remember the last id requested. Playback is skipped when the
 * object has no Animation component or lacks the clip.
 */
using System;
using UnityEngine;

[Serializable]
public class CharacterObject : ObjectBase
{
	CharacterData mNativeData;
	Transform mNodeConnect;
	Transform mFootPart;
	ECharAnim mCurAnim;
	bool mHideFoot;
	
	//////////////////////////////////////////////////////////////////////////
	//Construct Interface
	private CharacterObject(Transform obj, CharacterData data) :
		base(obj)
	{
		mCurAnim = ECharAnim.none;
		// Moves the character onto the character layer as soon as it is wrapped.
		LayerManager.PutObj(obj.gameObject, (int)ELayerID.CHARACTER);

		mNativeData = data;
		// Either node is null when the prefab lacks it; HideFoot and ShowFoot test mFootPart
		// before use.
		mNodeConnect = base.FindNode("playermode");
		mFootPart = base.FindNode("playermode/Avatar/foot");
	}

	public static CharacterObject CreateObj(int id)
	{
		return CreateObj(id, false);
	}
	
	public static CharacterObject CreateObj(int id, bool low)
	{
		//Get data
		CharacterData data = G.CharacterDataMgr.GetData(id);
		if (data == null)
		{
			Debug.LogError("can not found character: "+id);
			return null;
		}
	
		//Create Object
		string path = low ? data.GetLowPrefabPath() : data.GetPrefabPath();
		GameObject obj = ObjectLoader.LoadGameObject(path);
		if( obj == null )
		{
			Debug.LogError("can not load character: "+path);
			return null;
		}
		return new CharacterObject(obj.transform, data);
	}

	public static CharacterObject CreateObj(string name)
	{
		return CreateObj(name, false);
	}

	public static CharacterObject CreateObj(string name, bool low)
	{
		//Get data
		CharacterData data = G.CharacterDataMgr.GetDataByName(name);
		if (data == null)
		{
			Debug.LogError("can not found character: "+name);
			return null;
		}
		
		//Create Object
		string path = (low) ? data.GetLowPrefabPath() : data.GetPrefabPath();
		GameObject obj = ObjectLoader.LoadGameObject(path);
		if (obj == null)
		{
			Debug.LogError("can not load character: "+path);
			return null;
		}
		return new CharacterObject(obj.transform, data);
	}

	//////////////////////////////////////////////////////////////////////////
	//General Implementation

	//get data
	public virtual CharacterData GetNativeData()
	{
		return mNativeData;
	}
	
	//node connect to fly object
	public virtual Transform GetConnectNode()
	{
		return mNodeConnect;
	}

	public virtual Transform GetPetNode()
	{
		return base.FindNode("playermode/pet");
	}
	

	//attach to a fly object
	public virtual void AttachToCraftObject(CraftObject flyObject)
	{
		// Parenting under the craft's connect node and zeroing the local position and rotation
		// seats the character exactly at the mount point, before the drive animation, foot hiding
		// and skin combining follow.
		Transform node = flyObject.GetConnectNode();
		GetNative().parent = node;
		GetNative().localPosition = Vector3.zero;
		GetNative().localRotation = Quaternion.identity;

		PlayAnimation(ECharAnim.drive);
		HideFoot();
		CombineSkin();
	}

	public virtual void HideFoot()
	{
		if (mFootPart)
			mFootPart.renderer.enabled = false;
		mHideFoot = true;
	}
	
	public virtual void ShowFoot()
	{
		if (mFootPart)
			mFootPart.renderer.enabled = true;
		mHideFoot = false;
	}

	public override void ShowFeature(bool show)
	{
		Transform avatarNode = FindNode("playermode/Avatar");
		if (!avatarNode)
			return;
			
		Renderer[] renders = avatarNode.gameObject.GetComponentsInChildren<Renderer>();
		if (renders != null && renders.Length > 0)
		{
			int i = 0;
			for (i = 0; i < renders.Length; i ++)
				renders[i].enabled = show;
		}
		// The skeleton branch is handled the same way, so renderers under it follow the same show
		// flag.
		avatarNode = FindNode("playermode/Bip01");
		renders = avatarNode.gameObject.GetComponentsInChildren<Renderer>();
		if (renders != null && renders.Length > 0)
		{
			int i = 0;
			for (i = 0; i < renders.Length; i ++)
				renders[i].enabled = show;
		}
		mIsShowFeature = show;
		// Showing enables every avatar renderer, foot included, so a foot that was hidden is
		// hidden again here.
		if (mIsShowFeature && mHideFoot)
		{
			HideFoot();
		}
	}
	
	public void  PlayAnimation(ECharAnim id)
	{
		PlayAnimation(CharAnimTranslate.GetName(id));
		// The id is stored even when no clip was played, so GetPlayingAnimation reports the last
		// request; IsPlayingAnimation2 asks the Animation component instead.
		mCurAnim = id;
	}
	
	protected override void PlayAnimation(string name)
	{
		if (GetNative().animation && GetNative().animation[name])
			GetNative().animation.Play(name);
	}
	
	public void StopAnimation(ECharAnim id)
	{
		StopAnimation(CharAnimTranslate.GetName(id));
		// Resets the stored id to none whichever clip was stopped.
		mCurAnim = ECharAnim.none;
	}
	
	public void StopAnimation(int id)
	{
		StopAnimation(CharAnimTranslate.GetName((ECharAnim)id));
		mCurAnim = ECharAnim.none;
	}
	
	public void PlayAnimationSmooth(ECharAnim id)
	{
		PlayAnimationSmooth(CharAnimTranslate.GetName(id));
		mCurAnim = id;
	}
	
	protected override void PlayAnimationSmooth(string name)
	{
		if (GetNative().animation && GetNative().animation[name])
		{
			// Without a fade length, CrossFade uses Unity's default fade time.
			GetNative().animation.CrossFade(name);
		}
	}

	public void PlayAnimationSmooth(ECharAnim id, float fadeLength)
	{
		PlayAnimationSmooth(CharAnimTranslate.GetName(id), fadeLength);
		mCurAnim = id;
	}
	
	protected override void PlayAnimationSmooth(string name, float fadeLength)
	{
		if (GetNative().animation && GetNative().animation[name])
			GetNative().animation.CrossFade(name, fadeLength);
	}

	public virtual bool IsPlayingAnimation2(ECharAnim anim)
	{
		return(!(GetNative().animation) ? false : GetNative().animation.IsPlaying(CharAnimTranslate.GetName(anim)));
	}

	public virtual ECharAnim GetPlayingAnimation()
	{
		return mCurAnim;
	}
	
	/// <summary>
	/// Stops every clip but leaves the stored id unchanged.
	/// </summary>
	public override void StopPlayingAnimation()
	{
		if (GetNative().animation)
			GetNative().animation.Stop();
	}
	
	public override void Main()
	{
	}
}
