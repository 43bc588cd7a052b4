/*
 * Wraps a Unity Transform and its GameObject with accessors for position, rotation, scale,
 * hierarchy, animation and renderer visibility. The constructor records the object's starting
 * position, rotation and local scale, which the GetOrg accessors return later. Destroy removes the
 * whole GameObject and nulls both references, and IsVaild reports whether the transform is still
 * alive. Most accessors dereference the transform without checking, so they need a live object.
 * Vector3ToQuaternion builds a rotation from a direction, and CombineSkin merges the skinned
 * meshes under the avatar node into one renderer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public partial class ObjectBase
{
    protected Transform mNative;
    protected GameObject mNativeObject;
    protected Vector3 mOrgPosition;
    protected Quaternion mOrgRotation;
    protected Vector3 mOrgScale;
    protected bool mIsShowFeature;
    protected bool mIsActive;

    /// <summary>
    /// native must not be null, since its gameObject and transform values are read at once. The
    /// defaults assigned first are overwritten by those values.
    /// </summary>
    protected ObjectBase(Transform native)
    {
        mOrgPosition = Vector3.zero;
        mOrgRotation = Quaternion.identity;
        mOrgScale = Vector3.one;
        mIsShowFeature = true;
        mIsActive = true;

        mNative = native;
        mNativeObject = native.gameObject;

        mOrgPosition = mNative.position;
        mOrgRotation = mNative.rotation;
        mOrgScale = mNative.localScale;
    }

    public virtual void Destroy()
    {
        // Unity's Object.Destroy is deferred to the end of the frame, but the references are
        // cleared at once, so IsVaild turns false immediately.
        if (mNative)
        {
            // remove entire object tree, and detach from parent
            UnityEngine.Object.Destroy(mNativeObject);
            mNative = null;
            mNativeObject = null;
        }
    }

    //================================================================================
    //  访问接口.Accessors
    //================================================================================
    public virtual Transform GetNative() { return mNative; }
    public virtual GameObject GetNativeObj() { return mNativeObject; }
    public virtual bool IsVaild() { return mNative ? true : false; }

    public virtual void SetObjectName(string name) { GetNativeObj().name = name; }
    public virtual Transform GetParentNative() { return GetNative().parent; }

    public virtual void SetActive(bool active) 
    {
        if (!IsVaild())
            return;

        // SetActiveRecursively sets the active state of this object and all its children, and
        // mIsActive mirrors the request.
        GetNativeObj().SetActiveRecursively(active);
        mIsActive = active;
    }

    public virtual bool IsShowFeature() { return mIsShowFeature; }
    public virtual void ShowFeature(bool show)
    {
        // GetComponentsInChildren without arguments skips inactive objects, so renderers under
        // inactive children keep their state. mIsShowFeature records the request either way.
        Renderer[] renderers = GetNativeObj().GetComponentsInChildren<Renderer>();
        if (renderers != null && renderers.Length > 0)
            foreach (Renderer r in renderers)
                r.enabled = show;

        mIsShowFeature = show;
    }

    public virtual int GetChildCount() { return GetNative().GetChildCount(); }
    
    public virtual Vector3 GetPosition() { return GetNative().position; }
    public virtual Vector3 GetOrgPosition() { return mOrgPosition; }
    public virtual void SetPosition(Vector3 pos) { GetNative().position = pos; }
    public virtual void TranslatePosition(Vector3 pos) { GetNative().Translate(pos); }
    public virtual Vector3 InverseTransformPoint(Vector3 pos) { return GetNative().InverseTransformPoint(pos); }
    public virtual Vector3 GetLocalPosition() { return GetNative().localPosition; }

    /// <summary>
    /// GetRotation falls back to identity, and SetRotation does nothing, when there is no
    /// transform.
    /// </summary>
    public virtual Quaternion GetRotation() { return GetNative() != null ? GetNative().rotation : Quaternion.identity; }
    public virtual Quaternion GetOrgRotation() { return mOrgRotation; }
    public virtual void SetRotation(Quaternion rotation) { if (GetNative() != null) GetNative().rotation = rotation; }
    public virtual void SetLookRotation(Vector3 view, Vector3 up)
    {
        Quaternion q = GetNative().rotation;
        q.SetLookRotation(view, up);
        GetNative().rotation = q;
    }
    public virtual void ResetModelDirection(Vector3 dir) { this.SetRotation(Vector3ToQuaternion(dir)); }
    public virtual void ResetModelDirection(Quaternion dir) { this.SetRotation(dir); }
    /// <summary>
    /// Splits a direction into heading about Y, attitude about X and bank about Z, in radians, and
    /// composes them as degrees. Each angle within 1 degree of 0 or 180 is snapped to 0 or PI. A
    /// NaN from Acos, which occurs when rounding pushes a dot product past 1, is treated as 0.
    /// </summary>
    public static Quaternion Vector3ToQuaternion(Vector3 dir)
    {
        Quaternion q = new Quaternion();

        float m_heading = 0; // y轴朝向
        float m_attitude = 0; // z轴朝向
        float m_bank = 0;

        Vector3 forwardDirNormal = dir;
        forwardDirNormal.Normalize();

        // 垂直面角度计算
        float verProjAngle = Mathf.Acos(Vector3.Dot(forwardDirNormal, Vector3.up));
        // verProjAngle is the angle between dir and up, so 0.01 radians catches directions
        // pointing almost straight up. Example: dir (0,1,0) gives angle 0 and attitude -PI/2,
        // which rotates forward onto up.
        if (float.IsNaN(verProjAngle) || verProjAngle <= 0.01f) // 几乎垂直
        {
            m_attitude = -Mathf.PI / 2;
        }
        else
        {
            // 水平面角度计算
            Vector3 hDir = Vector3.Cross(Vector3.up, forwardDirNormal);
            hDir.Normalize();

            // heading
            Vector3 forwardProj = forwardDirNormal;
            forwardProj.y = 0;
            forwardProj.Normalize();
            m_heading = Mathf.Acos(Vector3.Dot(forwardProj, Vector3.forward));
            if (float.IsNaN(m_heading) || m_heading <= 1.0f / 180 * Mathf.PI)
                m_heading = 0;
            else if (m_heading >= 179.0f / 180 * Mathf.PI)
                m_heading = Mathf.PI;
            else
            {
                // Example: dir (-1,0,0) gives heading PI/2, and Cross(forward, (-1,0,0)).y is -1,
                // so the heading becomes -PI/2. That is a -90 degree turn about Y, which points
                // forward along -X.
                if (Vector3.Cross(Vector3.forward, forwardProj).y < 0)
                    m_heading = -m_heading;
            }

            // attitude
            m_attitude = Mathf.Acos(Vector3.Dot(forwardProj, forwardDirNormal));
            if (float.IsNaN(m_attitude) || m_attitude <= 1.0f / 180 * Mathf.PI)
                m_attitude = 0;
            else if (m_attitude >= 179.0f / 180 * Mathf.PI)
                m_attitude = Mathf.PI;
            else
            {
                // Attitude is the angle of dir above or below the horizontal. It is made negative
                // when dir points upward, because a negative turn about X raises the forward axis;
                // for example, dir (0,1,1) gives -45 degrees.
                if (forwardDirNormal.y > 0)
                    m_attitude = -m_attitude;
            }

            // bank
            Vector3 rotRefDirHProj = hDir;
            rotRefDirHProj.y = 0;
            rotRefDirHProj.Normalize();
            // For any non-vertical dir, Cross(up, dir) equals (dir.z, 0, -dir.x), whose y is 0, so
            // the projection matches hDir and bank resolves to 0.
            m_bank = Mathf.Acos(Vector3.Dot(hDir, rotRefDirHProj));
            if (float.IsNaN(m_bank) || m_bank <= 1.0f / 180 * Mathf.PI)
                m_bank = 0;
            else if (m_bank >= 179.0f / 180 * Mathf.PI)
                m_bank = Mathf.PI;
            else
            {
                if (hDir.y < 0)
                    m_bank = -m_bank;
            }
        }

        // 合成旋转
        Quaternion hRot = Quaternion.AngleAxis(m_heading / Mathf.PI * 180, Vector3.up);
        Quaternion zRot = Quaternion.AngleAxis(m_attitude / Mathf.PI * 180, Vector3.right);
        Quaternion bRot = Quaternion.AngleAxis(m_bank / Mathf.PI * 180, Vector3.forward);

        // Unity applies the right-most factor first, so a vector is rolled, then pitched, then
        // turned about Y.
        q = hRot * zRot * bRot;
        return q;
    }

    public virtual Quaternion GetLocalRotation() { return GetNative().localRotation; }
    public virtual Vector3 GetLocalScale() { return GetNative().localScale; }
    public virtual Vector3 GetOrgScale() { return mOrgScale; }
    public virtual void SetDirForward(Vector3 forward) { GetNative().forward = forward; }
    public virtual Vector3 GetForwardNormal() { return GetNative().forward; }
    public virtual void SetDirUp(Vector3 up) { GetNative().up = up; }
    public virtual Vector3 GetUpNormal() { return GetNative().up; }
    public virtual void SetDirRight(Vector3 right) { GetNative().right = right; }
    public virtual Vector3 GetRightNormal() { return GetNative().right; }

    /// <summary>
    /// Returns null when there is no transform.
    /// </summary>
    public virtual Transform FindNode(string str) { return GetNative() ? GetNative().FindChild(str) : null; }
    public virtual void LookAt(Vector3 view, Vector3 up) { GetNative().LookAt(view, up); }

    protected virtual void PlayAnimation(string name)
    {
        if (!GetNative())
            return;

        // Animation calls are skipped when there is no legacy Animation component or it has no
        // clip under that name.
        if ((GetNative().animation) && GetNative().animation[name])
            GetNative().animation.Play(name);
    }

    protected virtual void StopAnimation(string name)
    {
        if (!GetNative())
            return;

        if ((GetNative().animation) && GetNative().animation[name])
            GetNative().animation.Stop(name);
    }

    protected virtual void PlayAnimationSmooth(string name)
    {
        if (!GetNative())
            return;

        if ((GetNative().animation) && GetNative().animation[name])
            GetNative().animation.CrossFade(name);
    }

    protected virtual void PlayAnimationSmooth(string name, float fadeLength)
    {
        if (!GetNative())
            return;

        if ((GetNative().animation) && GetNative().animation[name])
            GetNative().animation.CrossFade(name, fadeLength);
    }

    public virtual void StopPlayingAnimation()
    {
        if (!GetNative())
            return;

        if (GetNative().animation)
            GetNative().animation.Stop();
    }

    /// <summary>
    /// A null anchorName attaches to the root transform. An unknown anchor, a null child or a
    /// missing transform leaves the child untouched. The child is placed at the anchor's origin
    /// with no local rotation.
    /// </summary>
    public virtual void AttachChild(string anchorName, GameObject child)
    {
        if (child == null) return;

        Transform nativeObj = this.GetNative();
        if (nativeObj == null) return;

        Transform anchor = null;
        if (anchorName == null)
            anchor = nativeObj;
        else
            anchor = nativeObj.Find(anchorName);

        if (anchor == null) return;

        child.transform.parent = anchor;
        child.transform.localPosition = Vector3.zero;
        child.transform.localRotation = Quaternion.identity;
    }

    public virtual void DetachChild(string anchorName, GameObject child)
    {
        if (child == null) return;

        Transform nativeObj = this.GetNative();
        if (nativeObj == null) return;

        Transform anchor = null;
        if (anchorName == null)
            anchor = nativeObj;
        else
            anchor = nativeObj.Find(anchorName);

        if (anchor == null) return;

        // Only a child parented directly to this anchor is released. It is moved to the root
        // object's position and rotation, not the anchor's, before it is unparented to the scene
        // root.
        if (child.transform.parent != anchor)
            return;

        child.transform.position = nativeObj.position;
        child.transform.rotation = nativeObj.rotation;
        child.transform.parent = null;
    }

    public virtual void SetParent(Transform tf) { this.mNative.parent = tf; }
    public virtual void SetLocalScale(Vector3 scale) { this.mNative.localScale = scale; }
    public virtual void SetYPos(float yPos) { Vector3 tempPos = mNative.position; tempPos.y = yPos; mNative.position = tempPos; }
	
	public virtual void Main() {}
	
	/// <summary>
	/// Merges the enabled SkinnedMeshRenderers under playermode/Avatar into the first enabled renderer
	/// and destroys the others. Disabled renderers are destroyed and contribute nothing.
	/// </summary>
	public virtual void CombineSkin()
	{
		SkinnedMeshRenderer mtl = null;
		Transform bone = mNative.Find("playermode/Avatar");
		// Passing false excludes renderers on inactive objects; the call needs a child at
		// "playermode/Avatar".
		SkinnedMeshRenderer[] meshs = bone.GetComponentsInChildren<SkinnedMeshRenderer>(false);
		if(meshs == null)
			Debug.LogError("Can't Find The Bone in " + mNative.name);
		
		List<CombineInstance> instances = new List<CombineInstance>();
		List<Transform> bones = new List<Transform>();
		List<Material> materials = new List<Material>();
		
		for(int i=0;i<meshs.Length;i++)
		{
			if(!meshs[i].enabled)
			{
				GameObject.Destroy(meshs[i].gameObject);
				continue;
			}
			materials.AddRange(meshs[i].sharedMaterials);
            // Each submesh becomes its own CombineInstance, and all materials are appended in the
            // same renderer order. The combined submeshes therefore line up with the materials
            // list as long as each renderer has one shared material per submesh. Example: renderer
            // A with two submeshes and B with one give three instances and three materials.
            for (int j = 0; j < meshs[i].sharedMesh.subMeshCount; j++)
            {
                CombineInstance ci = new CombineInstance();
                ci.mesh = meshs[i].sharedMesh;
                ci.subMeshIndex = j;
                instances.Add(ci);
            }
			
			foreach(Transform t in meshs[i].bones)
				bones.Add(t);
			
			// The first enabled renderer is kept to receive the merged mesh. Later renderers are
			// destroyed after their data has been copied.
			if(mtl)
				GameObject.Destroy(meshs[i].gameObject);
			else
				mtl = meshs[i];
			
		}
		
		// If no renderer is enabled, nothing is combined, and the only effect is that the disabled
		// renderers have been destroyed.
		if(mtl)
		{
			mtl.sharedMesh = new Mesh();
			mtl.sharedMesh.name = mNative.name + "(CombineSkin)";
			// mergeSubMeshes false keeps one submesh per instance, and useMatrices false means the
			// instances' transform matrices are not applied. The bones array is concatenated in
			// the same renderer order as the instances.
			mtl.sharedMesh.CombineMeshes(instances.ToArray(),false,false);
			mtl.bones = bones.ToArray();
			mtl.materials = materials.ToArray();
		}
		
		instances.Clear();
		bones.Clear();
		materials.Clear();
	}
}
