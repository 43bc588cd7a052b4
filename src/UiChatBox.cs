/*
 * A MonoBehaviour whose only member is an empty Main method.
 */
using UnityEngine;

public class UiChatBox : MonoBehaviour
{
    public virtual void Main()
    {
    }
}
