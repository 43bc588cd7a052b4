/*
 * An empty Unity MonoBehaviour whose only member, Main, does nothing.
 */
using System;
using Boo.Lang.Runtime;
[Serializable()]
public class UipCarParam : UnityEngine.MonoBehaviour
{
    public void Main ()
    {
    }
}
