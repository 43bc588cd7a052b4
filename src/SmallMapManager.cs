/*
 * Owns the single minimap Camera and an on/off flag. GetCamera creates the camera on first use,
 * copying settings from G.CameraMgr and keeping it across scene loads. SetActivity shows or hides
 * that camera's GameObject and, through UpdateUI, adds or removes the SmallMapBg effect on the
 * main camera's ScreenCamera.
 */
using System;
using UnityEngine;
[Serializable]
public class SmallMapManager {
	public SmallMapManager ()
	{
		mActivity = false;
		mCamera = null;
	}

	public virtual void SetActivity (bool active)
	{
		mActivity = active;
		UpdateUI();
		if((bool)mCamera)
			mCamera.gameObject.active = active;
	}

	public virtual bool IsActivity () 
	{
		return mActivity;
	}

	public virtual void UpdateUI()
	{
		Camera mainCamera = Camera.main;
		if(!((bool)mainCamera))
			return;
		ScreenCamera camera = G.ScreenEffectMgr.GetScreenCamera(mainCamera);
		if(camera==null) return;
		if(mActivity){
			ScreenEffect effect = G.ScreenEffectMgr.GetGlobalEffect(EGlobalScreenEffect.SmallMapBg);
			// Checking first keeps repeated activation from adding the effect twice.
			if(!camera.ContainEffect(effect))
				camera.AddEffect(effect);
		}else{
			camera.DelEffect(G.ScreenEffectMgr.GetGlobalEffect(EGlobalScreenEffect.SmallMapBg));
		}
	}

	public virtual Camera GetCamera () 
	{
		if(!((bool)mCamera)){
			GameObject obj = new GameObject("SmallMapCamera");
			Camera camera = obj.AddComponent(typeof(Camera)) as Camera;
			camera.CopyFrom(G.CameraMgr.GetCopyFrom());
			GameObject.DontDestroyOnLoad(obj);
			mCamera = camera;
			// A camera created while the flag is off starts hidden.
			mCamera.gameObject.active = mActivity;
		}
		return mCamera;
	}

	private bool mActivity;
	private Camera mCamera;

	public virtual void Main()
	{
	}

}
