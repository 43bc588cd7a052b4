/*
 * Keeps the legacy Animation component disabled from Start on, and enables it only while some
 * camera renders the object.
 */
using UnityEngine;

public class AnimationObjBehaviour : MonoBehaviour {

    // Use this for initialization
    public virtual void Start () {
	    if (gameObject.animation)
            gameObject.animation.enabled = false;
	}
    
    public virtual void OnBecameVisible(){
        if (gameObject && gameObject.animation)
            gameObject.animation.enabled = true;
    }
    public virtual void OnBecameInvisible(){
        if (gameObject && gameObject.animation)
            gameObject.animation.enabled = false;
    }
}
