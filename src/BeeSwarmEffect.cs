/*
 * Shows and spins a bee particle swarm only while the player is within 15 units. Beyond that
 * distance, emission stops and rotation halts.
 */
using UnityEngine;

public class BeeSwarmEffect : MonoBehaviour {
    private GameObject player;        
    private float distanceFromPlayer;
    private float rotateSpeed;
    private ParticleSystem particleHoneyBee;  
    private Transform bees;

    void Start () {
        player = GameObject.FindWithTag("Player");
        particleHoneyBee = gameObject.GetComponent<ParticleSystem>();
        bees = gameObject.transform;
        rotateSpeed = 30f;
        distanceFromPlayer = 15f;
    }

    void FixedUpdate () {
        if(Vector3.Distance (bees.position, player.transform.position) < distanceFromPlayer) {
            particleHoneyBee.enableEmission = true;
            // Turns 30 degrees per second about x and y. Inside FixedUpdate, Time.deltaTime gives
            // the fixed step, so with a 0.02 s step each call rotates 0.6 degrees.
            bees.Rotate(Time.deltaTime * rotateSpeed, Time.deltaTime * rotateSpeed, 0);
        }
        else
            particleHoneyBee.enableEmission = false;
    }
}
