/*
 * Holds a success callback, a failure callback and a creation time, and counts as valid for 35
 * seconds after creation.
 */
using UnityEngine;

[System.Serializable]
public class ConnectToDo {
	public System.Action mToDo;
	public System.Action mFailToDo;
	public float mStartTime;
	
	public ConnectToDo()
	{
		mStartTime = Time.time;
	}
	
	public virtual bool IsVaild()
	{
		return (Time.time - mStartTime < 35);
	}
}
