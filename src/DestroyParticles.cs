/*
 * Cleans up a finished particle effect. Once this object's particle system is no longer alive, it
 * destroys the parent if there is one, which takes this object with it; otherwise it destroys only
 * this object.
 */
using UnityEngine;

public class DestroyParticles : MonoBehaviour {

    void LateUpdate() {
        if (!GetComponent<ParticleSystem> ().IsAlive ()) {  
            if (transform.parent != null) {                                
                Destroy(transform.parent.gameObject);
            }else {
                Destroy(gameObject);
            }
        }
    }
}
