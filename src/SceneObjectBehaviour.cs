/*
 * Unity component on a scene object's actor that relays collision and trigger messages to the
 * SceneObject bound by Initialize. Until one is bound, every message is dropped.
 */
using UnityEngine;
using System;

[Serializable]
public class SceneObjectBehaviour : MonoBehaviour {

    private SceneObject mSO;

	public SceneObjectBehaviour()
	{
	}

    public virtual void Initialize(SceneObject obj)
    {
        mSO = obj;
    }

    /// <summary>
    /// Lets SceneObject's contact handlers find which scene object a collider belongs to.
    /// </summary>
    public virtual SceneObject GetSO()
    {
        return mSO;
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        if (mSO == null) return;
        mSO.OnCollisionEnter(collision);
    }
    /// <summary>
    /// Stay messages are relayed too, though SceneObject's own handlers for them are empty.
    /// </summary>
    public virtual void OnCollisionStay(Collision collision)
    {
        if (mSO == null) return;
        mSO.OnCollisionStay(collision);
    }
    public virtual void OnCollisionExit(Collision collision)
    {
        if (mSO == null) return;
        mSO.OnCollisionExit(collision);
    }
    public virtual void OnTriggerEnter(Collider other)
    {
        if (mSO == null) return;
        mSO.OnTriggerEnter(other);
    }
    public virtual void OnTriggerStay(Collider other)
    {
        if (mSO == null) return;
        mSO.OnTriggerStay(other);
    }
    public virtual void OnTriggerExit(Collider other)
    {
        if (mSO == null) return;
        mSO.OnTriggerExit(other);
    }

    public virtual void Main(){}
}
