/*
 * Empty MonoBehaviour whose only member is an overridable no-op Main.
 */
using UnityEngine;
using System;

[Serializable]
public class UiMsg : MonoBehaviour 
{
    public	UiMsg()
    {
        return;
    }

    public virtual void Main()
    {
        return;
    }
}
