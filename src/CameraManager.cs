/*
 * Holds one lazily created CameraManager that owns the game's camera controllers and records which
 * one is in charge in a CameraMode value. Constructing it finds or builds a disabled template
 * camera and loads a screen-effect camera object, and both are kept across scene loads. The
 * Begin/End pairs hand Camera.main, or the small-map manager's camera, to the player, movie and
 * small-map controllers, ending any running session first. Update must be called each frame to
 * advance whichever followers are active and the global screen billboard manager.
 */
using System;
using UnityEngine;
	
[Serializable]
public class CameraManager
{
	/// <summary>
	/// Root object name that CreateCopyCamera searches for before it builds a new template camera.
	/// </summary>
	readonly string COPY_FROM_CAMERA_NAME = "CameraManager-CameraCopyFrom";
	/// <summary>
	/// Resource path handed to ObjectLoader for the screen-effect camera object.
	/// </summary>
	const string SCREENCAMERA_PATH = "Camera/ScreenCamera";
	//fixed camera parameter
	readonly float FIELD_OF_VIEW = 60;
	readonly float NEAR_CLIP_PLANE = 0.1f;
	readonly float FAR_CLIP_PLANE = 100;
	
	/// <summary>
	/// Shared instance, created on the first call to Instance.
	/// </summary>
	static CameraManager mInstance;
	int mCamNum;
	//copy attribute camera
	Camera mCameraCopyFrom;
	/// <summary>
	/// Starts as Free; the player and movie Begin calls switch it and their End calls return it to
	/// Free, while the small-map calls leave it unchanged.
	/// </summary>
	CameraMode mCameraMode = CameraMode.Free;

	PlayerCamera mPlayerCamera = new PlayerCamera();
	SmallMapCamera mSmallMapCamera = new SmallMapCamera();
	ViewMirrorCamera mViewMirrorCamera = new ViewMirrorCamera();
	MovieCamera mMovieCamera = new MovieCamera();
	GameObject mCameraScreenEffect;
	
    //////////////////////////////////////////////////////////////////////////
    //General Creation
	public CameraManager()
	{
		// The template camera is set up before the screen camera is loaded.
		CreateCopyCamera();
		CreateScreenEffectCamera();
	}

	public static CameraManager Instance()
	{
		if( mInstance == null )
			mInstance = new CameraManager();
		return mInstance;
	}
	
	public virtual Camera GetScreenCamera()
	{
		// Uses Unity's object truth test, so this falls back to Camera.main when the screen camera
		// failed to load or has been destroyed.
		return mCameraScreenEffect ? mCameraScreenEffect.camera : Camera.main;
	}
	
	public virtual CameraMode GetCameraMode()
	{
		return mCameraMode;
	}

	
	//=================Creat camera function======================
	void CreateScreenEffectCamera()
	{
		// The load can yield nothing; the camera reset and DontDestroyOnLoad below run only when
		// an object came back.
		mCameraScreenEffect = ObjectLoader.LoadGameObject(SCREENCAMERA_PATH);
		if( mCameraScreenEffect )
		{
			if( mCameraScreenEffect.camera )
				mCameraScreenEffect.camera.ResetAspect();
			
			GameObject.DontDestroyOnLoad(mCameraScreenEffect);
		}
	}
	
	//=============copy from main camera attribute camera=======
    public virtual void BeginPlayerCamera(Transform target)
	{
        // Camera.main is the first enabled camera tagged MainCamera and can be null; it is passed
        // on as the source the follower works from.
        Camera srcCamera = Camera.main;

        // Ending a running follow first means a restart with a new target replaces the old session
        // instead of stacking a second one.
        if (mPlayerCamera.IsBeginFollow())
            mPlayerCamera.EndFollow();
        mPlayerCamera.BeginFollow(srcCamera, target);

        mCameraMode = CameraMode.Player;
	}

    public virtual void BeginPlayerCameraSmooth(Transform target)
	{
        Camera srcCamera = Camera.main;

        if (mPlayerCamera.IsBeginFollow())
            mPlayerCamera.EndFollow();
        mPlayerCamera.BeginSmoothFollow(srcCamera, target);

        mCameraMode = CameraMode.Player;
	}
	
	public virtual void EndPlayerCamera()
	{
		// With no follow running, this only resets the mode to Free.
		if (mPlayerCamera.IsBeginFollow())
			mPlayerCamera.EndFollow();
		
		mCameraMode = CameraMode.Free;
	}

