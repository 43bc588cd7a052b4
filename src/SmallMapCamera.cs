/*
 * Drives a minimap view. Attach sets up a given Camera to render only the Pilot layer into a small
 * corner viewport, and RebuildPlayerIcon spawns one marker per player on that layer: a square for
 * the followed target and circles for the others. Each Update moves every marker to its player's
 * craft and turns it to the craft's heading without roll, then puts the camera above the target,
 * looking down along that heading. Update does nothing until BeginFollow succeeds, and EndFollow
 * drops the camera and target and destroys the markers.
 */
using UnityEngine;
using System;
[Serializable]
public class SmallMapCamera {
	public SmallMapCamera()
	{
		mNextRight=Vector3.right;
		mDir = Vector3.down;
		mUp = Vector3.forward;
		mRight = Vector3.right;
		mTargetLocation = Vector3.zero;
		mRotAngle = 1.4f;
		mHeight = 10;
		mDelayCoef = 0.03f;
	}
	/// <summary>
	/// True only when both the camera and the target still exist; Unity's bool conversion also
	/// treats destroyed objects as false.
	/// </summary>
	public virtual bool IsBeginFollow ()
	{
		return ((bool)mCamera)?((bool)mTargetObject):((bool)mCamera);
	}

	public virtual void BeginFollow (Camera camera, Transform target)
	{
		Attach(camera,target);
	}

	public virtual void EndFollow ()
	{
		Detach();
	}

	public virtual Camera GetCamera () 
	{
		return mCamera;
	}

	/// <summary>
	/// Destroys the old markers and makes one entry per player, in G.PlayerMgr order. A player
	/// without a craft Transform still gets an entry, with ID 0 and no SignObj, which Delete skips.
	/// </summary>
	public virtual void RebuildPlayerIcon ()
	{
		DelAllPlayerIcon();
		mPlayerIcon = null;
		Player[] players = G.PlayerMgr.GetAllPlayerArray();
		if(players!=null && players.Length>0)
		{
			mPlayerIcon = new SmallMapCamera.PlayerIcon[players.Length];
			GameObject icon=null;
			for(int i=0; i<players.Length; ++i)
			{
				mPlayerIcon[i] = new SmallMapCamera.PlayerIcon();
				Transform player = players[i].GetPlayerCraft().GetNative();

				if(player==null)
					continue;

				if(player==mTargetObject)
					icon = ObjectLoader.LoadGameObject("Ui/Square");
				else
					icon = ObjectLoader.LoadGameObject("Ui/Circle");

				// The Pilot layer is the only one the minimap camera's culling mask includes, so
				// this is what makes the marker visible there.
				LayerManager.PutObj(icon,LayerManager.Layer.Pilot);
				mPlayerIcon[i].mPlayerID=players[i].GetPlayerId();
				mPlayerIcon[i].SignObj=icon.transform;
				mPlayerIcon[i].SignObj.position=player.position;
				mPlayerIcon[i].SignObj.rotation=player.rotation;
			}
		}
	}

	/// <summary>
	/// Hides, rather than destroys, the first marker whose ID matches, and ignores ID 0. The entry
	/// stays in the array, so DelAllPlayerIcon still destroys it later.
	/// </summary>
	public virtual void DeletePlayerSign (uint playerId)
	{
		if(playerId==0 || mPlayerIcon==null)
			return;

		for(int i=0; i<mPlayerIcon.Length; ++i)
		{
			if(mPlayerIcon[i].mPlayerID==(int)playerId)
			{
				mPlayerIcon[i].SignObj.gameObject.SetActiveRecursively(false);
				break;
			}
		}
	}

   	public Vector3 mNextRight;
	public Vector3 mDir;
	public Vector3 mUp;
	public Vector3 mRight;
	public Vector3 mTargetLocation;
	public float mRotAngle;
	public float mHeight;
	public float mDelayCoef;

	private Transform mTargetObject;
	private Camera mCamera;
	private Transform mCameraTransform;
	private PlayerIcon[] mPlayerIcon;

