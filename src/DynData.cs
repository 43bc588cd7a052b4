/*
 * Unity MonoBehaviour component with an empty virtual Main that subclasses may override.
 */
using UnityEngine;

[System.Serializable]
public class DynData : MonoBehaviour
{

    public virtual void Main() {
        
    }
}
