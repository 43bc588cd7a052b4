/*
 * Throws an obstacle aside when it is hit. Die records the hit point and start position, computes
 * a flight path and spawns an impact effect. Update then moves the object toward the computed
 * target while spinning it, and deactivates it once mFinishTime has passed. Clearing mAlive makes
 * later Die calls do nothing.
 */
using System;
using UnityEngine;
[Serializable]
public class HinderBehaviour : MonoBehaviour
{
    public Vector3 mHitPoint;
    public Vector3 mTargetPos;
    public bool mAlive;
    public float mFinishTime;

    private float mTimePass;
    private float mRotate;
    private Vector3 mOrgPos;

	public HinderBehaviour()
	{
	    mAlive = true;
	    mFinishTime = 0.5f;
	}
	
    public virtual bool IsAlive() { return mAlive; }

    public virtual void Die(GameObject target, Vector3 hitPoint, float speed)
    {
        if( !mAlive ) return;
        
        mHitPoint = hitPoint;
        mOrgPos = transform.position;

        CalculatePath(target, speed);
    }

    /// <summary>
    /// Aims away from the target, with z flipped, and falls back to the object's forward axis when
    /// both positions coincide. The duration is speed/50, capped by the current mFinishTime: speed
    /// 10 gives 0.2 s, while speed 40 gives 0.8, which stays at 0.5. The end point is 1.2 units out
    /// and 0.2 times speed higher, so speed 10 lifts it by 2.
    /// </summary>
    private void CalculatePath(GameObject target, float speed)
    {
        Vector3 vec = (transform.position - target.transform.position).normalized;
        if (vec == Vector3.zero)
            vec = transform.forward;

        vec.z = -vec.z;
        float newTime = speed / 50f;
        mFinishTime = newTime <= mFinishTime ? newTime : mFinishTime;

        transform.LookAt(target.transform.position);
        mTargetPos = transform.position + vec * 1.2f;
        mTargetPos.y += 0.2f * speed;
        mAlive = false;

        // effect start
        GameObject effect = ObjectLoader.LoadGameObject("CarEffect/chepengzhuang");
        if (effect)
        {
            effect.transform.position = mHitPoint;
            effect.transform.LookAt(target.transform.position);

            float height = effect.transform.position.y + 0.5f;
            Vector3 pos = effect.transform.position;
            pos.y = height;
            effect.transform.position = pos;
        }
        // effect end
    }

    /// <summary>
    /// Runs only after Die and only while time is moving, so a zero deltaTime during a pause
    /// freezes it. mRotate grows by 5 degrees each frame and is applied on top of the current
    /// rotation, so the spin speeds up per frame. Vector3.Lerp clamps t, so position stops at the
    /// target.
    /// </summary>
    public virtual void Update()
    {
        float deltaTime = Time.deltaTime;

        if( !mAlive && deltaTime > 0 )
        {
            mTimePass += deltaTime;
            mRotate -= 5;

            transform.position = Vector3.Lerp(mOrgPos, mTargetPos, mTimePass / mFinishTime);
            transform.rotation = transform.rotation * Quaternion.AngleAxis(mRotate, Vector3.right);
            if (mTimePass > mFinishTime)
                gameObject.SetActiveRecursively(false);
        }
    }	
	

	public virtual void Main(){}
}
