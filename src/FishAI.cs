/*
 * Moves the object forward along its local axis at 10 units per second for five seconds, then back
 * for five seconds, then starts the cycle again.
 */
using UnityEngine;

public class FishAI : MonoBehaviour {

	private float fiveSecondTimeStamp;

	// Use this for initialization
	void Start () {
		fiveSecondTimeStamp = Time.time;
	}

	// Update is called once per frame
	void Update () {
		if(Time.time - fiveSecondTimeStamp<= 5f ){
			transform.Translate (Vector3.forward * Time.deltaTime*10);

		} else if (Time.time - fiveSecondTimeStamp >= 5f && Time.time - fiveSecondTimeStamp <= 10f ) {
			transform.Translate (Vector3.forward * Time.deltaTime*-10);

		} else if (Time.time - fiveSecondTimeStamp > 10) {
			// Once more than 10 seconds have passed, one frame is spent resetting the timestamp
			// without moving.
			fiveSecondTimeStamp = Time.time;
		}
	}
}
