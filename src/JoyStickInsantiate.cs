/*
 * Spawns a joystick prefab at the first touch's screen position when that touch begins, and
 * destroys one object tagged Single Joystick when it ends.
 */
using UnityEngine;

public class JoyStickInsantiate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began) {

			Instantiate (Resources.Load ("Single Joystick"), new Vector3 (Input.GetTouch (0).position.x, 
				Input.GetTouch (0).position.y, 0), Quaternion.identity);

		}

		if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Ended) {
			GameObject joystick = GameObject.FindWithTag ("Single Joystick");
			if (joystick != null) {
				Destroy (joystick.gameObject);
			}
		}
	}
}
