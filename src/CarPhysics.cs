/*
 * Drives a car body through its Rigidbody: FixedUpdate pushes it along its forward axis by the
 * controller's input, damps sideways sliding, snaps its height to the ground below and pitches it
 * to the slope, while Update turns it about the vertical axis from the controller's steering
 * value. Setup goes SetPhyTable, AttachObject, then SetController; AttachObject finds four wheel
 * probe children, a main collider and the Rigidbody, and returns false if any is missing. Ground
 * work is handed to a CarWheelCollision, whose four CarRaycastPick probes give the pitch target
 * that UpdateDirection blends toward over ROTATE_TIME seconds.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

[Serializable]
public class CarPhysics
{
	public const string COLLISION_NAME	=	"collision_";
	public const string COLLIDER_NAME	=	"collider";
	public const float CAR_LAND_INTERVAL		= 0.3f;		//車身離地面的距離
	public const float CAR_RAY_MIN_DISTANCE		= 0;		//Ray最近取樣距離
	public const float CAR_RAY_MAX_DISTANCE		= 10;		//Ray最遠取樣距離
	public const float HEIGHT_TIME				= 1;		//轉換時間，方便讓速度慢下來
	public static readonly int PICK_LAYER		= 1 << Layer.PhsPick;
	public int MAX_SPEED			= 80;			// 玩家最高速
	public float ROTATE_TIME		= 0.15f;
	public float mAngleSpeed		= 0.5f;			// 車跟朝的方向的速度
	private Transform mTransAttach			= null;
	private bool mStayAndWait					= true;
	private CarPhyController mControlBase;
	private CarWheelCollision mCarWheels;
	private Collider mMainCollider;
	private Rigidbody mRigidBody;
	private float vAxis;
	private float hAxis;
	private float moveSpeed;
	private CarPhyTable mCarPhyParam;	//參數設定表

	private Vector3 mCurDirection		= Vector3.zero;			// 當前朝向
	private Vector3 mVelocity			= Vector3.zero;		//當前速度
	
	private float mCurHeight			= 0;
	private float mHeightTimePass		= 0;		// 從地面到玩家的秒數

	private Vector3 mTargetRotation		= Vector3.zero;		// 準備要轉向去的方向
	private Vector3 mOldTargetRotation	= Vector3.zero;		// 原先的旋轉方向
	private float mRotationTimePass		= 0;				// 旋轉的時間

	private float mCurPower = 0;							//當前動力，雖然重力定義是-9.8力的算法，但是這裡直接設大一點


	public CarPhysics()
	{
		mTransAttach = null;
		mControlBase = null;
		mCarWheels = null;
		mMainCollider = null;
		vAxis = 0;
		hAxis = 0;
		mStayAndWait = false;
	}

	public virtual void SetPhyTable(CarPhyTable table)
	{
		mCarPhyParam = table;
	}
		
	//Set attach object and initialize
	public virtual bool AttachObject(Transform trans)
	{
		mTransAttach = trans;
		mCarWheels = new CarWheelCollision();
		// Seeding the heading and both rotation targets from the current angles keeps the first
		// frames from snapping the car to zero yaw or pitch.
		mCurDirection = mTransAttach.eulerAngles;
		mTargetRotation = mTransAttach.eulerAngles;
		mOldTargetRotation = mTransAttach.eulerAngles;
		return Process_FindNode();
	}

	// Set attach controller
	public virtual void SetController(CarPhyController controller)
	{
		mControlBase  = controller;
	}


	/// <summary>
	/// SetController must have been called first, since the steering step reads the controller
	/// without a null check.
	/// </summary>
	public virtual void Update(float deltaTime)
	{
		if (mStayAndWait)
			return;

		UpdateSmoothedMovementDirection(deltaTime);
		// Only yaw is taken from mCurDirection; the pitch set in FixedUpdate stays in the local
		// angles.
		Vector3 localAngles = mTransAttach.localEulerAngles;
		localAngles.y = mCurDirection.y;
		mTransAttach.localEulerAngles = localAngles;
		Vector3 angles = mTransAttach.eulerAngles;
		angles.z = 0; //禁止z軸旋轉------如果沒加此句,會發現立體交叉路上的車輛橫向滾動
		mTransAttach.eulerAngles = angles;
	}


	//velocity += forwardDir * force * mass
	//forwardDir = transform.forward;
	public virtual void FixedUpdate(float deltaTime)
	{
		if (!mRigidBody||!mTransAttach||null==mControlBase)
		{
			Debug.Log("No rigid");
			return;
		}
		// Above MAX_SPEED the power is reset to MAX_SPEED. Below it, power grows by 20 per second
		// up to MAX_SPEED, e.g. 1 after 0.05 s.
		if (mRigidBody.velocity.magnitude > MAX_SPEED)	//最高速度
			mCurPower = MAX_SPEED;
		else
			mCurPower = Mathf.Min(mCurPower + (int)20 * deltaTime, MAX_SPEED);
		
		// Thrust is the forward axis times the controller's forward value times mass, then
		// multiplied by mCurPower, so the push scales with mass and grows as power ramps up.
		Vector3 vForce = mTransAttach.forward * (float)mControlBase.GetForward() * mRigidBody.mass;
		mRigidBody.AddForce(vForce * mCurPower);

		// Angles above 15 degrees between heading and velocity are raised to 90, and the force
		// opposing velocity is scaled by Mathf.Sin of that value.
		float minAngle = Vector3.Angle(mTransAttach.forward, mRigidBody.velocity);
		if(minAngle>15.0f) minAngle = 90.0f;
		Debug.DrawLine(mTransAttach.position, mTransAttach.position + mRigidBody.velocity, Color.yellow);
		mRigidBody.AddForce(-mRigidBody.velocity * Mathf.Sin(minAngle));
		mVelocity = mRigidBody.velocity;

		// Ground snapping runs before the pitch blend so UpdateDirection works with any target
		// RaycastPick has just replaced.
		RaycastPick(deltaTime);
		UpdateDirection(deltaTime);
	}

	private void UpdateSmoothedMovementDirection(float deltaTime)		//赛车控制算法
	{
		Vector3 KeyDirection = mTransAttach.forward;
		Vector3 MoveDirection = new Vector3(KeyDirection.z, 0, -KeyDirection.x);
		Vector3 Direction = Vector3.zero;
		float brakeRatio = mControlBase.GetRotation();
		// Values past plus or minus 1 are shrunk by 10 percent per pass until they fit, e.g. 1.5
		// becomes 1.35, 1.215, 1.0935, then 0.984.
		while (brakeRatio > 1.0f)
			brakeRatio *= 0.9f;
		while (brakeRatio < -1.0f)
			brakeRatio *= 0.9f;
		
		
		Direction = MoveDirection * brakeRatio + KeyDirection;
		float rotateAngle = 0.87266463f * deltaTime * brakeRatio;
	
		// Lerp with t = deltaTime adds 45 × brakeRatio × deltaTime degrees of yaw, e.g. 0.9
		// degrees at full steer and 0.02 s, which is 45 degrees per second.
		mCurDirection.y = Mathf.Lerp(mCurDirection.y, mCurDirection.y + 45 * brakeRatio, deltaTime);
	}

	private void UpdateDirection(float deltaTime)
	{
		mRotationTimePass += deltaTime;
		// mOldTargetRotation.x is moved in place, and since Lerp clamps t = mRotationTimePass /
		// ROTATE_TIME to 1, it reaches the target once 0.15 s have passed since the target last
		// changed.
		mOldTargetRotation.x = Mathf.Lerp(mOldTargetRotation.x, mTargetRotation.x, mRotationTimePass / ROTATE_TIME);
		Vector3 targetAngles = mTransAttach.eulerAngles;
		targetAngles.x = mOldTargetRotation.x;
		mTransAttach.eulerAngles = targetAngles;
		Vector3 angles = mTransAttach.eulerAngles;
		angles.z = 0; //禁止z軸旋轉------如果沒加此句,會發現立體交叉路上的車輛橫向滾動
		mTransAttach.eulerAngles = angles;
	}

	private void RaycastPick(float deltaTime)
	{
		if (CanPickGround(deltaTime))
			CalculateRotation();
	}

	// calculate front/rear/left/right 4 point to caculate rotation
	private void CalculateRotation()
	{		
		mCarWheels.BeginPick();
		Vector3 rot = mCarWheels.GetTargetRotation();
		// A new target restarts the blend from the previous target value with the timer reset; an
		// unchanged target lets the current blend carry on.
		if (!(mTargetRotation == rot))
		{
			mOldTargetRotation = mTargetRotation;
			mTargetRotation = rot;
			mRotationTimePass = 0;
		}	
		mCarWheels.EndPick();
	}

	private bool CanPickGround(float deltaTime)
	{
		if (!mTransAttach) return false;
		Vector3 pos = mTransAttach.position;
		RaycastHit raycastPick = new RaycastHit();
		Vector3 dir = mTransAttach.TransformDirection(Vector3.down);
		//dir是方向向量，CAR_RAY_MAX_DISTANCE是往dir方向走多遠之後就消失
		if (Physics.Raycast(pos, dir, out raycastPick, CAR_RAY_MAX_DISTANCE, PICK_LAYER))
		{
			// mCurHeight holds the hit distance, or -1 after a miss; a miss also skips the wheel
			// probes and the new pitch target for this step.
			mCurHeight = raycastPick.distance;
			
			Vector3 forward = new Vector3();
			// With the car level, ground at y 5 gives y 5.3 (CAR_LAND_INTERVAL is 0.3). A pitched
			// car keeps this height, since the vector is not rotated.
			forward = new Vector3(0, CAR_LAND_INTERVAL + raycastPick.point.y, 0);
			
			float finalHeight = forward.y;
			Vector3 position = mTransAttach.position;
			position.y = finalHeight;
			mTransAttach.position = position;

			return true;
		}
		else
		{
			mCurHeight = -1;
			return false;
		}
	}

	//Find need node object
	private bool Process_FindNode()
	{
		if (!mTransAttach)
			return false;
	
		// Probe children are named COLLISION_NAME plus each WHEEL_POS_NAME_LIST entry, giving
		// collision_F, collision_B, collision_L and collision_R; a missing one is logged, the loop
		// continues, and ExistCollision then rejects the setup.
		for (int i = 0; i < CarWheelCollision.WHEEL_LIST.Length; i++)
		{
			mCarWheels.mWheelPicks[i].mTransform = FindNode(COLLISION_NAME + CarWheelCollision.WHEEL_POS_NAME_LIST[i]);

			if (!mCarWheels.mWheelPicks[i].mTransform)
				Debug.LogError("COLLISION_NAME" + CarWheelCollision.WHEEL_POS_NAME_LIST[i]);
		}

		if (!ExistCollision())
		{
			Debug.LogError("Missing Collision Define");
			return false;
		}

		mMainCollider = FindCollider(COLLIDER_NAME, string.Empty);
		if (!mMainCollider)
		{
			Debug.LogError("Missing Main Collider Define");
			return false;
		}

		if (!FindRigidbody())
		{
			Debug.LogError("Missing Rigidbody Define");
			return false;
		}

		return true;
	}


	private bool FindRigidbody()
	{
		if (!mTransAttach)
			return false;

		// The Rigidbody must sit on the attached transform itself, not on a child.
		mRigidBody = mTransAttach.GetComponent<Rigidbody>() as Rigidbody;
		if(!mRigidBody)
			return false;

		return true;
	}
	
	private bool ExistCollision()
	{
		return mCarWheels.IsVaild();
	}

	private Transform FindNode(string path)
	{
		if (!mTransAttach || string.IsNullOrEmpty(path)) return null;
		return mTransAttach.Find(path);
	}
	
	
	//Find Collider component
	private Collider FindCollider(string path, string str)
	{
		if (!mTransAttach) return null;
		Transform node = FindNode(path + str);
		if (!node)
		{
			Debug.LogError("path + str " + path + str);
			return null;
		}
		Collider node_collider = node.GetComponent<Collider>();
		if (!node_collider)
		{
			Debug.LogError("GetComponent" + path + str);
			return null;
		}
		return node_collider;
	}
	
	public virtual void Main() { }
}