	private void Attach(Camera camera, Transform target)
	{
		if(camera==null)
			return;
		if(target==null)
			return;

		mCamera = camera;
		mCamera.cullingMask = LayerManager.CreateInclusiveMask(LayerManager.Layer.Pilot);
		mCamera.fieldOfView = 130;	// degree

		mCamera.nearClipPlane = 0.3f;
		mCamera.farClipPlane = 100;	// 视距能看到的最远距离

		mCamera.renderingPath= RenderingPath.UsePlayerSettings;	//显示方式
		mCamera.orthographic = false;
		mCamera.depth = 2;

		// Sizes are given in pixels of an 800x480 reference screen. The 122x116 box becomes
		// viewport fractions of about 0.1525 x 0.2417, and the aspect works out to 122/116, about
		// 1.05.
		float ratioW = 122f/800;
		float ratioH = 116f/480;
		mCamera.aspect = 800*ratioW/(ratioH*480);
		mCamera.cullingMask = LayerManager.CreateInclusiveMask(LayerManager.Layer.Pilot);
		// The rect's y is its bottom edge, so subtracting the height puts the top edge at 405/480
		// of the screen, 2 pixels from the left.
		mCamera.rect = new Rect(2f/800, 405f/480-ratioH, ratioW, ratioH);
		// Clearing only depth, at camera depth 2, lets the minimap draw over the image of
		// lower-depth cameras.
		mCamera.clearFlags = CameraClearFlags.Depth;
		mCamera.enabled = true;
		mTargetObject = target;
		mCameraTransform = mCamera.transform;

		// Markers are built after mTargetObject is set, so the target can be given the square.
		RebuildPlayerIcon();
	}

	/// <summary>
	/// Restores the constructor's orientation vectors and destroys the markers, but leaves the
	/// Camera component as it was.
	/// </summary>
	private void Detach() 
	{
		if(mTargetObject!=null) 
		{
			mDir = Vector3.down;
			mUp = Vector3.forward;
			mRight = Vector3.right;
			mTargetObject = null;
		}
		if(mCamera!=null)
			mCamera = null;
		if(mCameraTransform!=null)
			mCameraTransform = null;
		if(mPlayerIcon!=null)
		{
			DelAllPlayerIcon();
			mPlayerIcon = null;
		}
	}

	public virtual void Update() 
	{
		// 防止为空的时候崩溃
		if(mTargetObject == null)
			return;
		// 防止场景没有初始化小地图
		if(mCamera == null)
			return;

		// Markers are looked up by player ID each frame, so a player who joins after
		// RebuildPlayerIcon has no marker until it runs again.
		Player[] players = G.PlayerMgr.GetAllPlayerArray();
		Vector3 vRotDir = Vector3.zero;
		if(players!=null && players.Length>0)
		{
			for(int i=0; i<players.Length; ++i)
			{
				Transform player = players[i].GetPlayerCraft().GetNative();

				if(player==null)
					continue;

				PlayerIcon icon = GetPlayerIcon(players[i].GetPlayerId());
				// 根据Player飞机头的方向朝向，和所在的位置来改变小地图上面的雷达标识
				if(icon!=null)
				{
					vRotDir=player.TransformDirection(Vector3.forward);
					icon.SignObj.position=player.position;
					// 修改雷达标识的y轴，由于美术资源原因 自己调整
					float y=icon.SignObj.position.y + 0.5f;
					Vector3 vPos=icon.SignObj.position;
					vPos.y=y;
					icon.SignObj.position=vPos;
					icon.SignObj.rotation=SmallMapCamera.Vector3ToQuaternionDeRoll(player.forward,0);
				}

				if(player==mTargetObject)
				{
               		// Adding 90 degrees of pitch makes the camera look down on a level craft, with
               		// the heading at the top of the view. Backing off 50 units along that forward
               		// lifts the camera above the target.
               		mCameraTransform.rotation = SmallMapCamera.Vector3ToQuaternionDeRoll(vRotDir,90);
					mCameraTransform.position = mTargetObject.transform.position +mCameraTransform.forward*(-50);
					// 修改相机的y轴，由于美术资源原因 自己调整
					float y=mCameraTransform.position.y + 0.5f;
					Vector3 vPos=mCameraTransform.position;
					vPos.y=y;
					mCameraTransform.position=vPos;
				}
			}
		}
	}
	
