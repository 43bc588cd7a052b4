/*
 * Keeps a reference to the camera a movie sequence is driving: Begin attaches it, End clears it,
 * and IsBegin reports whether one is attached. SetPosition writes only while a camera is attached.
 */
using System;
using UnityEngine;


[Serializable]
public class MovieCamera 
{
    private Camera mCamera;

    //================================================================================
    // 构造函数，初始化函数
    //================================================================================
    public MovieCamera() {}

    //================================================================================
    // 功能函数
    //================================================================================
    public virtual Camera GetCamera() { return mCamera; }
    public virtual bool IsBegin() { return mCamera != null; }

    //================================================================================
    // 流程函数
    //================================================================================
    public virtual void Begin(Camera camera)
    {
        // Begin replaces any camera already attached without calling End first.
        this.Attach(camera);
    }

    public virtual void End()
    {
        this.Detach();
    }

    //================================================================================
    // 内部函数
    //================================================================================
    private void Attach(Camera camera)
    {
        mCamera = camera;
    }

    private void Detach()
    {
        if (mCamera)
            mCamera = null;
    }

    private void SetPosition(Vector3 pos)
    {
        if (mCamera)
            mCamera.transform.position = pos;
    }
	
	public virtual void Main() {}
}
