using UnityEngine;

public class RainPositionController : MonoBehaviour {

    private Transform playerTransform;

    private Vector3 rain_position;

	// Use this for initialization
	void Start () {
        playerTransform = GameObject.FindWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
        if(playerTransform != null)
        {
            // Follows the player on every axis, staying 3 units ahead on z, and stops once the
            // player is destroyed.
            transform.position = new Vector3(playerTransform.position.x, playerTransform.position.y, playerTransform.position.z + 3f);
        }
	}
}