	/// <summary>
	/// Builds a rotation from yaw about world up followed by pitch about the yawed right axis, so
	/// the result never carries roll. deltaPitch is added in degrees.
	/// </summary>
	public static Quaternion Vector3ToQuaternionDeRoll(Vector3 dir, float deltaPitch)
	{
		Quaternion qut = new Quaternion();

		float yaw=0;
		float pitch=0;
		
		Vector3 normalizedDir = dir;
		normalizedDir.Normalize();
		float angle = Mathf.Acos(Vector3.Dot(normalizedDir,Vector3.up));
		Vector3 rollDir;
		Vector3 normalPitchPlane;
		Vector3 dirWithoutYaw;
		// A direction within 0.01 rad of straight up, or one giving NaN, becomes pitch -90 degrees
		// (nose up) with yaw 0.
		if(float.IsNaN(angle) || angle <= 0.01f)
		{
			pitch = -Mathf.PI / 2;
		}
		else
		{
			rollDir = Vector3.Cross(Vector3.up,normalizedDir);
			rollDir.Normalize();
			normalPitchPlane = Vector3.Cross(normalizedDir,rollDir);
			
			dirWithoutYaw = normalizedDir;
			dirWithoutYaw.y = 0;
			dirWithoutYaw.Normalize();
			// get yaw:
			yaw = Mathf.Acos(Vector3.Dot(dirWithoutYaw,Vector3.forward));
			if(float.IsNaN(yaw))
			{
				yaw = 0;
			}
			else if( yaw <= Mathf.Deg2Rad )	// Mathf.Deg2Rad = Mathf.PI /180  = 1°
			{
				yaw = 0;
			}
			else if( yaw >= (179 * Mathf.Deg2Rad))
			{
				yaw = Mathf.PI;
			}
			else if(Vector3.Cross(Vector3.forward, dirWithoutYaw).y < 0)
			{
				yaw = -yaw;
			}
			// get pitch:
			pitch = Mathf.Acos(Vector3.Dot(dirWithoutYaw,normalizedDir));
			if(float.IsNaN(pitch))
			{
				pitch = 0;
			}
			else if(pitch <= Mathf.Deg2Rad)	// Mathf.Deg2Rad = Mathf.PI /180  = 1°
			{
				pitch = 0;
			}
			else if(pitch >= (179 * Mathf.Deg2Rad))
			{
				pitch = Mathf.PI;
			}
			else if (normalizedDir.y > 0)
			{
				pitch = -pitch;
			}
		}

		Quaternion yawQuaternion   = Quaternion.AngleAxis(yaw / Mathf.PI * 180f, Vector3.up);
		Quaternion pitchQuaternion = Quaternion.AngleAxis(pitch/ Mathf.PI * 180f + deltaPitch, Vector3.right);
		qut=yawQuaternion*pitchQuaternion;

		return qut;
	}

	[Serializable]
	public class PlayerIcon{
		public PlayerIcon()
		{}

		public virtual void Delete ()
		{
			if(SignObj!=null)
				UnityEngine.Object.Destroy(SignObj.gameObject);
		}

		public int mPlayerID;
		public Transform SignObj;
	}

	/// <summary>
	/// Returns the first entry with the given ID, or null when there are no markers or no match.
	/// </summary>
	public virtual PlayerIcon GetPlayerIcon(int playerID)
	{
		if(mPlayerIcon != null && mPlayerIcon.Length > 0)
		{
			for(int i = 0; i < mPlayerIcon.Length; i++)
			{
				if(mPlayerIcon[i].mPlayerID == playerID)
				{
					return mPlayerIcon[i];
				}
			}
		}
		return null;
	}

	public virtual void DelAllPlayerIcon()
	{
		if(mPlayerIcon != null && mPlayerIcon.Length > 0)
		{
			for(int i = 0; i < mPlayerIcon.Length; i++)
			{
				mPlayerIcon[i].Delete();
			}
		}
	}

	public virtual void Main()
	{
	}

}
