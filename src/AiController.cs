/*
 * Drives a craft without a human by setting the key flags inherited from ControllerBase on each
 * HandleControll call. Each call first clears and re-decides motion flags through
 * ThinkAboutMotion, then clears and re-decides prop flags through ThinkAboutProp. MotionNormal is
 * empty here, so steering comes from subclasses, which can use the checkpoint lookup and the
 * signed horizontal-angle helpers. Prop use runs on elapsed-time counters: an aiming prop is
 * released once per aim period, and otherwise a stored prop is used once per prop period.
 */
using UnityEngine;

using System.Collections.Generic;

using System;

[Serializable]
public class AiController : ControllerBase
{
	/// <summary>
	/// Passed as the count argument to G.AIMgr.GetAiTargetCheckPoints; SetAIDegree sets it to 3 for
	/// a good AI and 2 otherwise.
	/// </summary>
	protected int mAICPCount = 2; //提前2个检查点的索引位置;

	protected CraftBase mCraftBase;

	protected float mThinkPeriodMotion = 0.3f;//ai思考周期;
	protected float mEscapedTimeMotion = 0f;
	
	protected float mThinkPeriodProp = 1f;//ai负责思考道具周期
	protected float mEscapedTimeProp = 0f;
	
	protected float mThinkPeriodAim = 1f;//AI负责处理瞄准期间的时间判定;
	protected float mEscapedTimeAim = 0f;


	protected bool mEndlessProp = true;//ai永动机开关;
	protected int mEndlessPropTplID = 2;

	protected float mDifTurnAngleLimit = 5f;//决定是不是回转的门限;
	protected float mDifDriftTurnAngleLimit = 60f;//决定是不是漂移回转的门限;

	public AiController( CraftBase craft )
	{
		mCraftBase = craft;

		// Each AI instance draws its own thresholds, between 0 and 20 degrees for turning and
		// between 40 and 80 for drifting.
		mDifTurnAngleLimit = UnityEngine.Random.Range( 0f , 20f );
		mDifDriftTurnAngleLimit = UnityEngine.Random.Range( 40f , 80f );
	}


	/// <summary>
	/// 设置AI是否是高水准AI;
	/// </summary>
	/// <param name="isGood"></param>
	public virtual void SetAIDegree( bool isGood )
	{
		if( isGood )
		{
			mAICPCount = 3;
		}
		else
		{
			mAICPCount = 2;
		}
	}

	/// <summary>
	/// 安排每帧的ai控制逻辑;
	/// </summary>
	/// <param name="deltaTime"></param>
	protected override void HandleControll( float deltaTime )
	{
        ThinkAboutMotion( deltaTime );//操控赛车行驶的输入;
        ThinkAboutProp( deltaTime );//所有与道具相关系的输入;
	}


	/// <summary>
	/// 重置所有跟控制相关的变量
	/// </summary>
	protected virtual void ResetMotionControl()
	{
		mIsUpKeyDown = false;
		mIsUpKeyDownTrigger = false;
		mIsUpKeyUpTrigger = false;

		mIsDownKeyDown = false;

		mIsLeftKeyDown = false;
		mIsLeftKeyDownTrigger = false;
		mIsRightKeyDown = false;
		mIsRightKeyDownTrigger = false;
		mIsZKeyDown = false;


		mIsShiftKeyDown = false;
		mIsShiftKeyDownTrigger = false;
	}

	/// <summary>
	/// 重置ai控制使用道具相关的变量;
	/// </summary>
	protected virtual void ResetPropControl()
	{
		mIsCtrlKeyDownTrigger = false;
		mIsCtrlKeyUpTrigger = false; //用来使用道具;
	}

    /// <summary>
    /// 思考AI操作赛车过程中前后转弯加速等是否该被执行;
    /// </summary>
    protected virtual void ThinkAboutMotion( float deltaTime )
    {
		// Clearing first means a flag set on an earlier call stays off unless MotionNormal sets it
		// again.
		ResetMotionControl();
		MotionNormal();
    }

	/// <summary>
	/// AI正常操作模式;
	/// </summary>
	protected virtual void MotionNormal()
	{
	}

    /// <summary>
    /// 取得ai进入的检查点;
    /// </summary>
    /// <returns></returns>
    protected virtual List<CheckPoint> GetTargetCheckPoints()
    {
		// The lookup starts from the player's current checkpoint ID.
		RaceInfo _RaceInfo = mCraftBase.GetPlayer().GetRaceInfo();
		
		return G.AIMgr.GetAiTargetCheckPoints( _RaceInfo.GetCurCheckPointID() , 
		                                       mAICPCount 
		                                    );
    }


	
	/// <summary>
	/// 思考Ai如何使用道具;
	/// </summary>
	protected virtual void ThinkAboutProp( float deltaTime )
	{
    	// Trigger flags are cleared on every call, so a use trigger lasts only one call.
    	ResetPropControl();
    	PropNormal( deltaTime );
	}


