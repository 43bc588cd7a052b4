/*
 * Keeps overlays attached to cameras. ScreenBillboardManager hands out numbered billboards, each
 * placed every frame just past its camera's near plane and facing the camera. ScreenEffectManager
 * registers a camera by giving it a ScreenEffectBehaviour with a numeric id. Update advances every
 * registered ScreenCamera's effect list, and the behaviour's OnPostRender passes back that id so
 * the matching list renders after the camera draws. Every ScreenEffect follows one lifecycle: it
 * is activated on its first update, can time out, is then deactivated and, if set to auto-delete,
 * dropped.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#region ScreenBillboard
public class ScreenBillboard
{
	public Camera mCameraToLookAt = null;
	public GameObject mGameObject = null;
	private float mOriginalScale = 1f;

	public ScreenBillboard(string path)
	{
		mGameObject = ObjectLoader.LoadGameObject(path);
		if (mGameObject == null)
		{
			DebugLog.Error("Can not find bill board:"+ path);
		}
		else
		{
			LayerManager.PutObj(
				mGameObject,
				LayerMask.NameToLayer("Screen"));
			
			// Only the x scale is read, and the result is applied to all axes: 0.5 becomes 4,
			// while 1.5 stays 1.5.
			mOriginalScale = mGameObject.transform.localScale.x;
			float scale = (mOriginalScale >= 1f) ? mOriginalScale : mOriginalScale * 8f;
			mGameObject.transform.localScale = new Vector3(
				scale, scale, scale);
		}
	}

	/// <summary>
	/// After this, Update returns at once because the object is null.
	/// </summary>
	public virtual void Terminate()
	{
		Object.Destroy(mGameObject);
		mGameObject = null;
	}

	public virtual void SetCamera(Camera camera)
	{
		mCameraToLookAt = camera;
	}
	
	public virtual GameObject GetObject()
	{
		return mGameObject;
	}
	
	public virtual void Update(float deltaTime)
	{
		if (mGameObject == null)
		{
			return;
		}
		
		// With no camera set, the screen camera is looked up again on every update, so one that
		// appears later is used.
		Camera camera = mCameraToLookAt;
		if (camera == null)
		{
			camera = G.CameraMgr.GetScreenCamera();
			if (camera == null)
			{
				return;
			}
		}
		
		// Placing the object 0.01 beyond the near clip plane keeps it inside the camera's drawable
		// depth range.
		mGameObject.transform.position = camera.transform.position +
			camera.transform.forward * (camera.nearClipPlane + 0.01f);
		mGameObject.transform.LookAt (
			camera.transform,
			camera.transform.up);
	}
}
#endregion

#region ScreenBillboardManager
public class ScreenBillboardManager
{
	/// <summary>
	/// An id that CreateBillboard does not hand out while counting up from zero, because it
	/// increments before storing.
	/// </summary>
	public static uint SCREEN_BILLBOARD_NONE = 0;
	
	private Hashtable mBillboardMap;
	private uint mSpawnID;
	
	public ScreenBillboardManager()
	{
		mBillboardMap = new Hashtable();
	}
	
	/// <summary>
	/// Ids start at 1 and restart after Reset. The entry is stored even if loading failed; its
	/// updates then do nothing.
	/// </summary>
	public virtual uint CreateBillboard(string path)
	{
		mBillboardMap[++mSpawnID] = new ScreenBillboard (path);
		return mSpawnID;
	}
	
	public virtual void DestroyBillboard(uint id)
	{
		if (!mBillboardMap.ContainsKey(id))
		{
			return;
		}
		
		(mBillboardMap[id] as ScreenBillboard).Terminate();
		mBillboardMap.Remove (id);
	}
	
	/// <summary>
	/// Billboards must not be added or removed during this loop, because the Hashtable is being
	/// enumerated.
	/// </summary>
	public virtual void Update(float deltaTime)
	{
		foreach (DictionaryEntry en in mBillboardMap)
		{
			(en.Value as ScreenBillboard).Update(deltaTime);
		}
	}
	
	/// <summary>
	/// Ids restart at 1, so an id kept from before Reset can later name a different billboard.
	/// </summary>
	public virtual void Reset()
	{
		foreach (DictionaryEntry en in mBillboardMap)
		{
			(en.Value as ScreenBillboard).Terminate();
		}
		mBillboardMap.Clear();
		mSpawnID = 0;
	}
	
	public virtual ScreenBillboard GetScreenBillBoard(uint id)
	{
		return mBillboardMap.ContainsKey (id) ?
			mBillboardMap[id] as ScreenBillboard : null;
	}
}
#endregion

#region ScreenEffect
public class ScreenEffect
{
	/// <summary>
	/// Alway effects live until Die is called. LimitTime effects die once their summed update time
	/// reaches mLifeTime.
	/// </summary>
	protected EScreenEffectLife mLifeType = EScreenEffectLife.Alway;
	protected float mLifeTime = 0f;
	protected float mPassLifeTime = 0f;
	
	protected bool mIsLive = true;
	protected bool mIsAutoDelete = true;
	/// <summary>
	/// Once set, Activate is not called again, even across Die and Born.
	/// </summary>
	protected bool mIsStarted = false;
	
	protected UnityRenderer mRenderer = new UnityRenderer();

	protected virtual UnityRenderer GetRenderer()
	{
		return mRenderer;
	}
	
	/// <summary>
	/// Each call runs Activate on the first live update, advances the timer, runs DoUpdate, then
	/// calls Deactivate if the effect just expired. With mLifeTime 1 and steps of 0.4, the third
	/// call reaches 1.2, still runs DoUpdate, then deactivates.
	/// </summary>
	public virtual void UpdateAll(float deltaTime)
	{
		if (!IsLive())
		{
			return;
		}
		
		if (!mIsStarted)
		{
			Activate();
			mIsStarted = true;
		}
		
		
		if (mLifeType == EScreenEffectLife.LimitTime)
		{
			mPassLifeTime += deltaTime;
			if (mPassLifeTime >= mLifeTime)
			{
				mIsLive = false;
			}
		}
		
		DoUpdate(deltaTime);
		
		if (!mIsLive)
		{
			Deactivate();
		}
	}
	
	protected virtual void Activate()
	{

	}
	 
	protected virtual void Deactivate()
	{

	}
	
	public virtual void DoUpdate(float deltaTime)
	{

	}
	
	public virtual void Main()
	{
	}
	
	public virtual void DoRender()
	{
		if (!IsLive())
		{
			return;
		}
		
		if (mRenderer != null)
		{
			mRenderer.DoRender();
		}
	}
	
	public virtual bool IsLive()
	{
		return mIsLive;
	}
	
	/// <summary>
	/// Revives the effect without resetting mPassLifeTime or mIsStarted. A timed effect that
	/// already expired dies again on its next update unless ResetPassTime is called.
	/// </summary>
	public virtual void Born ()
	{
		if (!mIsLive)
		{
			mIsLive = true;
		}
	}
	
	public virtual void Die ()
	{
		// Deactivate runs only on the change from live to dead, so repeated calls do nothing more.
		if (mIsLive)
		{
			mIsLive = false;
			Deactivate();
		}
	}
	
	public virtual bool IsAutoDelete()
	{
		return mIsAutoDelete;
	}
	
	public virtual void SetAutoDelete(bool autoDel)
	{
		mIsAutoDelete = autoDel;
	}
	
	public virtual void SetLifeType(EScreenEffectLife type)
	{
		mLifeType = type;
	}
	
	public virtual void SetLifeTime(float time)
	{
		mLifeTime = time;
	}
	
	public virtual void ResetPassTime()
	{
		mPassLifeTime = 0;
	}
}
#endregion

#region ScreenEffectBehaviour
/// <summary>
/// Added to each registered camera. Unity calls OnPostRender after that camera renders, and the id
/// lets the manager find the matching effect list.
/// </summary>
public class ScreenEffectBehaviour : MonoBehaviour
{
	/// <summary>ScreenEffectManager分配的ID</summary>
	private int mId;
	/// <summary>当前所依附的Camera</summary>
	private Camera mThisCamera;
	private ScreenCamera mScreenCamera;
	
	public virtual void Initialize(int id, ScreenCamera camera)
	{
		mId = id;
		mThisCamera = GetComponent<Camera>();
		mScreenCamera = camera;
	}
	
	public virtual void OnPostRender()
	{
		if (G.ScreenEffectMgr != null)
		{
			G.ScreenEffectMgr.OnPostRender(mId, mThisCamera);
		}
	}
	
	public virtual int GetID()
	{
		return mId;
	}
}
#endregion

#region ScreenCamera
public class ScreenCamera
{
	private Camera mCamera;
	private ScreenEffectBehaviour mBehaviour;
	private List<ScreenEffect> mEffectList;
	
	public ScreenCamera(Camera camera, ScreenEffectBehaviour behaviour)
	{
		mEffectList = new List<ScreenEffect>();
		mCamera = camera;
		mBehaviour = behaviour;
	}
	
	public virtual void DoRender()
	{
		foreach (ScreenEffect eff in mEffectList)
		{
			eff.DoRender();
		}
	}
	
	public virtual void DoUpdate(float deltaTime)
	{
		// Dead auto-delete effects are removed in one pass after the loop, because changing a List
		// while enumerating it throws. The flag skips RemoveAll on frames with nothing to remove.
		bool autoDeleteFinished = false;
		foreach (ScreenEffect eff in mEffectList)
		{
			eff.UpdateAll(deltaTime);
			
			if (!autoDeleteFinished && (!eff.IsLive() && eff.IsAutoDelete()))
			{
				autoDeleteFinished = true;
			}
		}
		
		if (autoDeleteFinished)
		{
			mEffectList.RemoveAll(AutoDeleteFinishEffect);
		}
	}
	
	public virtual void AddEffect(ScreenEffect eff)
	{
		// Does not check for duplicates; ShowEffectInPlayerCamera checks ContainEffect first.
		eff.Born ();
		mEffectList.Add(eff);
	}
	
	public virtual void DelEffect(ScreenEffect eff)
	{
		// Kills the effect before removing it, so Deactivate runs even for effects that are not
		// auto-delete.
		eff.Die ();
		mEffectList.Remove(eff);
	}
	
	public virtual bool ContainEffect(ScreenEffect eff)
	{
		return mEffectList.Contains(eff);
	}
	private bool AutoDeleteFinishEffect(ScreenEffect eff)
	{
		return (!eff.IsLive() && eff.IsAutoDelete());
	}
}
#endregion

#region ScreenEffectManager
public class ScreenEffectManager
{
	private int mScreenCameraIdSuite = 0;
	/// <summary>
	/// One cached instance per EGlobalScreenEffect, indexed by the enum's integer value, so each
	/// type must map to 0, 1 or 2.
	/// </summary>
	private ScreenEffect[] mGlobalEffect;
	/// <summary>GameCamera的列表[Key:ID][Value:screenCameraClass]</summary>
	private Hashtable mScreenCameraList;
	
	 
	public ScreenEffectManager()
	{
		mScreenCameraList = new Hashtable ();
		
		mGlobalEffect = new ScreenEffect[3];
		for (int i = 0; i < 3; ++i)
		{
			mGlobalEffect[i] = null;
		}
	}

	public virtual ScreenEffect ShowEffectInPlayerCamera(EGlobalScreenEffect type)
	{
		// Adds the shared effect to the player camera's list only once and returns it. Returns
		// null if the player camera, its Camera or its registration is missing.
		PlayerCamera cameraPlayer = G.CameraMgr.GetPlayerCamera();
		if (cameraPlayer != null)
		{
			Camera camera = cameraPlayer.GetCamera();
			if (camera)
			{
				ScreenCamera screenCamera = GetScreenCamera(camera);
				if (screenCamera != null)
				{
					ScreenEffect effect = GetGlobalEffect(type);
					if (!screenCamera.ContainEffect(effect))
					{
						screenCamera.AddEffect(effect);
					}
					return effect;
				}
			}
		}
		return null;
	}
	/// <summary>ShowEffectInPlayerCamera的反操作</summary>
	public virtual void HideEffectInPlayerCamera(EGlobalScreenEffect type)
	{
		PlayerCamera cameraPlayer = G.CameraMgr.GetPlayerCamera();
		if (cameraPlayer == null)
		{
			return;
		}
		
		Camera camera = cameraPlayer.GetCamera();
		if (!camera)
		{
			return;
		}
		
		ScreenCamera screenCamera = GetScreenCamera(camera);
		if (screenCamera == null)
		{
			return;
		}
		
		screenCamera.DelEffect(GetGlobalEffect(type));
	}
	
	
	/// <summary>直接在数组mGlobalEffect上面New一个新类型的对象</summary>
	private void CreateGlobalEffect(EGlobalScreenEffect type)
	{
		if (type == EGlobalScreenEffect.WindLine)
		{
			mGlobalEffect[(int)type] = new SEWindLine();
		}
		else if (type == EGlobalScreenEffect.ReverseIcon)
		{
			mGlobalEffect[(int)type] = new SEReverseIcon();
		}
		else if (type == EGlobalScreenEffect.SmallMapBg)
		{
			mGlobalEffect[(int)type] = new SESmallMapBg();
		}
		else
		{
			Debug.LogError("Can't find type: " + type);
		}
	}
	public virtual void ClearGlobalEffect(EGlobalScreenEffect type)
	{
		// Drops only the cached instance. A ScreenCamera still holding the old object keeps
		// updating it, and the next GetGlobalEffect builds a new one.
		mGlobalEffect[(int)type] = null;
	}
	 
	/// <summary>从mGlobalEffect上面查找，如果没有找到，就创建一个</summary>
	public virtual ScreenEffect GetGlobalEffect(EGlobalScreenEffect type)
	{
		if (mGlobalEffect[(int)type] == null)
		{
			CreateGlobalEffect (type);
			if (mGlobalEffect[(int)type] == null)
			{
				Debug.LogError("can't find Global effect! " + type);
			}
		}
		return mGlobalEffect[(int)type];
	}
	
	/// <summary>得到GameCamera的独立ID</summary>
	private int GenerateObjectId()
	{
		++mScreenCameraIdSuite;
		return mScreenCameraIdSuite;
	}
	
	/// <summary>为camera添加相应的ScreenCamera已经ScreenEffectBehaviour</summary>
	public virtual ScreenCamera AddScreenCamera(Camera camera)
	{
		// A camera that already has the behaviour keeps it but gets a fresh id. Its earlier
		// ScreenCamera stays in the table, but lookups and post-render no longer reach it.
		if (!camera)
		{
			return null;
		}		
		
		// 下面这段判断应该永远不发生，不做严格检查
		int id = GenerateObjectId();
		if (mScreenCameraList.ContainsKey(id))
		{
			Debug.Log ("ScreenEffectManager: ID overflow!!");
			return null;
		}
		
		ScreenEffectBehaviour behaviour = null;
		behaviour = camera.gameObject.GetComponent<ScreenEffectBehaviour>();
		if (!behaviour)
		{
			behaviour = camera.gameObject.AddComponent<ScreenEffectBehaviour>();
		}

		// create the ScreenCamera class
		ScreenCamera screenCamera = new ScreenCamera (camera, behaviour);
		behaviour.Initialize(id, screenCamera);
		mScreenCameraList[id] = screenCamera;
		
		// return it for handles that added the camera
		return screenCamera;
	}

	/// <summary>根据Camera查找相应的ScreenCamera</summary>
	public virtual ScreenCamera GetScreenCamera(Camera camera)
	{
		if (!camera)
		{
			return null;
		}
		ScreenEffectBehaviour behaviour = camera.gameObject.GetComponent<ScreenEffectBehaviour>();
		if (!behaviour)
		{
			return null;
		}
		
		if (!mScreenCameraList.ContainsKey(behaviour.GetID()))
		{
			return null;
		}
		
		return mScreenCameraList[behaviour.GetID()] as ScreenCamera;
	}
	
	public virtual void OnChangeScene()
	{
		// Clears registrations but not the id counter. Cameras that survive a load keep ids that
		// no longer resolve, so they must be added again to show effects.
		mScreenCameraList.Clear();
	}
	
	public virtual void OnPostRender(int id, Camera camera)
	{
		// Draws only while the id is still registered, so cameras dropped by OnChangeScene draw
		// nothing.
		if (!camera)
		{
			return;
		}
		if (!mScreenCameraList.ContainsKey(id))
		{
			return;
		}

		(mScreenCameraList[id] as ScreenCamera).DoRender();
	}

	public virtual void Update(float deltaTime)
	{
		foreach (DictionaryEntry en in mScreenCameraList)
		{
			if (en.Value != null)
			{
				(en.Value as ScreenCamera).DoUpdate(deltaTime);
			}
		}
	}
}
#endregion
