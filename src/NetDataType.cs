/*
 * Declares a MonoBehaviour and a plain serializable class, each with only an empty Main method.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Protocol : MonoBehaviour
{
    public void Main() {}
}

[System.Serializable]
public class EventLock
{
	public virtual void Main() {}
}