	/// <summary>
	/// 依据随机数霸气的使用一些道具; 例如加速管,;
	/// </summary>
	protected virtual void PropNormal( float deltaTime )
	{
    	PropByTime( deltaTime );
	}

	/// <summary>
	/// 计算一个向量顺着指定平面法线的投影;
	/// </summary>
	/// <param name="vec"></param>
	/// <param name="normal"></param>
	/// <returns></returns>
	protected virtual Vector3 GetNormalProject( Vector3 vec , Vector3 normal )
	{
		// The result is the component along the normal only when normal has unit length; for
		// example, vec (1,2,0) with normal (0,1,0) gives (0,2,0).
		return ( ( Vector3.Dot( vec , normal ) ) * normal );
	}

	/// <summary>
	/// 一个向量是否该转弯取决于上坡或下坡
	/// 按正常的水平转弯来会是在向移动向量的平面上转弯
	/// 而上、下坡则需要在翻转后的向量上转弯，这样才能避免上下坡的鬼畜效果
	/// 粗略的可以理解为要在切平面上转弯;
	/// veloc 翻转后的切平面向量;
	/// </summary>
	/// <param name="vec"></param>
	protected virtual Vector3 GetTangentProject( Vector3 vec , Vector3 normal )
	{
		// Continuing that example, (1,2,0) minus (0,2,0) leaves (1,0,0), which lies in the plane.
		return ( vec - GetNormalProject( vec , normal ) );
	}


	/// <summary>
	/// 取得水平方向的夹角;
	/// 如果为正角则表示向右转，如果为负角则表示向左转;
	/// </summary>
	/// <param name="vec1"></param>
	/// <param name="vec2"></param>
	/// <returns></returns>
	public virtual float GetHozVecAngle( Vector3 relativeUp ,  Vector3 vec1 , Vector3 vec2 )
	{
		Vector3 normal = GetNormalProject( vec2 ,  relativeUp );
        Vector3 tangent = GetTangentProject( vec2 , relativeUp );
        
        // Vector3.Angle is unsigned, from 0 to 180, so the sign comes from the cross product. With
        // up (0,1,0), vec1 (0,0,1) and vec2 (1,0,0), the cross is (0,1,0), its dot with up is 1,
        // and the result is +90, meaning a right turn.
        float ret = Vector3.Angle( vec1 , tangent.normalized );
        	
        return (Vector3.Dot(Vector3.Cross(vec1 , tangent.normalized) , relativeUp ) <= 0)? -ret : ret;
	}



	/// <summary>
	/// 按时间来使用道具;
	/// </summary>
	public virtual void PropByTime( float deltaTime )
	{
		// The AI uses no props in tutorial mode.
		if( G.GameCtrlMgr.GetCurMode() == EGameCtrlMode.Tutorial )
			return;
		
		Player player = mCraftBase.GetPlayer();
		
		if( player == null )
			return;
		
		Prop prop = player.GetAimingProp();
		
		// An aiming prop takes precedence, and the prop timer does not advance while one is held.
		if( prop != null )
    	{
        	mEscapedTimeAim += deltaTime;
        	
        	if( mEscapedTimeAim >= mThinkPeriodAim )
        	{
        		mEscapedTimeAim = 0;
        		mIsCtrlKeyUpTrigger = true; //Ai专注处理瞄准中的道具;;
        	}
        	
        	return;
    	}
    	
		mEscapedTimeProp += deltaTime;
		
		if( mEscapedTimeProp >= mThinkPeriodProp )
		{
    		mEscapedTimeProp = 0;
    		// Template 5 is chosen when HitTarget(400000) returns true, and template 3 otherwise.
    		mEndlessPropTplID = ChanceEx.HitTarget( 400000 )? 5 : 3;

			// With mEndlessProp on, the prop is stored just before use, so UseStoreProp has that
			// template available.
			if( mEndlessProp )
				player.AddStoreProp( mEndlessPropTplID , false );

    		player.UseStoreProp( mEndlessPropTplID );
		}
	}

	public virtual void SetTarget( uint target )
	{
	}

    /// <summary>
    /// This override does nothing here; the per-call AI work runs through HandleControll.
    /// </summary>
    public override void Main()
    {
    }

}
