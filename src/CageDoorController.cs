/*
 * A flung fragment. It gets one upward push as soon as it is created, tumbles about x and y at a
 * random 25 to 50 degrees per second, and removes itself after five seconds.
 */
using UnityEngine;

public class CageDoorController : MonoBehaviour {
    private Rigidbody doorRigidBody;
    private Transform doorTransform;
    private float rotationAngle;
    int force;

    void Awake () {
        doorRigidBody = GetComponent<Rigidbody>();
        doorTransform = transform;
        force = 100;
        rotationAngle = Random.Range (25f, 50f);
        blowAwayDoor ();
        Destroy (gameObject, 5.0f);
    }

    void Update () {
        doorTransform.Rotate (rotationAngle * Time.deltaTime, rotationAngle * Time.deltaTime, 0);
    }

    private void blowAwayDoor() {
        // One AddForce call in the default force mode acts for a single physics step, so this is a
        // brief kick along the object's own up axis.
        doorRigidBody.AddForce (transform.up * force);
    }
}