    /// <summary>
    /// Each step returns quietly when it finds nothing, so the effect is simply dropped if the
    /// player camera has no Camera or the screen effect manager has no ScreenCamera for it.
    /// </summary>
    public virtual void CreatePlayerScreenEffect(ScreenEffect eff)
    {
        PlayerCamera playerCamera = GetPlayerCamera();
        if (playerCamera == null)
            return;
        Camera camera = playerCamera.GetCamera();
        if (!camera)
            return;
        ScreenCamera screenCamera = G.ScreenEffectMgr.GetScreenCamera(camera);
        if (screenCamera == null)
            return;
        screenCamera.AddEffect(eff);
    }

    /// <summary>
    /// Mirrors CreatePlayerScreenEffect, removing the effect from the same ScreenCamera that it was
    /// added to.
    /// </summary>
    public virtual void DeletePlayerScreenEffect(ScreenEffect eff)
    {
        PlayerCamera playerCamera = GetPlayerCamera();
        if (playerCamera == null)
            return;
        Camera camera = playerCamera.GetCamera();
        if (!camera)
            return;
        ScreenCamera screenCamera = G.ScreenEffectMgr.GetScreenCamera(camera);
        if (screenCamera == null)
            return;
        screenCamera.DelEffect(eff);
    }
	
	//=============copy from main camera attribute camera=======
	public virtual void BeginMovieCamera()
	{
        Camera srcCamera = Camera.main;

        if (mMovieCamera.IsBegin())
			mMovieCamera.End();
        mMovieCamera.Begin(srcCamera);
		
		mCameraMode = CameraMode.Movie;
	}

	public virtual void EndMovieCamera()
	{
		if (mMovieCamera.IsBegin())
			mMovieCamera.End();
		
		mCameraMode = CameraMode.Free;
	}
						
	public virtual void BeginSmallMapCamera(Transform target)
	{
		// The small map follows its own camera rather than Camera.main; without that camera this
		// returns early and any current small-map follow keeps running.
		Camera srcCamera = G.SmallMapMgr.GetCamera();
		if (!srcCamera)
				return;
				
		if (mSmallMapCamera.IsBeginFollow())
			mSmallMapCamera.EndFollow();

		mSmallMapCamera.BeginFollow(srcCamera, target);
	}

	public virtual void EndSmallMapCamera()
	{
		if (mSmallMapCamera.IsBeginFollow())
			mSmallMapCamera.EndFollow();
	}
	
	public virtual SmallMapCamera GetSmallMapCamera()
	{
		return mSmallMapCamera;
	}
	
	public virtual PlayerCamera GetPlayerCamera()
	{
		return mPlayerCamera;
	}

	public virtual Camera GetCopyFrom()
	{
		return mCameraCopyFrom;
	}
	
	void CreateCopyCamera()
	{
		// The leading slash restricts the search to root objects.
		GameObject camObj = GameObject.Find("/" + COPY_FROM_CAMERA_NAME);
		if (!camObj)
		{
			camObj = new GameObject(COPY_FROM_CAMERA_NAME);
			// The object is made inactive and its Camera disabled so it never renders; it only
			// serves as a source of settings, returned by GetCopyFrom.
			camObj.active = false;
			GameObject.DontDestroyOnLoad(camObj);
			
			mCameraCopyFrom = camObj.AddComponent<Camera>();
			mCameraCopyFrom.enabled = false;

			//initialize some attribute
			mCameraCopyFrom.fieldOfView = FIELD_OF_VIEW; //field of view
			mCameraCopyFrom.nearClipPlane = NEAR_CLIP_PLANE; //near
			mCameraCopyFrom.farClipPlane = FAR_CLIP_PLANE; //far
			mCameraCopyFrom.renderingPath = RenderingPath.UsePlayerSettings;
			mCameraCopyFrom.orthographic = false; //none orthographic 
			mCameraCopyFrom.orthographicSize = 0; //size
			mCameraCopyFrom.depth = -1; //depth
			mCameraCopyFrom.clearFlags = CameraClearFlags.SolidColor; //clearflag, set to clear
			// Fully transparent black, so the solid-colour clear leaves an empty background.
			mCameraCopyFrom.backgroundColor = new Color(0, 0, 0, 0); //background color
			mCameraCopyFrom.depthTextureMode = DepthTextureMode.None; //texture

		}
		else
			mCameraCopyFrom = camObj.GetComponent<Camera>();
	}
					
	/// <summary>
	/// The player follower receives deltaTime, while the small-map and mirror followers update
	/// without it; each runs only while its follow is active.
	/// </summary>
	public virtual void Update(float deltaTime)
	{
		if (mPlayerCamera.IsBeginFollow())
			mPlayerCamera.Update(deltaTime);

		if (mSmallMapCamera.IsBeginFollow())
			mSmallMapCamera.Update();
			
		if (mViewMirrorCamera.IsBeginFollow())
			mViewMirrorCamera.Update();

		if( G.ScreenBillboardMgr != null )
			G.ScreenBillboardMgr.Update(deltaTime);
	}
				
	public virtual void Main()
	{

	}
}
