/*
 * Enables the legacy particle emitter while some camera sees the object, and disables it when none
 * does.
 */
using UnityEngine;

public class ParticleObjBehaviour : MonoBehaviour {
    
    public virtual void OnBecameVisible(){
        if (gameObject && gameObject.particleEmitter)
            gameObject.particleEmitter.enabled = true;
    }
    public virtual void OnBecameInvisible(){
        if (gameObject && gameObject.particleEmitter)
            gameObject.particleEmitter.enabled = false;
    }
}
