/*
 * Drives a given camera as a small inset view that looks backward from behind a target transform.
 * BeginFollow configures the camera and stores both references, and Update, called each frame,
 * re-aims and repositions it. EndFollow only drops the references, leaving the camera's settings
 * and enabled state as they were.
 */
using System;
using UnityEngine;

[Serializable]
public class ViewMirrorCamera
{
    private Transform mTargetObject;

    private Camera mCamera;
    private Transform mCameraTransform;

    public ViewMirrorCamera()
    {
    }

    public virtual bool IsBeginFollow()
    {
        // Uses Unity's object truth test, so a destroyed camera or target also counts as not
        // following.
        return mCamera && mTargetObject;
    }

    public virtual void BeginFollow(Camera camera,Transform target)
    {
        Attach(camera,target);
    }

    public virtual void EndFollow()
    {
        Detach();
    }

    private void Attach(Camera camera,Transform target)
    {
        // If the camera or the target is null, nothing is stored and any earlier follow stays in
        // effect.
        if (camera == null)
        {
            return;
        }
        
        if (target == null)
        {
            return;
        }

        mCamera = camera;
        mCamera.fieldOfView = 60;
        mCamera.nearClipPlane = 0.3f;
        mCamera.farClipPlane = 1000;
        mCamera.renderingPath = RenderingPath.UsePlayerSettings;
        mCamera.orthographic = false;
        mCamera.depth = 1;
        float yy = 0.3f;
        float mCameraHeight = 0.125f;
        // 800 * 0.3 / (480 * 0.125) = 240 / 60 = 4, which matches the viewport's width-to-height
        // ratio on an 800 by 480 screen.
        mCamera.aspect = 800 * yy / (480 * mCameraHeight);
        mCamera.cullingMask = (int)LayerManager.CreateInclusiveMask(new int[]{Layer.SkyBox, Layer.Shadow, Layer.DynamicObj});
        // The viewport is centred horizontally, with x = (1 - 0.3) * 0.5 = 0.35 and width 0.3. Its
        // top edge sits at 0.99 and its height is 0.125, so y = 0.865.
        mCamera.rect = new Rect((1 - yy) * 0.5f, 0.99f - mCameraHeight, yy, mCameraHeight);
        mCamera.clearFlags = CameraClearFlags.Skybox;
        mCamera.enabled = true;
        mCameraTransform = mCamera.transform;
        mTargetObject = target;
    }

    private void Detach()
    {
        if (mTargetObject)
        {
            mTargetObject = null;
        }

        if (mCamera)
        {
            mCamera = null;
        }

        if (mCameraTransform)
        {
            mCameraTransform = null;
        }
    }

    public virtual void Update()
    {
        if (mTargetObject == null)
        {
            return;
        }

        if (mCamera == null)
        {
            return;
        }

        // The camera faces opposite the target's forward direction. Right and up are rebuilt from
        // world up so the view has no roll.
        Vector3 forward = -mTargetObject.TransformDirection(Vector3.forward);
        Vector3 right = Vector3.Cross(Vector3.up,forward);
        Vector3 up = (Vector3)Vector3.Cross(forward,right);
        mCameraTransform.right = right;
        mCameraTransform.up = up;
        mCameraTransform.forward = forward;
        // The camera's forward is the target's backward, so this offset places the camera 0.4
        // behind the target and 0.4 above it.
        mCameraTransform.position = mTargetObject.transform.position + mCameraTransform.up * 0.4f + mCameraTransform.forward * 0.4f;
    }

    public virtual void Main()
    {
    }
}
