/*
 * Shows a loaded effect object through its own orthographic camera, whose pixel rect matches this
 * control. Init creates a root object at mBindPosition and, while playing, a camera from
 * G.ViewportCameraMgr. ShowEffect parents each loaded effect under that root and replaces the
 * previous one. Draw renders the camera on repaint, and Destroy removes the effect, then the
 * camera, then the root.
 */
using UnityEngine;

[System.Serializable]
public class UiEffectViewport : UiControl
{
	public const int Interval = 5; //摄像机间隔位置
	
	public float mFov = 33.3f;
	public float mCamerSize = 0;

	public bool mAutoSize = true;

	public float mAspect = 1f;
	public Vector3 mBindPosition = Vector3.zero;

	public Vector3 mObjectPos;

	//摄像机
	GameObject mObject      = null;
	CameraObj _cameraObj = null;

	GameObject _rootObj		= null;
	Vector3	_rootPos		= new Vector3();

	
	Vector3 mCameraRot = new Vector3(0, 180, 0);
	
	/// <summary>
	/// Requires Init to have created _rootObj. An empty path, or a path that loads nothing, leaves
	/// the current effect in place.
	/// </summary>
	public virtual void ShowEffect(string path)
	{
        if (string.IsNullOrEmpty(path))
            return;
		GameObject obj = ObjectLoader.LoadGameObject(path);
	
		if (!obj)
			return;
			
		if (mObject)
		{
			Object.Destroy(mObject);
			mObject = null;
		}
		
		obj.transform.parent 		 = _rootObj.transform;
		obj.transform.localPosition  = mObjectPos;
		obj.transform.localRotation  = Quaternion.identity;
		mObject = obj;
	}

	 public virtual void Release()
	{
		if (mObject)
		{
			Object.Destroy(mObject);
			mObject = null;
		}

	}
	
	public virtual void Destroy()
	{
		Release();

		if( _cameraObj != null )
		{
			G.ViewportCameraMgr.Remove( _cameraObj.GetId() );
			_cameraObj = null;
		}

		if (_rootObj)
		{
			Object.Destroy(_rootObj);
			_rootObj = null;
		}
	}

	public override void Init ()
    {
        this.OneShotInit();
    }

    private void OneShotInit()
    {
		// Once a camera exists, later Init calls do nothing. If the manager is null, only the root
		// is made, and a later Init can still create the camera.
		if (_cameraObj != null)
			return;

        if (!_rootObj)
        {
            _rootObj = new GameObject("Effect_Root");
            _rootPos = mBindPosition;
            _rootObj.transform.position = _rootPos;
        }

		if( G.ViewportCameraMgr == null )
			return;

		if (Application.isPlaying)
		{
			_cameraObj = G.ViewportCameraMgr.CreateCamera( "EffectCam", Camera_Type.Orthographic );
			_cameraObj.SetCullingMask( 31 );
			
			_cameraObj.SetAspect( mAspect );
			_cameraObj.SetCameraSize( mFov );
			
			// GUI y grows downward while the pixel rect's y grows upward, so y is flipped against
			// a fixed height of 480. Example: page y 0, control y 100 and height 200 give a camera
			// y of 180.
			_cameraObj.SetPixelRect(new Rect(GetParentPage().GetXF() + GetXF(), 480f - (GetParentPage().GetYF() + GetYF() + GetHeightF()), GetWidthF(), GetHeightF()));
			
			// Turned 180 degrees about Y and placed 7 units further along z, the camera looks back
			// along -Z toward the root at mBindPosition.
			_cameraObj.SetRotation(Quaternion.Euler(mCameraRot));

            _cameraObj.SetPosition(new Vector3(0, 0, 7) + mBindPosition);
		}
	}

	protected override void Draw( UiRenderState renderState )
	{
		if (IsVisible())
		{
			GUI.BeginGroup(GetRect());

			// The camera is rendered by hand only during Repaint, and child controls then draw
			// over it.
			if( Event.current.type == EventType.Repaint && _cameraObj != null )
				_cameraObj.GetCamera().Render();
				
			//图标
			for (int i = 0; i < _ChildList.Count; i++)
				(_ChildList[i]).Render( renderState );
			
			GUI.EndGroup();
		}
	}
	
	public override void Main() 
	{
	}
}
