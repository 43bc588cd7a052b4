/*
 * Keeps a separately instantiated shadow-caster prefab, loaded from Resources, aligned with a
 * craft. Each UpdateShadowPos call turns it to the craft's horizontal heading, tilted 90 degrees
 * about X, and places it relative to the craft. Destroy frees the instance and drops the craft
 * reference.
 */
using System;
using UnityEngine;

[Serializable]
public class CraftShadow
{
    private GameObject mShadowCaster;

    private GameObject mCraftToAttach;

    public CraftShadow(GameObject craft, string prefName)
    {
        this.Initilize(craft, prefName);
    }

    public virtual void Initilize(GameObject craft, string prefName)
    {
        this.mCraftToAttach = craft;

        // A missing prefab is only logged. mShadowCaster stays null and UpdateShadowPos returns
        // early.
        GameObject resource = Resources.Load(prefName, typeof(GameObject)) as GameObject;

        if (resource != null)
            this.mShadowCaster = UnityEngine.Object.Instantiate(resource) as GameObject;
        else
            Debug.LogError("can not found craft shadow: " + prefName);
    }

    public virtual void Destroy()
    {
        if ((bool)this.mShadowCaster)
        {
            UnityEngine.Object.Destroy(this.mShadowCaster);
            this.mShadowCaster = null;
        }
        this.mCraftToAttach = null;
    }

    public virtual void UpdateShadowPos()
    {
        if (this.mCraftToAttach == null)
            return;
        if (this.mShadowCaster == null)
            return;
        Vector3 lhs = this.mCraftToAttach.transform.forward;
        // Dropping the vertical component keeps the shadow level when the craft pitches.
        lhs.y = 0;
        lhs.Normalize();
        this.mShadowCaster.transform.rotation = Quaternion.FromToRotation(Vector3.forward, lhs) * Quaternion.AngleAxis((float)90, Vector3.right);
        // The 90-degree tilt turns the caster's forward to (0,-1,0), so subtracting it places the
        // caster one unit straight above the craft.
        this.mShadowCaster.transform.position = this.mCraftToAttach.transform.position - this.mShadowCaster.transform.rotation * Vector3.forward;
    }

    public virtual void Show(bool on)
    {
        this.mShadowCaster.active = on;
    }

    public virtual void Main() {}
}
